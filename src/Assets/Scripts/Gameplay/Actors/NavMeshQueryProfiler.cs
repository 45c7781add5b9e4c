// Times the actors' synchronous path calculations and counts the requests answered from a cached path.
using System.Diagnostics;
using TalvaTix.Utilities;
using UnityEngine.AI;

namespace TalvaTix
{
    /// <summary>
    /// Calls must pair BeginPathPerfSample with EndPathPerfSample; one stopwatch and agent are
    /// shared, so a Begin before the previous End restarts the timing.
    /// </summary>
    public static class NavMeshQueryProfiler
    {
        static Stopwatch _watch = new Stopwatch();
        static NavMeshAgent _sampledAgent;

        public static int PathSamples { get; private set; }
        public static int CachedHits { get; private set; }
        public static double TotalPathMilliseconds { get; private set; }
        public static double LongestPathMilliseconds { get; private set; }

        public static void BeginPathPerfSample(NavMeshAgent agent)
        {
            _sampledAgent = agent;
            // Restart zeroes the elapsed time and starts counting.
            _watch.Restart();
        }

        public static void EndPathPerfSample()
        {
            _watch.Stop();
            // Average cost per path is TotalPathMilliseconds divided by PathSamples, e.g. 12 ms
            // over 4 samples is 3 ms.
            double ms = _watch.Elapsed.TotalMilliseconds;
            PathSamples++;
            TotalPathMilliseconds += ms;
            if (ms > LongestPathMilliseconds)
                LongestPathMilliseconds = ms;
            if (MendelDebug.DoHeavyLogging && _sampledAgent != null)
                UnityEngine.Debug.Log("NavMeshQueryProfiler: path for " + _sampledAgent.name + " took " + ms.ToString("0.000") + " ms");
            _sampledAgent = null;
        }

        /// <summary>
        /// Counts each path request answered from a cache.
        /// </summary>
        public static void HitCached(ActorController actor)
        {
            CachedHits++;
        }
    }
}
