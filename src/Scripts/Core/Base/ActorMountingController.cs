/*
 * Holds shared declarations with no method bodies: enums for actor, dialog, game-state, map-shape
 * and image-effect settings, plus small interfaces, a layer-mask holder and a shader settings
 * struct, spread over several namespaces. ISubject and IObserver form an observer contract: a
 * subject attaches and detaches observers, which receive a sender and typed arguments through
 * HandleEvent. Unless stated otherwise, enum members take implicit values from 0 in declaration
 * order, so the first member is each enum's default.
 */
using UnityEngine;
using System.Collections;
using TalvaTix;
using System;
using System.Collections.Generic;
using Articy.Unity;
using TalvaTix.Attributes;
using Articy.Pelvebex.Features;

/// <summary>
/// Idle is 0, so a new or default-initialised field of this type reads Idle.
/// </summary>
public enum ActorMountingPhase { Idle, NavigatingTo, Mounting, Mounted, UnMounting }

public enum AirDuctMantlingType { JumpingUp, DroppingDown }

public enum AxisLetter { X, Y, Z, W }

public enum HelpBoxMessageType { None, Info, Warning, Error }


public interface IObserver<T>
{
    void HandleEvent(object sender, T args);
}

public interface IOnAnimatorMoveOverrider
{
    void OnOverridingOnAnimatorMove();
}

public interface ISubject<T>
{
    void Attach(IObserver<T> observer);
    void Detach(IObserver<T> observer);
}

public interface IValidatable
{
    void AssertVariableDataIsValid();
}

public static class Layers
{
    /// <summary>
    /// Both are single-bit masks. 1 &lt;&lt; 17 is 131072 and selects only layer 17, and 1 &lt;&lt;
    /// 15 is 32768 and selects only layer 15. The int converts implicitly to LayerMask.
    /// </summary>
    public static LayerMask npc = 1 << 17;
    public static LayerMask alien = 1 << 15;
}

public enum LoadingScreenState
{ FullyInVisible, InTransition, FullyVisible, }


public enum MendelLevelTimeType { SingleLevel, CumulativeTillLevel }


/// <summary>
/// Marked Serializable so Unity stores these fields, and shows them in the Inspector, inside
/// whatever component holds the struct.
/// </summary>
[Serializable]
public struct ShaderParams
{
    public bool enabled;
    public Shader shader;

    /// <summary>
    /// Range only limits the Inspector slider; code can still assign values outside 0 to 1.
    /// </summary>
    [Range(0, 1)]
    public float intensity;
    /// <summary>
    /// valueX gets a wider 0 to 15 slider than the other values.
    /// </summary>
    [Range(0, 15)]
    public float valueX;
    [Range(0, 1)]
    public float valueY;
    [Range(0, 1)]
    public float valueZ;
    public bool switchV;
    public Color color;
    public Texture texture;
}

public enum Side
{ Neither, Left, Right }

namespace AmplifyBloom
{
    public enum DemoUIElementAction
    {
        Press,
        Slide
    }
}

namespace Articy.Pelvebex
{
    #region Templates

    /// <summary>
    /// Defines the interface for the default basic character feature.
    /// Implementing this interface in your class will provide easier access to the feature.
    /// </summary>
    public interface IObjectWithFeatureDefaultBasicCharacterFeature
    {
        DefaultBasicCharacterFeatureFeature GetFeatureDefaultBasicCharacterFeature();
    }

    /// <summary>
    /// Defines the interface for the default extended character feature.
    /// Implementing this interface in your class will provide easier access to the feature.
    /// </summary>
    public interface IObjectWithFeatureDefaultExtendedCharacterFeature
    {
        DefaultExtendedCharacterFeatureFeature GetFeatureDefaultExtendedCharacterFeature();
    }

    #endregion

    #region Types
    public enum LocationAnchorSize
    {
        Small,
        Medium,
        Large
    }

    public enum OutlineStyle
    {
        Solid,
        Dot,
        Dash,
        DashDot,
        DashDotDot
    }

    public enum PathCaps
    {
        ColoredDot,
        None,
        LineArrowHead,
        FilledArrowHead,
        Diamond,
        Square,
        Disc
    }

    public enum SelectabilityModes
    {
        Unselectable,
        Selectable
    }

    /// <summary>
    /// Defines sex.
    /// </summary>
    public enum Sex
    {
        Male,
        Female,
        Unknown
    }

    public enum ShapeType
    {
        Invalid,
        Spot,
        Circle,
        Rectangle,
        Path,
        Polygon,
        Link
    }

    public enum VisibilityModes
    {
        Invisible,
        Visible
    }
    #endregion
}

namespace TalvaTix
{
    public enum ActorMovementDriverMode
    {
        JustNavMeshAgent, RootMotionAnimated, WAITING_FOR_ANIM_BEFORE_SWITCHING_TO_AGENT_FOLLOW_ANIM
    }

    public enum AdaptiveValueType
    {
        /// <summary>
        /// Each member carries an AssetID taken from AssetIDAccessors. The implicit numbers run
        /// from 0 for Bool to 5 for Vector2, so inserting a member shifts the numbers of the ones
        /// after it.
        /// </summary>
        [AssetID(AssetIDAccessors.BoolTypeID)]
        Bool,

        [AssetID(AssetIDAccessors.IntTypeID)]
        Integer,

        [AssetID(AssetIDAccessors.FloatTypeID)]
        Float,

        [AssetID(AssetIDAccessors.StringTypeID)]
        String,

        [AssetID(AssetIDAccessors.Vector3TypeID)]
        Vector3,

        [AssetID(AssetIDAccessors.Vector2TypeID)]
        Vector2
    }

    public enum Characters
    {
        /// <summary>
        /// Besides single characters, NPC and ALL_ALIVE_NPC name groups; Unspecified is 0 and so is
        /// the default.
        /// </summary>
        Unspecified, Yutani, Thorncroft, Studwick, Saito, Amanda, Xeno, NPC, ALL_ALIVE_NPC
    }

    public enum DialogPlayMode
    {
        Queue,
        Instant,
        Next,
        Ignore
    }

    public enum DialogType
    {
        Default,
        BranchWithCharacter,
        BeginTask,
        CompleteTask,
    }

    public enum DoorState
    {
        Closed, Open, Locked
    }

    public enum GameOverType
    {
        None, AmandaDied, CrewIsDead, Blackout
    }


    public enum GameViewState
    { Default, Disabled, Highlight }


    public enum GameViewTypes
    {
        Unspecified, AmandaView, MapView, MonitorView, MainMenu, Debug, DebugFPSView, Cinematic, SpaceGameView
    }

    public enum HumanScaleConmpensatingMode
    {
        None, MultiplyAnimVariable, MultiplyRootMotion
    }

    public interface IAliveState
    {
        bool IsAlive { get; }
        /// <summary>
        /// Reading and writing are split: IsAlive is read-only, and changes go through SetAlive.
        /// </summary>
        void SetAlive(bool value);
    }

    public enum LevelObjectiveState
    {
        Unavailable, Available, Failed, Completed
    }

    public enum MachineState
    {
        Online, Offline, Locked
    }

    public enum MachineType
    {
        Unspecified, Door, MotionTrackerZone
    }


    public enum NPCCommand
    {
        HurryUp, Hide, ComeOut, Sneak, Stop, Go, DontHide
    }


    /// <summary>
    /// Unstarted is 0, so an unset session state reads Unstarted.
    /// </summary>
    public enum PlaySessionState { Unstarted, InProgress, Completed, GameOver, MainMenu, Credits, Results }

    public enum RootMotionApplyingMethod
    {
        OverrideNavMeshAgentCurrentVelocityAndLetItWork, DisableNavMeshAgentMovementAndSetDirectly
    }

    public enum ScreenDistortion
    { None, Light, Medium, Heavy }

    public enum Skills
    {
        /// <summary>
        /// Unspecified is fifth, not first, so default(Skills) and unset fields read Scientists
        /// rather than Unspecified.
        /// </summary>
        Scientists, Mechanic, Military, Corporate, Unspecified, ApexPredator
    }
}

namespace TalvaTix.UI
{
    public enum LoadingScreenBG
    {
        Default, OpeningLogo
    }

}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Anti-aliasing mode.
    /// </summary>
    public enum AAMode
    {
        FXAA2,
        FXAA3Console,
        FXAA1PresetA,
        FXAA1PresetB,
        NFAA,
        SSAA,
        DLAA
    }

    /// <summary>
    /// Sets how to blend the dirt and original image.
    /// </summary>
    public enum BloomScreenBlendMode
    {
        /// <summary>
        /// The values are set explicitly, so Screen stays 0 and Add stays 1 even if the members are
        /// reordered.
        /// </summary>
        Screen = 0,
        Add = 1
    }

    public enum HDRBloomMode
    {
        Auto,
        On,
        Off
    }

    /// <summary>
    /// Tweaking mode types for HC and SM3 versions of effect.
    /// </summary>
    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined
    }

    public enum TweakMode34
    {
        Basic,
        Complex
    }
}
