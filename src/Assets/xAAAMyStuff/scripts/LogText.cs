using UnityEngine;

/// <summary>
/// This class is the canoncial way of returning a message.
/// This part of the system requires FURTHER addressing. Might be better to deal with this differently. I would agree that the storage and re-use of disparate prepend text could be seen as a performance drag. It would not be so bad to return the desired message then pre-pending the text later if necessary.
/// This would save this stage of the process from having to rebuild a list of text for direct presentation in the log window. It really strikes me as hamfisted - a hit on the system - but short-sighted.
/// My current project seperates "BUSINESS OBJECTS" and "INFORMATION" so I think I'm a bit more sensitive to this type of system then I would be. My use of strings has been to associate a mark with information as it moves from the lower
/// parts of the system to the higher layers such as the presentation layer.
/// </summary>
public static class LogText
{
  private const string SYSTEM_STRING = "[SYSTEM]";
  private const string SYSTEM_ERROR_STRING = "[SYSTEM_ERROR]";

  private const string GAMEPLAY_STRING = "[GAMEPLAY]";
  private const string AI_STRING = "[AI]";
  private const string UI_EVENT_STRING = "[UI_EVENT]";


  private const string CONSOLE_STRING = "[CONSOLE]";
  private const string AUDIO_STRING = "[AUDIO]";
  private const string AUDIO_ERROR_STRING = "[AUDIO_ERROR]";

  private const string DIALOG_STRING = "[DIALOG]";
  private const string DIALOG_ERROR_STRING = "[DIALOG_ERROR]";

  private const string NAVIGATION_STRING = "[NAVIGATION]";
  private const string NAVIGATION_ERROR_STRING = "[NAVIGATION_ERRROR]";

  private const string TRIGGERABLE_STRING = "[TRIGGERABLE]";
  private const string TRIGGERABLE_ERROR_STRING = "[TRIGGERABLE_ERROR]";

  private const string SAVE_SYSTEM_STRING = "[SAVESYSTEM]";
  private const string SAVE_SYSTEM_ERROR_STRING = "[SAVESYSTEM_ERROR]";

  private const string NO_STRING = "[NO]";

  private const string EVENT_STRING = "[EVENT]";

  public static string System(string message)
  {
    return SYSTEM_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string SystemError(string message)
  {
    return SYSTEM_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string UIEvent(string message)
  {
    return UI_EVENT_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Gameplay(string message)
  {
    return GAMEPLAY_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string AI(string message)
  {
    return AI_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Console(string message)
  {
    return CONSOLE_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Audio(string message)
  {
    return AUDIO_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string AudioError(string message)
  {
    return AUDIO_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Dialog(string message)
  {
    return DIALOG_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string DialogError(string message)
  {
    return DIALOG_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Navigation(string message)
  {
    return NAVIGATION_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string NavigationError(string message)
  {
    return NAVIGATION_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Triggerable(string message)
  {
    return TRIGGERABLE_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string TriggerableError(string message)
  {
    return TRIGGERABLE_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string SaveSystem(string message)
  {
    return SAVE_SYSTEM_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string SaveSystemError(string message)
  {
    return SAVE_SYSTEM_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string Event(string message)
  {
    return EVENT_STRING + GetRealTimeVerbose() + " : " + message;
  }

  public static string JustNo(string message, bool ShowPopUp = false)
  {
    if (ShowPopUp)
    {
      ShowAnnoyingPopUp(message, "Don't do this");
    }

    return "<color=cyan>" + NO_STRING + GetRealTimeVerbose() + " : " + message + " </color>";
  }

  public static string ColorText(string message, string hex)
  {
    return "<color=" + hex + ">" + message + "</color>";
  }

  public static string ColorText(string message, Color color)
  {
    string hex = "#" + TalvaTix.Utilities.ColorUtility.colorToHex(color);
    return ColorText(message, hex);
  }
  /// <summary>
  /// Method to return a SYSTEM_ERROR string
  /// </summary>
  /// <param name="message"></param>
  /// <param name="ShowPopUp">conditionally call the dialogue box with error message </param>
  /// <returns></returns>
  public static string SystemError(string message, bool ShowPopUp = false)
  {
    if (ShowPopUp)
    {
      ShowAnnoyingPopUp(message, SYSTEM_ERROR_STRING);
    }

    return SYSTEM_ERROR_STRING + GetRealTimeVerbose() + " : " + message;
  }


  /// <summary>
  /// Returns the real time since startup in square brackets, formatted to 0.000 form
  /// </summary>
  /// <returns></returns>
  public static string GetRealTimeVerbose()
  {
    return "["+Time.realtimeSinceStartup.ToString("0.000")+"]";
  }
  #region Private Members

  private static bool _dialogBoxVisible = false;

    public static void ShowAnnoyingPopUp(string message, string header = "Don't do this")
    {
        
    }

  #endregion
}
