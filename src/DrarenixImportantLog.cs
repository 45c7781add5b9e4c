/*
 * Keeps an on-screen debug log through one instance that is created on first use and survives
 * scene loads. Static Log forwards each message to that instance, which prints it to the console
 * and lists it on screen until a coroutine removes it after its stay time. When ShowAllLogging is
 * on, every Unity log message is also captured into a separate list. Each captured entry is
 * dropped after five real seconds, once no finger is touching. OnGUI draws a summary of actors
 * with navigation problems, then the timed messages, then the captured logs.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class DrarenixImportantLog : MonoBehaviour {

    static bool m_ShowStackTracesWhileLogging = false;

    public List <string> loggeds = new List <string>();


    public static List <string> shownAllLogs = new List <string> ();

    static bool m_showAllLogging = false;
    public static bool ShowAllLogging {
        get {
            return m_showAllLogging;
        }
        set {
            // Returning early on an unchanged value stops OnGotAnyLog from being subscribed twice,
            // which would record every message twice.
            if (value == m_showAllLogging)
                return;

            if (value == true)
                Application.logMessageReceivedThreaded += OnGotAnyLog;
            else
                Application.logMessageReceivedThreaded -= OnGotAnyLog;
            m_showAllLogging = value;
        }
    }

    public static bool ShowStackTracesWhileLogging {
        get {
            return m_ShowStackTracesWhileLogging;
        }
        set {
            // Unlike ShowAllLogging, this setter applies the stack trace log type on every
            // assignment, even when the value has not changed.
            if (value == true) {
                DrarenixRuntimeOptimizer.SetGlobalStackTraceLogType (StackTraceLogType.ScriptOnly);
            }
            else {
                DrarenixRuntimeOptimizer.SetGlobalStackTraceLogType (StackTraceLogType.None);
            }
            m_ShowStackTracesWhileLogging = value;
        }
    }

    private static void OnGotAnyLog (string condition, string stackTrace, LogType type)
    {
        string str = "[" + type.ToString() + " " + Time.realtimeSinceStartup.ToString ("0.00")+ "]" +  condition;
        if (ShowStackTracesWhileLogging)
        {
            str = str + "\n" + stackTrace;
        }
        shownAllLogs.Add (str);
        MakeInstanceIfMissing ();
        // Starting the removal coroutine needs a MonoBehaviour, which is why the instance is
        // created first.
        instance.StartCoroutine (RemoveLogSoon (str));
    }

    private static IEnumerator RemoveLogSoon (string str)
    {
        yield return new WaitForSecondsRealtime (5);

        // Removal waits until no touch is down.
        while (Input.touchCount > 0)
            yield return null;
           
        // List.Remove drops only the first equal string, so duplicate entries are removed one per
        // coroutine.
        shownAllLogs.Remove (str);
    }


    static DrarenixImportantLog instance;

	public static bool shouldNoticeablyDebugNav = false;

    public static void Log (string inStr, float stayInLogFor = 5, bool unscaled = false)
    {
        MakeInstanceIfMissing ();
        instance.LogInstance (inStr, stayInLogFor, unscaled);
    }

    static void MakeInstanceIfMissing ()
    {
        if (instance == null)
        {
            instance = new GameObject ("DrarenixImportantLog").AddComponent <DrarenixImportantLog>();
            DontDestroyOnLoad (instance.gameObject);
        }
    }

    public void LogInstance (string inStr, float stayInLogFor = 5, bool unscaled = false)
    {
        inStr = Time.realtimeSinceStartup + " DrarenixImportantLog:" + inStr;

        // When ShowAllLogging is on, this Debug.Log call also reaches OnGotAnyLog, so the same
        // message can appear in both lists.
        Debug.Log (inStr);
        loggeds.Add (inStr);
        StartCoroutine (RemoveAfterTime (inStr, stayInLogFor, unscaled));
    }

    IEnumerator RemoveAfterTime (string inSTR, float stayInLogFor, bool unscaled = false)
    {
        yield return null;

        // With unscaled set, the wait uses real time, so the message still expires while
        // Time.timeScale is zero; otherwise it waits in game time.
        if (unscaled)
            yield return new WaitForSecondsRealtime (stayInLogFor);
        else
            yield return new WaitForSeconds (stayInLogFor);
        loggeds.Remove (inSTR);
    }

    void OnGUI ()
    {
        if (MendelTools.GlobalGameSettings.disableAllDebugs)
            return;
        MendelAdaptiveRenderResolutionManager.ManuallyCalledONGUI ();
		if (shouldNoticeablyDebugNav)
		{
			var didLabel = false;
			foreach (var act in MendelTools.ActorTracker.Actors)
			{
				if (!act.gameObject.activeInHierarchy)
					continue;
				// An active actor is listed if its difficulty timer is at least 2 or its override
				// flag is set. The header is printed only before the first listed actor, and the
				// footer only if at least one actor was listed.
				if (act.hasHadNavDifficultiesForTimer < 2 && !act.overrideDestModeToDestPropTemp)
					continue;
				if (!didLabel)
				{
					didLabel = true;
					GUILayout.Label ("###ACTORS WITH POSSIBLE NAV ISSUES###");
				}
				string str = "for:" + act.hasHadNavDifficultiesForTimer.ToString ("0.00") + " " + act.lastNavDifficultyType;
				// When the override flag is set, its name replaces the timer text in the label.
				if (act.overrideDestModeToDestPropTemp)
					str = "overrideDestModeToDestPropTemp";
				GUILayout.Label (act.name + "\t" + str);
			}

			if (didLabel)
			{
				GUILayout.Label ("#################################");
				GUILayout.Space (20);
			}
		}

        for (var glogg = 0; glogg < loggeds.Count; glogg++)
        {
            GUILayout.Label (loggeds[glogg]);
        }
        if (ShowAllLogging)
        {
            GUILayout.Space (20);
            foreach (var log in shownAllLogs)
            {
                GUILayout.Label (log);
            }
        }

    }

}
