/*
 * Registers this hiding place in the shared HidingSpots.current list while enabled, and reports a
 * position to check and whether a different actor recently wanted its mountable.
 */
using System.Collections.Generic;
using UnityEngine;
using TalvaTix;

public class HidingSpot : ExtendedBehavior
{

    public Transform inhibitor_spot;

    public NPC currentOccupierInside;

    [Header("if set, hiding spot can be a closet for example, otherwise is just position")]
    public ActorMountable mountable;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The Contains check stops duplicate entries when the object is re-enabled.
        if (HidingSpots.current != null && !HidingSpots.current.spots.Contains(this))
        {
            HidingSpots.current.spots.Add(this);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (ApplicationQuitting)
        {
            return;
        }

        if (HidingSpots.current != null)
        {
            HidingSpots.current.spots.Remove(this);
        }
    }

    public bool SomeoneElseRecentlyWantedToGoHere(ActorController otherThanActor)
    {
        if (mountable == null)
            return false;

        if (mountable.actorLastWantedToGoHere == null)
            return false;

        // The asking actor's own recent request does not count as someone else's.
        if (mountable.actorLastWantedToGoHere.Actor == otherThanActor)
            return false;

        return mountable.SomeoneRecentlyWantedToGoHere;
    }

    public Vector3 GetSeeablePos()
    {
        // With a mountable, its entry anchor is returned instead of this object's own position.
        if (mountable != null)
            return mountable.entryAnchor.transform.position;
        return transform.position;
    }
}
