// Something an actor climbs into or onto (a locker, an air duct): its anchors, the enter/exit animations the ActorMountingHandler plays and who uses or wants it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mostly data for the ActorMountingHandler. The only fields this class reads itself are the
/// anchors and the timestamp behind SomeoneRecentlyWantedToGoHere.
/// </summary>
public class ActorMountable : MonoBehaviour
{
    [Header("Anchors")]
    public Transform entryAnchor;
    [Tooltip("Where the actor ends up when fully mounted; the entry anchor if empty")]
    public Transform fullyMountedAnchor;

    [Header("Actor animation")]
    public string enterAnimStateName;
    public float enterClipCrossFadeLen = 0.2f;
    public bool enterAnimStateIsLoopedAnimState;
    public float enterAnimMatchTargStart;
    public float enterAnimMatchTargEnd = 1f;
    public string exitAnimStateName;
    public float exitClipCrossFadeLen = 0.2f;
    public bool doMatchTargetWhileExiting;

    [Header("Own animation")]
    public string mountableSelfAnimStateToEnterOnActorEnter;
    public float mountableSelfAnimStateToEnterOnActorEnterOnActorTime;
    public string mountableSelfAnimStateToEnterOnActorExit;
    public float mountableSelfAnimStateToEnterOnActorExitOnActorTime;

    /// <summary>
    /// This class never writes these; the header marks them as state to watch in the inspector.
    /// </summary>
    [Header("debug, readonly")]
    public List<ActorMountingHandler> occupiers = new List<ActorMountingHandler>();
    public List<ActorMountingHandler> peopleWantingToOccupy = new List<ActorMountingHandler>();
    public ActorMountingHandler actorLastWantedToGoHere;
    public float timestampSomeoneLastWantedToGoHere = -100f;

    /// <summary>
    /// True for one second after the timestamp; the -100 default keeps it false at start. Example:
    /// stamped at 12.0, it is true until just before 13.0.
    /// </summary>
    public bool SomeoneRecentlyWantedToGoHere
    {
        get { return Time.time - timestampSomeoneLastWantedToGoHere < 1f; }
    }

    /// <summary>
    /// Falls back to the entry anchor when no fully mounted anchor is set; it returns null if both
    /// are unset.
    /// </summary>
    public Transform GetFullyMountedAnchor()
    {
        return fullyMountedAnchor != null ? fullyMountedAnchor : entryAnchor;
    }
}
