/*
 * Debug overlay that times when objects named AmandaClick become inactive and lets the tester add
 * manual timestamps, all measured from Start. The Start coroutine polls input and object state
 * each frame and appends to two parallel lists, which OnGUI renders with the gap between
 * consecutive entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class AmandaAttackDebugger : MonoBehaviour
{
    public GameObject targetAttack;
    public int targetAttackIndex;

    /// <summary>
    /// Stays -1 until Start runs.
    /// </summary>
    float startStamp = -1;

    /// <summary>
    /// intervals holds labels and intervalTimes the matching seconds; they are always appended
    /// together, so OnGUI can index both with the same i.
    /// </summary>
    List<string> intervals = new List<string>();
    List<float> intervalTimes = new List<float>();

    IEnumerator Start()
    {
        startStamp = Time.time;

        // FindObjectsOfType returns only active objects, so clicks already inactive at start are
        // never tracked.
        var gos = FindObjectsOfType<GameObject>();
        var amandaCLicks = gos.Where(x => x.name == "AmandaClick");
        List<GameObject> stillActiveAmandaClicks = amandaCLicks.ToList();

        int lastTouchesCnt = 0;

        while (true)
                  {
            if (Input.touchCount > 3 || Input.GetKey(KeyCode.I))
            {
                Destroy(gameObject);
            }

            // && binds before ||, so two touches log only on the frame the count changes to two,
            // while U logs on each press.
            if (Input.touchCount == 2 && lastTouchesCnt != Input.touchCount || Input.GetKeyDown(KeyCode.U))
            {
                intervals.Add("manual:" + (Time.time - startStamp).ToString("0.00") + "s");
                intervalTimes.Add((Time.time - startStamp));
            }

            // The query is lazy and runs in the foreach before RemoveAll, so each deactivated
            // click is logged exactly once.
            var justDeactivatedAmandaClicks = stillActiveAmandaClicks.Where(x => !x.activeInHierarchy);

            foreach (var justDeactivated in justDeactivatedAmandaClicks)
            {
                intervals.Add("IRIS DISABLED:" + (Time.time - startStamp).ToString("0.00") + "s");
                intervalTimes.Add((Time.time - startStamp));
            }

            stillActiveAmandaClicks.RemoveAll(x => !x.activeInHierarchy);
            lastTouchesCnt = Input.touchCount;
            yield return null;
        }
    }

    void OnGUI()
    {
        GUILayout.Space(100);
        GUILayout.Label("AmandaAttackDebugger RUNNING");

        GUILayout.Label("\t" + DrarenixMendelUtils.GetHieararchyPath(targetAttack, true));
        GUILayout.Label("\ttime from start:" + (Time.time - startStamp).ToString("0.00") + "s");

        GUILayout.Space(30);

        GUILayout.Label("Intervals:");

        int i = 0;
        foreach (string inter in intervals)
        {
            // Gap to the previous entry, e.g. entries at 3.00s and 5.50s show 2.50s.
            string addon = i != 0 ? " (time from previous:" + (intervalTimes[i] - intervalTimes[i - 1]).ToString("0.00") + "s)" : string.Empty;
            
            GUILayout.Label("\t" + inter + addon);
            i++;
        }

        // The hints appear only after 20 seconds from start.
        if (Time.time - startStamp > 20)
        {
            GUILayout.Space(30);
            GUILayout.Label("Press with 4 fingers or press I to get rid of this.");
            GUILayout.Label("Press with 2 fingers or press U to set a timestamp.");

        }
    }
}
