// A short in-memory log of noteworthy messages: FAddMsg stamps a message with the time, keeps it and returns it for logging.
using System.Collections.Generic;
using UnityEngine;

public static class MendelLog
{
    private const int MaxMessages = 100;

    public static readonly List<string> Messages = new List<string>();

    public static string FAddMsg(string message)
    {
        string stamped = "[" + Time.realtimeSinceStartup.ToString("0.00") + "] " + message;
        Messages.Add(stamped);
        if (Messages.Count > MaxMessages)
            Messages.RemoveAt(0);
        return stamped;
    }
}
