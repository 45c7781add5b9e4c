// The game's analytics events (level and game completion, restarts); there is no analytics service, so each event is logged.
using UnityEngine;

/// <summary>
/// Reached through the static instance property, which adds the component to
/// MendelTools.PersistentGameObject on first use if none has registered itself.
/// </summary>
public class MendelAnalytics : MonoBehaviour
{
    /// <summary>
    /// Static, so it applies to every instance; when true, events still go out while debugs are on.
    /// </summary>
    public static bool allowSendingEvenIfCheating = false;

    private static MendelAnalytics _instance;

    public bool sendingEnabled = true;

    private int restartCount;

    public static MendelAnalytics instance
    {
        get
        {
            if (_instance == null)
                _instance = MendelTools.PersistentGameObject.AddComponent<MendelAnalytics>();
            return _instance;
        }
    }

    void Awake()
    {
        // The first one to wake becomes the instance; any later one stays on its object but is
        // never returned by instance.
        if (_instance == null)
            _instance = this;
    }

    // debugs enabled counts as cheating: the debug console can skip levels
    private static bool Cheating
    {
        // Without a GlobalGameSettings tool this is false, so events go out.
        get { return MendelTools.ContainsTool(MendelTools.GameTools.GlobalGameSettings) && !MendelTools.GlobalGameSettings.disableAllDebugs; }
    }

    private void SendEvent(string eventName, string data)
    {
        // Disabled sending drops the event with no log at all, unlike the cheating case below.
        if (!sendingEnabled)
            return;
        if (Cheating && !allowSendingEvenIfCheating)
        {
            Debug.Log("Analytics event " + eventName + " not sent: debugs are enabled");
            return;
        }
        Debug.Log("Analytics event " + eventName + " " + data);
    }

    public void ToggleAllTo(bool enabled)
    {
        sendingEnabled = enabled;
    }

    public void SendTestEvent()
    {
        SendEvent("test_event", "time=" + Time.realtimeSinceStartup);
    }

    public void RecordLeveCompleted(string levelName)
    {
        // The restart count is read but not cleared here; ResetRestartCOunt has to be called for
        // the next level's count to start from zero.
        SendEvent("level_completed", "level=" + levelName + " restarts=" + restartCount);
    }

    public void RecordGameComplete()
    {
        SendEvent("game_completed", string.Empty);
    }

    public void IncrementRestartCount()
    {
        restartCount++;
    }

    public void ResetRestartCOunt()
    {
        restartCount = 0;
    }
}
