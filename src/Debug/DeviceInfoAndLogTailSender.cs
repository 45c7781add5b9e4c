// Collects the device's info and the tail of the log; "sending" writes the report to a file under persistentDataPath and logs it (no network).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class DeviceInfoAndLogTailSender
{
    /// <summary>
    /// How many of the latest log lines the report keeps; older lines are dropped as new ones
    /// arrive.
    /// </summary>
    private const int TailLength = 50;

    private static readonly Queue<string> logTail = new Queue<string>();
    /// <summary>
    /// Stops a second call from subscribing again, which would record every message twice.
    /// </summary>
    private static bool recording;

    public static bool initialLogDone { get; private set; }

    public static void StartRecordLogging()
    {
        if (recording)
            return;
        recording = true;
        Application.logMessageReceived += RecordLog;
    }

    private static void RecordLog(string condition, string stackTrace, LogType type)
    {
        // Keeps only the type and the message and drops the stack trace. Example: with 50 lines
        // queued, the 51st enqueue makes the loop drop the oldest, leaving 50.
        logTail.Enqueue(type + ": " + condition);
        while (logTail.Count > TailLength)
            logTail.Dequeue();
    }

    /// <summary>
    /// The tail is empty unless StartRecordLogging ran first. The file name carries the local time
    /// to the second, and WriteAllText overwrites an existing file, so two reports in the same
    /// second leave only the later one.
    /// </summary>
    public static void PostDeviceInfoAndLogTailToSheet(string comment)
    {
        StringBuilder report = new StringBuilder();
        report.AppendLine("Comment: " + comment);
        report.AppendLine("Device: " + SystemInfo.deviceName);
        report.AppendLine("Platform: " + Application.platform);
        report.AppendLine("Memory: " + SystemInfo.systemMemorySize + " MB, graphics " + SystemInfo.graphicsMemorySize + " MB");
        report.AppendLine("Screen: " + Screen.width + "x" + Screen.height);
        report.AppendLine("Log tail:");
        foreach (string line in logTail)
            report.AppendLine(line);

        string path = Path.Combine(Application.persistentDataPath, "deviceinfo_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
        File.WriteAllText(path, report.ToString());
        Debug.Log("Device info and log tail written to " + path);
        // Set only after the file is written; if writing throws, the flag keeps its earlier value.
        initialLogDone = true;
    }
}
