// The studio's grab bag of helpers: navmesh queries, coroutines and tweens, hierarchy paths, debug drawing, small conversions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.AI;

public static class DrarenixMendelUtils
{
    #region Navigation
    public static NavMeshPath cachedPathUsedForCanNavTo = new NavMeshPath();

    /// <summary>
    /// Returns true only for a complete path. A failed calculation gives false, and so does a
    /// partial path, which ends short of a target on an unconnected part of the navmesh. The result
    /// is left in the shared buffer above.
    /// </summary>
    public static bool CanNavigateTo(NavMeshAgent agent, Vector3 target)
    {
        if (!agent.CalculatePath(target, cachedPathUsedForCanNavTo))
            return false;
        return cachedPathUsedForCanNavTo.status == NavMeshPathStatus.PathComplete;
    }

    /// <summary>
    /// Sums the distances between consecutive corners, so an empty or one-corner array gives 0. For
    /// example, corners (0,0,0), (3,0,0), (3,4,0) give 3 + 4 = 7.
    /// </summary>
    public static float CalculatePathLen(Vector3[] corners)
    {
        float length = 0f;
        for (int i = 1; i < corners.Length; i++)
            length += Vector3.Distance(corners[i - 1], corners[i]);
        return length;
    }

    /// <summary>
    /// Snaps to the nearest navmesh point within 5 units, or within 100 with searchFar. With
    /// nothing in range it throws, or, when asked not to, returns the input unchanged, so the
    /// caller can't tell a snapped position from an unsnapped one.
    /// </summary>
    public static Vector3 ClampPosToNavMesh(Vector3 position, bool searchFar = false, bool throwIfOffNavMesh = true)
    {
        NavMeshHit hit;
        if (NavMesh.SamplePosition(position, out hit, searchFar ? 100f : 5f, NavMesh.AllAreas))
            return hit.position;
        if (throwIfOffNavMesh)
            throw new InvalidOperationException("No navmesh near " + position);
        return position;
    }

    // true when the straight line on the navmesh is blocked; hit is where it stopped
    public static bool WrappedNavMeshRayCast(Vector3 from, Vector3 to, out NavMeshHit hit, int areaMask = NavMesh.AllAreas, bool clampStartToNavMesh = false)
    {
        // The start is moved only if navmesh lies within 2 units of it; otherwise the raycast
        // begins at the original point.
        if (clampStartToNavMesh)
        {
            NavMeshHit start;
            if (NavMesh.SamplePosition(from, out start, 2f, areaMask))
                from = start.position;
        }
        return NavMesh.Raycast(from, to, out hit, areaMask);
    }

    public static bool LayerMaskHasLayer(int mask, int layer)
    {
        // For mask 8 (binary 1000), layer 3 gives 1 << 3 = 8 and so true, while layer 2 gives
        // false. C# keeps only the low 5 bits of an int shift count, so layer 32 tests layer 0.
        return (mask & (1 << layer)) != 0;
    }
    #endregion

    #region Coroutines
    // runs a coroutine on the persistent tools, so it outlives the caller and its scene
    public static Coroutine DebugRunCorout(IEnumerator routine)
    {
        // Only that same behaviour can stop the routine, so StopCoroutine must be called on it
        // with the returned Coroutine.
        return MendelTools.BehaviorRegister.StartCoroutine(routine);
    }

    /// <summary>
    /// With runItself false the caller gets the tween to start itself. With true the tween is
    /// already running on the persistent behaviour, and the returned routine ends at once, so
    /// yielding on it does not wait for the fade.
    /// </summary>
    public static IEnumerator TweenValueAndIterate(float from, float to, float seconds, Action<float> iterate, Action onDone = null, bool runItself = false)
    {
        IEnumerator tween = Tween(from, to, seconds, iterate, onDone);
        if (runItself)
        {
            DebugRunCorout(tween);
            return EmptyRoutine();
        }
        return tween;
    }

    /// <summary>
    /// Uses unscaled time, so it still runs while timeScale is 0. For 0 to 10 over 1 second at
    /// 0.25-second frames it passes 0, 2.5, 5 and 7.5. The loop stops before the ratio reaches 1,
    /// so the last call sets exactly 10. With seconds 0 or less the loop is skipped and the end
    /// value is set on the first step.
    /// </summary>
    private static IEnumerator Tween(float from, float to, float seconds, Action<float> iterate, Action onDone)
    {
        float elapsed = 0f;
        while (elapsed < seconds)
        {
            iterate(Mathf.Lerp(from, to, elapsed / seconds));
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }
        iterate(to);
        if (onDone != null)
            onDone();
    }

    private static IEnumerator EmptyRoutine()
    {
        yield break;
    }

    public static void ToggleAndFadeTo(CanvasGroup group, float alpha, float seconds)
    {
        // Clicks and interaction switch at the start, not when the fade ends, so a group fading
        // out stops taking input at once. Only a target of 0 or below counts as hidden.
        bool visible = alpha > 0f;
        group.blocksRaycasts = visible;
        group.interactable = visible;
        // A second call during a fade starts another tween, and both write alpha every frame until
        // each ends.
        TweenValueAndIterate(group.alpha, alpha, seconds, x => { group.alpha = x; }, null, true);
    }
    #endregion

    #region Objects and values
    public static string GetHieararchyPath(this Transform target)
    {
        string path = target.name;
        // Prepends each parent's name, building the path root-first: Lamp under Room under Level
        // gives "Level/Room/Lamp".
        for (Transform parent = target.parent; parent != null; parent = parent.parent)
            path = parent.name + "/" + path;
        return path;
    }

    public static string GetHieararchyPath(this GameObject target, bool includeScene = false)
    {
        string path = GetHieararchyPath(target.transform);
        // With includeScene the scene name leads, as in "Main/Level/Room/Lamp".
        return includeScene ? target.scene.name + "/" + path : path;
    }

    public static void ZeroOutTransform(this Transform target)
    {
        // Only local values are reset, so the world pose still follows the parent's.
        target.localPosition = Vector3.zero;
        target.localRotation = Quaternion.identity;
        target.localScale = Vector3.one;
    }

    public static void AddOrSetValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
    {
        // The indexer overwrites an existing key, where Add would throw.
        dictionary[key] = value;
    }

    public static bool ColorEquals(Color a, Color b)
    {
        // Each channel is compared with Mathf.Approximately, so tiny float differences count as
        // equal.
        return Mathf.Approximately(a.r, b.r) && Mathf.Approximately(a.g, b.g) &&
               Mathf.Approximately(a.b, b.b) && Mathf.Approximately(a.a, b.a);
    }

    public static TResult GetFromNonNullOrDefault<T, TResult>(T source, Func<T, TResult> getter) where T : class
    {
        // A null source gives default(TResult) (null, 0 or false) without calling the getter. The
        // generic check is a reference comparison, so a destroyed UnityEngine.Object still reaches
        // the getter.
        return source != null ? getter(source) : default(TResult);
    }

    public static string ByteLenghtToHumanReadable(long bytes)
    {
        string[] units = { "B", "KB", "MB", "GB" };
        double size = bytes;
        int unit = 0;
        // Divides by 1024 until below 1024 or at GB, which caps the units: 1536 gives "1.5 KB",
        // 1024 gives "1 KB", and 3 TB stays "3072 GB". Negative sizes stay in B.
        while (size >= 1024 && unit < units.Length - 1)
        {
            size /= 1024;
            unit++;
        }
        return size.ToString("0.##") + " " + units[unit];
    }

    public static string GetMemoryUseStr()
    {
        StringBuilder text = new StringBuilder();
        // Passing false does not force a collection, so uncollected garbage is counted too.
        text.AppendLine("Managed heap: " + ByteLenghtToHumanReadable(GC.GetTotalMemory(false)));
        text.AppendLine("Process: " + ByteLenghtToHumanReadable(Environment.WorkingSet));
        text.Append("System memory: " + SystemInfo.systemMemorySize + " MB");
        return text.ToString();
    }

    // in the editor this records an undo step before the change; at runtime it is the change itself
    public static Action FunctionalUndoRecord(UnityEngine.Object target, Action change)
    {
        // Nothing changes until the returned action is invoked. Each invocation logs the target's
        // name and then runs the change.
        return () =>
        {
            Debug.Log("Changing " + target.name);
            change();
        };
    }
    #endregion

    #region Debug drawing
    public static void DrawOddLine(Vector3 from, Vector3 to)
    {
        Debug.DrawLine(from, to, Color.magenta);
        // The yellow line starts 0.1 above the start and ends 0.1 below the end, so it crosses the
        // magenta one. Neither passes a duration, so both show for one frame.
        Debug.DrawLine(from + Vector3.up * 0.1f, to - Vector3.up * 0.1f, Color.yellow);
    }

    public static void VisualizeNavMeshPath(NavMeshPath path)
    {
        Vector3[] corners = path.corners;
        // A path with fewer than two corners draws nothing.
        for (int i = 1; i < corners.Length; i++)
            Debug.DrawLine(corners[i - 1], corners[i], Color.green);
    }

    public static void DrawLineSparkles(Vector3 position, float size, float seconds)
    {
        // Draws three axis-aligned strokes, each 2 × size long through the point, kept for the
        // given seconds.
        Debug.DrawLine(position - Vector3.right * size, position + Vector3.right * size, Color.yellow, seconds);
        Debug.DrawLine(position - Vector3.up * size, position + Vector3.up * size, Color.yellow, seconds);
        Debug.DrawLine(position - Vector3.forward * size, position + Vector3.forward * size, Color.yellow, seconds);
    }

    public static void ShowNicePointeryThingWithLinesAt(Vector3 position, float size)
    {
        // Draws a downward arrow: a shaft from size above the point, and two fins from half a size
        // up and half a size to each side, all ending at the point.
        Debug.DrawLine(position + Vector3.up * size, position, Color.cyan);
        Debug.DrawLine(position + (Vector3.up + Vector3.right) * size * 0.5f, position, Color.cyan);
        Debug.DrawLine(position + (Vector3.up - Vector3.right) * size * 0.5f, position, Color.cyan);
    }
    #endregion
}
