using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Converters;


/// <summary>
/// Loads OBB, then game
/// </summary>
public class OBBAndEntryScenePreLoader : MonoBehaviour
{


    public static bool showOnGUI = false;
    public GameObject errorPanel;
    public Image loaderBar;
    public GameObject needToRestartPanel;
    private IGooglePlayObbDownloader m_obbDownloader;
    public static bool showFileStatusThings;
    public static bool autoLoadGameWhenDLDone;


    public static string appIdToUse =
#if UNITY_ANDROID
    "com.unity3d.player.UnityPlayer";
#else
    "";
#endif


    private string hardCodedOBBDownloadPath = "https://downloads.example/main.obb?dl=1";

    public GlobalGameSettings ignoreRef;//we dont need any but we have this so that all is initialized from Resource folder




    void Start()
    {
        errorPanel.SetActive(false);
        needToRestartPanel.SetActive(false);
        StartAutoOperating();
    }






    void StartAutoOperating()
    {
        StartCoroutine(CheckingOBBAndLoadingEntryScene());
    }


    IEnumerator CheckingOBBAndLoadingEntryScene()
    {

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GlobalGameSettings.Resource.isAmazonBuild = false;
        }


        float startAt = Time.realtimeSinceStartup;
        while (true)
        {
            var touchCount = Input.touchCount;
            var isDisabled3 = GlobalGameSettings.Resource.disableAllDebugs;
            if (touchCount > 3 && !isDisabled3)
            {
                showOnGUI = true;
                yield break;//abort auto loading
            }
            yield return null;
            if (Time.realtimeSinceStartup - startAt > 0.2f)
                break;
        }
        showOnGUI = false;







        Debug.Log("CheckingOBBAndLoadingEntryScene: proceed");
        autoLoadGameWhenDLDone = true;


        Debug.Log("Application.dataPath:" + Application.dataPath);



        var isSplitBinaryAndroid = Application.platform == RuntimePlatform.Android && GlobalGameSettings.Resource.isSplitBinaryBuild;
        if (isSplitBinaryAndroid)
        {
                m_obbDownloader = GooglePlayObbDownloadManager.GetGooglePlayObbDownloader();
                m_obbDownloader.PublicKey = "YOUR_BASE64_PUBLIC_KEY";

                var path = m_obbDownloader.GetMainOBBPath();
                if (path == null)
                {
                    Debug.Log("CheckingOBBAndLoadingEntryScene: Need to download OBB");
                    FetchOBBHardCoded(); // Fetch Obb's if they aren't already available
                }
                else{
                     Debug.Log("CheckingOBBAndLoadingEntryScene: Have OBB, no need to download");
                    LoadGameSoon();
                }
        }
        else
        {
            Debug.Log("CheckingOBBAndLoadingEntryScene: Not split binary android (Amazon? (or just not android)), no need to download");
            LoadGameSoon();
        }


    }


    [ContextMenu("UI")]
    void OnGUI()
    {
        if (!showOnGUI)
            return;

        GUILayout.Label("DownloadObbExample OnGUI");
        showFileStatusThings = GUILayout.Toggle(showFileStatusThings, "show file status things");

        autoLoadGameWhenDLDone  = GUILayout.Toggle(autoLoadGameWhenDLDone   , "autoLoadGameWhenDLDone");


        if (showFileStatusThings)
        {

            if (!GooglePlayObbDownloadManager.IsDownloaderAvailable())
            {
                GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Use GooglePlayDownloader only on Android device!");
                return;
            }


            string expPath = m_obbDownloader.GetExpansionFilePath();
            if (expPath == null)
                GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "External storage is not available!");
            else
            {
                string mainPath = m_obbDownloader.GetMainOBBPath();
                string patchPath = m_obbDownloader.GetPatchOBBPath();

                GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Main = ..." + ((mainPath == null) ? " NOT AVAILABLE" : mainPath.Substring(expPath.Length)));
                GUI.Label(new Rect(10, 25, Screen.width - 10, 20), "Patch = ..." + ((patchPath == null) ? " NOT AVAILABLE" : patchPath.Substring(expPath.Length)));
            }
        }

        if (GUI.Button(new Rect(10, 100, 100, 100), "Fetch OBBs"))
        {
            // Fetch Obb's if they aren't already available
            m_obbDownloader.FetchOBB();
        }


        if (GUI.Button(new Rect(200, 100, 100, 100), "Fetch OBBs HARDCODED"))
        {
            // Fetch Obb's if they aren't already available
            FetchOBBHardCoded();
        }





        GUILayout.Space(50);
        appIdToUse = GUILayout.TextField(appIdToUse);

        if (GUILayout.Button("set id 0"))
        {
            appIdToUse = "com.unity3d.player.UnityPlayer";
        }
        if (GUILayout.Button("set id 1"))
        {
            appIdToUse = "com.MiriNia.mendel";
        }

        GUILayout.Space(200);

        if (GUILayout.Button("LOAD GAME 1", GUILayout.Height(150.0f)))
        {
            Debug.Log("LOADING ENTRYSCENE");
            UnityEngine.SceneManagement.SceneManager.LoadScene("ENTRY_SCENE");
        }




        if (GUILayout.Button("LOAD GAME 2", GUILayout.Height(150.0f)))
        {
            Debug.Log("LOADING SCENE INDEX 1");
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
        if (GUILayout.Button("Start empty activity", GUILayout.Height(150.0f)))
        {
            StartEmptyActivity();
        }
    }






    void LoadGameSoon()
    {
        if (!autoLoadGameWhenDLDone)
            return;
        StartCoroutine(LoadingGameSoon());
    }


    void StartEmptyActivity(){

#if UNITY_ANDROID

        Debug.Log("Unity: StartDummyActivity");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass emptyClass = new AndroidJavaClass("com.example.emptyactivitymodule.EmptyActivityClass");
        emptyClass.CallStatic("createEmptyActivity", activity);


#endif
        
    }
    IEnumerator LoadingGameSoon()
    {

        
        if (Debug.isDebugBuild && Input.touchCount > 2)
        {
            Debug.Log("Many touches at start - DISABLING PROFILER");
            UnityEngine.Profiling.Profiler.enabled = false;
        }

        for (int i = 0; i < 10; i++)
            yield return null;
        Time.timeScale = 0f;



        Debug.Log("LOADING ENTRYSCENE");
        var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("ENTRY_SCENE");
        async.allowSceneActivation = false;
        while (true)
        {
            //the 50 perc of the loader is artificially added so that we take into account the rest of the world memory stuff after...
            UpdateProgress(0.5f + async.progress * 0.5f);
            if (async.progress > 0.89f)
                break;
            yield return null;
        }
        UpdateProgress(1f);
        yield return null;
        yield return null;





        async.allowSceneActivation = true;

        for (int i = 0; i < 10; i++)
            yield return null;
       
        Time.timeScale = 1f;
    }








    

    void UpdateProgress(float v)
    {
        loaderBar.fillAmount = v;
    }




    void FetchOBBHardCoded()
    {


        var thePath = string.Empty;

        if (Application.isEditor)
        {
            thePath = Application.persistentDataPath + "/OBBTEST";
        }
        else
        {
            thePath = GooglePlayObbDownloader.GetOBBPackagePath(m_obbDownloader.GetExpansionFilePath(), "main", false);
        }

        var newTest = new GameObject("SimpleWWWToFileDownloader").AddComponent<SimpleWWWToFileDownloader>();
        newTest.fromURL = hardCodedOBBDownloadPath;
        newTest.toPath = thePath;
        newTest.onProgress = SetProgressFromDownloader;
        newTest.onDone = ShowNeedToRestartPanel;
        newTest.onError = ShowDownloadError;
        newTest.StartDownload();


    }

    void ShowNeedToRestartPanel()
    {
        needToRestartPanel.SetActive(true);
    }



    void ShowDownloadError()
    {

        errorPanel.SetActive(true);
        UpdateProgress(0);
    }

    public void RetryPressed()
    {
        SceneManager.LoadScene(0);
    }

    public void RestartPressed()
    {
        Application.Quit();
    }

    void SetProgressFromDownloader(float inProg)
    {
        UpdateProgress(inProg);
    }



}
