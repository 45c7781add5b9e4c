/*
 * Downloads one URL with Unity's WWW, polls it in a coroutine and, if the response has no error
 * and is larger than 10 MiB, writes the bytes to toPath; otherwise it raises onError. Callers set
 * fromURL, toPath and the callbacks before StartDownload, because the request and the coroutine
 * read them from there. Progress is reported scaled to 0.9 during the transfer and as 1 after the
 * write. OnGUI shows the live request for debugging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
#pragma warning disable

/// <summary>
/// For downloading OBB normally
/// </summary>
public class SimpleWWWToFileDownloader : MonoBehaviour
{

    public bool done = false;


    public string fromURL;
    public string toPath;
    public Action onDone;
    public Action<float> onProgress;

    public Action onError;

    public void StartDownload()
    {

        Debug.Log("SimpleWWWToFileDownloader start download" +
            " FROM:\n" + fromURL + "" +
            "\nTO:" + toPath);

        www = new WWW(fromURL);

        StartCoroutine(TrackingDownload(www));

    }


    WWW www;
    IEnumerator TrackingDownload(WWW inWWW)
    {
        // Starts at -1, outside WWW's 0 to 1 progress range, so the first pass through the loop
        // always reports.
        float lastProg = -1;
        while (!inWWW.isDone)
        {
            if (lastProg != inWWW.progress)
            {
                if (onProgress != null)
                    onProgress((inWWW.progress) * 0.9f);
                lastProg = inWWW.progress;
                Debug.Log("SimpleWWWToFileDownloader progress:" + lastProg);
            }
            yield return null;
        }
        yield return null;



        Debug.Log("SimpleWWWToFileDownloader DL DONE err:" + inWWW.error + " size:" + inWWW.bytesDownloaded + " " + DrarenixMendelUtils.ByteLenghtToHumanReadable(inWWW.bytesDownloaded));


        //sometimes this is only a 53bytes error in non OK situations like this is captive portal 
        //i think the inWWW.error we cant use this to deceide yet
        var sizeIsOK = inWWW.bytesDownloaded > 10*1024*1024;
        // The threshold is 10*1024*1024 = 10,485,760 bytes, so a reply at or under that size fails
        // even when error is empty.
        if (!sizeIsOK)
        {
            Debug.LogError("SimpleWWWToFileDownloader: HTTP response was too short! Probably we are in a captive portal?!");
        }

        //so we use this and logic as well
        if (string.IsNullOrEmpty(inWWW.error) && sizeIsOK)
        {
            Debug.Log("SimpleWWWToFileDownloader DL successful now writing to disk");
            //1-write file here
            var fi = new FileInfo(toPath);
            // Creates the target folder first so that WriteAllBytes does not throw on a missing
            // directory.
            Directory.CreateDirectory(fi.DirectoryName);
            File.WriteAllBytes(toPath, www.bytes);

            if (onProgress != null)
                onProgress(1);

            // Lets five frames pass between the final progress report and onDone.
            for (int i = 0; i < 5; i++)
                yield return null;

            if (onDone != null)
                onDone();

        }
        else
        {
            if (onError != null)
                onError();
        }


        Debug.Log("SimpleWWWToFileDownloader DONE");
    }


    private void OnGUI()
    {
        if (!OBBAndEntryScenePreLoader.showOnGUI)
            return;
        if (www == null)
            return;

        GUILayout.Space(200);
        GUILayout.Space(20);
        GUILayout.Label("SimpleWWWToFileDownloader DOWNLOADING\nfrom:" + fromURL + "\nto:" + toPath);
        GUILayout.Label("done:" + www.isDone + " " + www.progress);
        GUILayout.Space(20);

    }
}
