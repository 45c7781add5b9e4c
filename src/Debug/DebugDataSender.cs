/*
 * Groups debug helpers for sending data out of the game. Nested classes describe a mail request
 * with recipients, subject, sender, reply-to and content parts. Static fields hold the form
 * endpoint and entry ids used to post key/value data.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public static class DebugDataSender {
    #region data contract

    public class To
    {
        public string email { get; set; }
        public string name { get; set; }
    }

    public class Personalization
    {
        public List<To> to { get; set; }
        public string subject { get; set; }
    }

    public class From
    {
        public string email { get; set; }
        public string name { get; set; }
    }

    public class ReplyTo
    {
        public string email { get; set; }
        public string name { get; set; }
    }

    public class Content
    {
        public string type { get; set; }
        public string value { get; set; }
    }

    public class RootObject
    {
        public List<Personalization> personalizations { get; set; }
        public From from { get; set; }
        public ReplyTo reply_to { get; set; }
        public List<Content> content { get; set; }
    }

    #endregion

    #region copy and save to Google Forms

    // Go to the google form and right-click on it to select "View Page Source"

    public static string formActionUrl = "https://docs.google.com/forms/d/e/FORM_ID_PLACEHOLDER/formResponse";

    // Then use ctrl+f to find "entry."; the "entry.number" numbers are the ones you want since those relate to the input data
    public static int keyEntryID        = 726745202; // action ids: "view2" = "view02"
    /// <summary>
    /// Form entry ids are paired with the key, value and device name posted to the form.
    /// </summary>
    public static int valueEntryID      = 877403987; // values for "view2" action
    public static int deviceNameEntryID = 1536352979;

    public static void PostDataToForms(string key, string value)
    {
    }
    private static IEnumerator ranRoutine;

    /// <summary>
    /// A static class cannot run coroutines itself, so the routine is started on the save system's
    /// MonoBehaviour and lives as long as that object.
    /// </summary>
    private static void RunRoutine(IEnumerator routine)
    {
        MendelTools.SaveSystem.StartCoroutine(routine);
    }

    #endregion

    #region send email

    public static void SendSendgridEmailWebAPI(string subject, string body)
    {
    }

    /// <summary>
    /// Polls the request once per frame until it finishes, then logs either the response text or
    /// the error together with the text.
    /// </summary>
    private static IEnumerator WaitForRequest(WWW www)
    {
        while (!www.isDone)
        {
            yield return null;
        }

        if (www.error == null)
        {
            Debug.Log(MendelLog.FAddMsg("WWW Ok! Email sent through Web API: " + www.text));
        }
        else
        {
            Debug.Log(MendelLog.FAddMsg("WWW Error: " + www.error + " " + www.text));
        }
    }
    #endregion

}
