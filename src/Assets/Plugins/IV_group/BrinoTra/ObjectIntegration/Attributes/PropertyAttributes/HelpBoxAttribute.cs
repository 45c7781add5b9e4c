/*
 * Attribute holding help text and a message type, which is None when omitted.
 */
using UnityEngine;

public class HelpBoxAttribute : PropertyAttribute
{
    public string text;
    public HelpBoxMessageType messageType;

    public HelpBoxAttribute(string text, HelpBoxMessageType messageType = HelpBoxMessageType.None)
    {
        this.text = text;
        this.messageType = messageType;
    }
}
