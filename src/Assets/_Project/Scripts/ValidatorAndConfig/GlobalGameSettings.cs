/*
 * A project-wide settings asset holding gameplay durations, power caps, state colors, monitor
 * camera sizes, animation match parameters and debug switches in one ScriptableObject. Resource
 * loads it from a Resources asset named GlobalGameSettings each time it is read. Initialize logs
 * the campaign level order and marks the asset initialized. IsLevelFlowValid reports whether a
 * usable level list is assigned.
 */
using TalvaTix.Utilities;
using UnityEngine;

public class GlobalGameSettings : ScriptableObject
{
    [Header("Determines whether debug features are disabled or not")]
    public bool disableAllDebugs = false;

    [Header("For android. Turn off for amazon builds")]
    public bool isSplitBinaryBuild;

    [Header("Is Amazon App store build")]
    public bool isAmazonBuild = false;

    [Header("Enable Hardcore mode features")]
    [Tooltip("still requires player to have completed the game")]
    public bool HardcoreMode_Feature_Enabled = false;

    [Header("Level Flow")]
    public LevelFlowData LevelFlow;

    [Tooltip("Determines whether nightfall results in Game Over")]
    public bool RestartDayAfterNightfall = false;

    [Tooltip("Instead of just single lockdown door, close all lockdown doors when lockdown is active")]
    public bool LockdownAll = false;

    [Tooltip("How long the day lasts in the game.")]
    [Header("Eclipse")]
    public float DaylightDuration = 480;
    [Tooltip("How long the blackout lasts.")]
    public float BlackoutDuration = 15;
    [Tooltip("Are Doors closed or open when powered.")]
    [Header("Doors")]
    public bool DoorsCloseWhenPowered = true;
    [Tooltip("Will NPC's wait at the begining of the level.")]
    [Header("NPC's")]
    public bool NpcWaitAtStart = true;

    [Header("Power")]
    [Tooltip("Base maxinium power available during daylight")]
    public int MaximumPower = 5;
    /// <summary>
    /// A second power cap beside MaximumPower; choosing between them happens outside this class.
    /// </summary>
    public int MaximumPowerHC = 3;
    /// <summary>
    /// Colors are built from hex strings as field initializers, so an asset that already stores
    /// other values keeps its own.
    /// </summary>
    public Color PoweredColor = TalvaTix.Utilities.ColorUtility.hexToColor("DBC860");
    public Color UnpoweredColor = TalvaTix.Utilities.ColorUtility.hexToColor("85A9C0");
    public Color LockedColor = TalvaTix.Utilities.ColorUtility.hexToColor("8C2B2B");
    public Color OfflineColor = TalvaTix.Utilities.ColorUtility.hexToColor("8E8E8E");
    public Color OfflineColorMTZ = TalvaTix.Utilities.ColorUtility.hexToColor("8E8E8E");

    [Header("Monitor Cameras")]
    [Tooltip("Size modifier for selected monitor camera")]
    public float SelectedMonitorCameraSize = 1.5f;

    public float MonitorViewMonitorCameraSize = 1.75f;

    public Color SelectedMonitorCameraColor = TalvaTix.Utilities.ColorUtility.hexToColor("DBC860");
    public Color DefaultMonitorCameraColor = TalvaTix.Utilities.ColorUtility.hexToColor("85A9C0");
    public Color DisabledMonitorCameraColor = TalvaTix.Utilities.ColorUtility.hexToColor("8C2B2B");

    [Tooltip("Allows clicking monitors from minimap")]
    public bool AllowMonitorClickFromMinimap = true;

    [Header("Lockdown")]
    [Tooltip("How long lockdown lasts")]
    public float LockdownDuration = 5f;
    [Tooltip("Duration of the cooldown after lockdown, after which it can be used again.")]
    public float LockdownCooldown = 5f;
    
    public float aiInstructionLineThickness = 0.3f;
    [Space] public MatchTargetParams alienJumpUpToAirDuctMatchParams;
    public MatchTargetParams alienJumpDownFromAirDuctMatchParams;

    public bool MobileControls = true;

    public bool globalActorsScaredAnimOverrideIsSet = false;
    public bool globalActorsScaredAnimOverrideValue = false;

    public float navigationEndSlideSpeed = 1f;

    public float becauseTurningScaredReducerMod = 0.1f;
    public float scarednessVarDampTime = 0.5f;

    public bool Initialized { get; private set; }

    /// <summary>
    /// For a two-level campaign A, B this logs LevelFlow: [A][B]; Initialized becomes true even
    /// when no level flow is assigned.
    /// </summary>
    public void Initialize()
    {
        if (LevelFlow != null && LevelFlow.MainCampaign != null)
        {
            string levels = string.Empty;
            for (int i = 0; i < LevelFlow.MainCampaign.Count; i++)
            {
                levels += "[" + LevelFlow.MainCampaign[i].name + "]";
            }
            Debug.Log(LogText.System("LevelFlow: " + levels));
        }

        Initialized = true;
    }

    /// <summary>
    /// True only with a level flow whose campaign has at least one entry; null entries still count
    /// toward that.
    /// </summary>
    public bool IsLevelFlowValid()
    {
        return LevelFlow != null && LevelFlow.MainCampaign != null && LevelFlow.MainCampaign.Count > 0;
    }

    public bool globalDoDebugNavigation = false;
    public bool navDebugLogEvenIfUnchanged = false;

    public MarkedObjectTag eventTagToFireAlwaysWhenLoadingCredits;


    public string SupportURL = "";
    public string NewsletterURL = "";
    public string PrivacyPolicyURL = "";
    public string EULAURL = "";

    /// <summary>
    /// Calls Resources.Load on every get without caching, and yields null if no asset of that name
    /// exists under a Resources folder.
    /// </summary>
    public static GlobalGameSettings Resource
    {
        get
        {
            var instance = Resources.Load<GlobalGameSettings>("GlobalGameSettings");
            return instance;
        }
    }

}
