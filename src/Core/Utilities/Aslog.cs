/*
 * Wraps Unity's console logging with a global on/off switch, expansion of collections, a caller
 * label taken from the stack trace and coloured per class, and a prefix of time, frame count and
 * fixed-tick count that is filled in only on the thread stored in mainThread. It also keeps a
 * static dictionary of named interval timers. StartIntervalTimer registers a timer, TimerInterval
 * appends elapsed-time lines to it, and StopIntervalTimer builds the report, can log it, raises
 * onIntervalTimerCompleted and removes the timer. When the name passed is empty, these calls act
 * on the first timer found that allows access without a name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Reflection;
using System.Text;
using System.Threading;

public class Aslog
{



    /// <summary>
    /// Outside code must assign this; while it is null, Log never reads Unity's Time values and the
    /// prefix shows -1 for time, frame and tics.
    /// </summary>
    public static Thread mainThread;

    public delegate void IntervalTimerCompletedDelegate(string msg, bool onMainThread);
    /// <summary>
    /// Receives the timer name, then "|||", then the full report text, plus whether the stop ran on
    /// mainThread.
    /// </summary>
    public static IntervalTimerCompletedDelegate onIntervalTimerCompleted;

    static bool doDebugIntervalTimer = false;

    public static bool instantlyLogAllTimerIntevals = false;


    static bool m_doLog = true;
    /// <summary>
    /// The setter logs with ignoreOff so that switching logging off is itself still printed.
    /// </summary>
    public static bool doLog
    {
        get { return m_doLog; }
        set { 
            m_doLog = value;
            Log("Logging on/off set to:" + value, ignoreOff:true);
        }
    }

    static bool m_fast = false;
    /// <summary>
    /// Log can turn this on through overrideEnableFast but never turns it off; each change is
    /// logged regardless of doLog.
    /// </summary>
    public static bool fast {
        get { return m_fast; }
        set
        {
            m_fast = value;
            Log("Fast logging hack set to:" + value, ignoreOff: true);
        }
    }

    public static bool printClassName = true;
    public static bool hideStupidLine = true;
    public static bool openArrays = true;
	public static bool doRandomColoring = true;
	static string[] colorList = new string[]{"black", "brown", "green", "grey", "teal", "yellow"};

    /// <summary>
    /// ignoreStackDepth picks the frame used for the label: 1 is the direct caller of Log, and
    /// wrappers pass 2 so the label names their own caller. With time 1.5, frame 90 and tics 75 the
    /// output begins "[1.500][90][75f]".
    /// </summary>
    public static void Log(object toLog, UnityEngine.Object context = null, int ignoreStackDepth = 1, bool ignoreOff = false, bool overrideEnableFast = false)
    {
        if (!doLog && !ignoreOff)
            return;

        string file;

        // Strings are not ICollection, so they print as they are; arrays and lists print "ARRAY,
        // length:n" and then one element per line, with null elements shown as NULL.
        if (openArrays && toLog is System.Collections.ICollection)
        {
            StringBuilder sb = new StringBuilder("ARRAY, length:" + (toLog as System.Collections.ICollection).Count + "\n");
            foreach (var v in toLog as System.Collections.ICollection)
            {
                sb.AppendLine(v == null? "NULL": v.ToString());
            }
            file = sb.ToString();
        }
        else 
            if (object.ReferenceEquals(toLog, null))
            {
                file = "NULL";
            }
            else
            {
                file = toLog.ToString();
            }


        if (printClassName)
        {
            var st = new StackTrace();
            var frame = st.GetFrame(ignoreStackDepth);
            
            string file1 = frame.GetMethod().DeclaringType.Name;
            string file2 = frame.GetMethod().Name;
            // The message comes first in bold, with "[Class.Method]" on the following line.
            file = string.Format("<b>{2}</b>\n[{0}.{1}]", file1, file2, file);
            if (doRandomColoring)
            {
                file = string.Format("<color={0}>{1}</color>", GetClassColorString(frame.GetMethod().DeclaringType), file);
            }
            
        }

        if (hideStupidLine)
        {
            file = file + "\n";
        }
        if (overrideEnableFast)
        {
            fast = true;
        }
        float time = -1;
        int tics = -1;
        int frameCount = -1;
        // Unity's Time API is read only on the main thread; any other thread keeps the -1
        // defaults, which print as "-1.000" for time.
        if (object.ReferenceEquals(Thread.CurrentThread, mainThread))
        {
            time = Time.time;
            frameCount = Time.frameCount;
            tics = FixedTicksCounter.tics;
        }
        string timeStr = string.Format("{0:0.000}", time);




        file = string.Format("[{3}][{0}][{1}f]{2}", frameCount, tics, file, timeStr);
        UnityEngine.Debug.Log(file, context);
    }


    public static void LogFormat(string format, params object[] parts)
    {
        // Depth 2 skips this wrapper so the label names whoever called LogFormat.
        Log(string.Format(format, parts), null, 2);
    }

    public static void LogMany(params object[] objs)
    {
        StringBuilder sb = new StringBuilder();
        for (int q = 0; q < objs.Length; q++)
        {
            // Pieces are joined with no separator, and null pieces print as NULL.
            sb.Append(object.ReferenceEquals(objs[q], null) ? "NULL" : objs[q].ToString());
        }
        Log(sb.ToString(), null, 2);
    }

    /// <summary>
    /// The generator is seeded by the first character of the type name, so the colour is stable
    /// across calls and shared by classes with the same first letter.
    /// </summary>
    public static string GetClassColorString(System.Type type)
    {
        
        System.Random r = new System.Random(type.Name[0]);
        return colorList[r.Next(colorList.Length-1)];
    }

    #region IntervalTimer

    /// <summary>
    /// Keyed by timer name, which is the same string stored in each timer's intervalTimerName and
    /// used to remove it on stop.
    /// </summary>
    public static Dictionary<string, RunningIntervalTimer> runningIntervalTimers = new Dictionary<string, RunningIntervalTimer>();

    public class RunningIntervalTimer
    {

        public Stopwatch intervalTimer;
        public int frameStarted;
        public long intervalTimerLastInterval;

        public string intervalTimerName;
        public List<string> intervalTimerTags;
        public bool allowAccessWithoutName;


        /// <summary>
        /// Must run before TimerInstanceInterval or StopIntervalTimerInstance, because both read
        /// intervalTimer.
        /// </summary>
        public void StartTimer()
        {
            intervalTimerLastInterval = 0;
            intervalTimerTags = new List<string>(50);
            intervalTimer = Stopwatch.StartNew();
            frameStarted = Time.frameCount;
        }


        /// <summary>
        /// Each line records the time since the previous mark and the total since start. Marks at
        /// 120 ms and 200 ms give "Interval: 80ms, total: 200ms" for the second. depth adds leading
        /// tabs so nested sections are indented.
        /// </summary>
        public void TimerInstanceInterval(string tag, int depth = 0)
        {
            long time = intervalTimer.ElapsedMilliseconds;
            long ieTime = intervalTimer.ElapsedMilliseconds - intervalTimerLastInterval;
            int frameTime = Time.frameCount - frameStarted;
            var depthStr = new string('\t', depth);

            string tagFormed = string.Format(depthStr + "maxspam Interval:{0}ms, total: {1}ms  framecount:{2} ({3})", WithLeadingSpaces(ieTime), WithLeadingSpaces(time), WithLeadingSpaces(frameTime), tag);

            if (instantlyLogAllTimerIntevals)
                Debug.Log("RunningIntervalTimer "+ intervalTimerName + " instantLogInterval:"+ tagFormed);

            intervalTimerTags.Add(tagFormed);
            intervalTimerLastInterval = time;
        }

        /// <summary>
        /// Leaves intervalTimer null, so the instance cannot record or stop again until StartTimer
        /// runs.
        /// </summary>
        public string StopIntervalTimerInstance(bool doPrint)
        {

            Stopwatch stopwStopStopWatch = Stopwatch.StartNew();

            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("Interval timer "+ intervalTimerName + " stopped, total:{0}ms", intervalTimer.ElapsedMilliseconds));


            // Long runs also get a TimeSpan form, so 12345 ms reads 00:00:12.3450000.
            if (intervalTimer.ElapsedMilliseconds > 10000)
            {
                sb.AppendLine("(Converted to readable: " + new TimeSpan(0, 0, 0, 0, (int)intervalTimer.ElapsedMilliseconds) + ")");
            }


            sb.AppendLine("Timer intervals:");

            for (int i = 0; i < intervalTimerTags.Count; i++)
            {
                sb.AppendLine(intervalTimerTags[i]);
            }


            string toReturn = sb.ToString();

            if (doPrint)
                Log(toReturn, ignoreOff: true);


            // This is false whenever mainThread has not been assigned.
            bool onMainThread = mainThread != null && object.ReferenceEquals(Thread.CurrentThread, mainThread);

            if (onIntervalTimerCompleted != null)
                onIntervalTimerCompleted(intervalTimerName + "|||"+toReturn, onMainThread);

            intervalTimer.Stop();
            intervalTimer = null;


            long stopwStopStopWatchTime = stopwStopStopWatch.ElapsedMilliseconds;

            // Warns when building and dispatching the report itself took more than 10 ms.
            if (stopwStopStopWatchTime > 10)
            {
                Debug.LogWarning("Stopping intervaltimer " + intervalTimerName + " took " + stopwStopStopWatchTime + " ms");
            }

            return toReturn;
        }

    }
    /// <summary>
    /// An empty name means any timer with allowAccessWithoutName. tagForDebug only appears in
    /// warnings. Every failure logs a warning and returns null, which callers treat as "do
    /// nothing".
    /// </summary>
    public static RunningIntervalTimer GetTimerWithTag(string forTimerOfName, string tagForDebug = "")
    {
        RunningIntervalTimer intervalTimerOfTag = null;
        if (forTimerOfName == string.Empty)
        {
            if (runningIntervalTimers.Count == 0)
            {
                Debug.LogWarning("Tried to find a RunningIntervalTimer with empty tag (use any) but no timers are running! tagfordebug:" + tagForDebug);
                return null;
            }

            intervalTimerOfTag = runningIntervalTimers.Values.Where(x => x.allowAccessWithoutName).FirstOrDefault();
            if (intervalTimerOfTag == null)
                Debug.LogWarning("Tried to find a RunningIntervalTimer with empty tag (use any) but no timers with allowAccessWithoutName are running! tagfordebug:" + tagForDebug);
        }
        else
        {
            if (!runningIntervalTimers.ContainsKey(forTimerOfName))
            {
                Debug.LogWarning("Tried to find a RunningIntervalTimer with tag " + forTimerOfName + " but no such timer running!");
                return null;
            }
            intervalTimerOfTag = runningIntervalTimers[forTimerOfName];
        }
        return intervalTimerOfTag;
    }


    public static void StartIntervalTimer(string inIntervalTimerName, bool allowAccessWithoutName = true)
    {
        if (doDebugIntervalTimer)
            Debug.Log("IntervalTimer StartIntervalTimer " + inIntervalTimerName);

        // A duplicate start is ignored, and the timer already running keeps its recorded
        // intervals.
        if (runningIntervalTimers.ContainsKey(inIntervalTimerName))
        {
            Debug.LogWarning("Tried to start interval timer of name " + inIntervalTimerName + " but one with that name already in progress, aborting");
            return;
        }

        RunningIntervalTimer intervalTimerSingle = new RunningIntervalTimer();

        intervalTimerSingle.intervalTimerName = inIntervalTimerName;
        intervalTimerSingle.allowAccessWithoutName = allowAccessWithoutName;
        intervalTimerSingle.StartTimer();

        runningIntervalTimers.Add(inIntervalTimerName, intervalTimerSingle);
    }

    /// <summary>
    /// With the default empty name, the mark goes to whichever unnamed-access timer the lookup
    /// returns.
    /// </summary>
    public static void TimerInterval(string tag, string forTimerOfName = "", int depth = 0)
    {
        if (doDebugIntervalTimer)
            Debug.Log("IntervalTimer TimerInterval " + tag + " forTimerOfName:" + forTimerOfName);


        var intervalTimerOfTag = GetTimerWithTag(forTimerOfName, tag);

        if (intervalTimerOfTag == null)
            return;

        intervalTimerOfTag.TimerInstanceInterval(tag, depth);
    }

    /// <summary>
    /// Pads to width six so report columns line up, so 42 becomes "    42".
    /// </summary>
    static string WithLeadingSpaces(long num)
    {
        return num.ToString().PadLeft(6);
    }

    public static string StopIntervalTimer(bool doPrint = true,string forTimerOfName = "")
    {
        if (doDebugIntervalTimer)
            Debug.Log("IntervalTimer StopIntervalTimer " + forTimerOfName);

        var intervalTimerOfTag = GetTimerWithTag(forTimerOfName, forTimerOfName);

        // Callers get this marker string instead of null when no timer matches.
        if (intervalTimerOfTag == null)
            return "StopIntervalTimer FAILURE";

        string returned = intervalTimerOfTag.StopIntervalTimerInstance(doPrint);
        
        runningIntervalTimers.Remove(intervalTimerOfTag.intervalTimerName);


        // After an unnamed stop, every other timer that allows unnamed access is removed as well,
        // without being stopped, reported or passed to onIntervalTimerCompleted.
        if (forTimerOfName == string.Empty)
        {
            string[] empties = runningIntervalTimers.Where(x => x.Value.allowAccessWithoutName).Select(k => k.Key).ToArray();
            foreach (var em in empties)
                runningIntervalTimers.Remove(em);
        }
        return returned;
    }
    #endregion


}
