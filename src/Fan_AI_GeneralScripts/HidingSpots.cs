using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Singleton that gathers every HidingSpot in the scene once, then scores them per request.
/// </summary>
public class HidingSpots : MonoBehaviour, IValidatable {

    public static HidingSpots current = null;
    public static bool doDebugHidingSpotFindPerf;
    [System.NonSerialized]
    public List<HidingSpot> spots = new List<HidingSpot>();

    private void Awake()
    {
        // Only the first instance stays current; later ones remove their own component.
        if(current != null)
        {
            Debug.LogError("found an additional instance of HidingSpots. pls dont");
            Destroy(this);
            return;
        }
        current = this;

        // Only spots present at Awake are listed; spots spawned later are never offered.
        spots = FindObjectsOfType<HidingSpot>().ToList();
    }

    /// <summary>
    /// Returns the spot with the lowest path length plus penalties, or null if there is no manager
    /// or no candidate.
    /// </summary>
    public static HidingSpot GimmeHidingSpot(Vector3 yourPosition, TalvaTix.ActorController inActor)
    {
        Stopwatch stopwatch = Stopwatch.StartNew();

        if (current == null)
        {
            Debug.Log("No suitable hiding spot found - No HidingSpots in scene!");

            return null;
        }

        int outRandomIndex = -1;
        // A starting best of 1000 rejects any spot scoring 1000 or more. For example, an 850 path
        // plus one 200 penalty gives 1050 and is dropped.
        float outRandomDist = 1000;

        // New hiding spot trys to find hiding spot that is behind cover from alien

        for (int i = 0; i < current.spots.Count; i++)
        {
            var hs = current.spots[i];

            // A spot held by this same actor stays eligible.
            if (hs.currentOccupierInside != null && hs.currentOccupierInside != inActor)
            {
                continue;
            }

            if(hs.SomeoneElseRecentlyWantedToGoHere(inActor))
                continue;

            if (inActor.NPC.NpcContext.tempBlackListedHidingSpots.Contains(hs))
                continue;

            if(Alien.current != null && Alien.current.CanYouSee(hs.GetSeeablePos(), 22f))
                continue;

            bool canGo = DrarenixMendelUtils.CanNavigateTo(inActor.NavMeshAgent, hs.GetSeeablePos());
            if (!canGo)
            {
                continue;
            }

            // Reads the path cached by the CanNavigateTo call just above, so nothing may run
            // between them.
            float distance = DrarenixMendelUtils.CalculatePathLen(DrarenixMendelUtils.cachedPathUsedForCanNavTo.corners);

            // get alienlocation and go to position that aliens dont know but gets us makes us closer atleast
            if (Alien.current != null)
            {
                // Get the vector to the hidingspot
                Vector3 aPosToHS = current.spots[i].transform.position - Alien.current.transform.position;

                // DISREGARDS INHIBITOR SPOT IF THE PLAYER IS CURRENTLY NEXT TO IT
                // Increase distance if we want to avoid the inhibitor spot
                if (current.spots[i].inhibitor_spot != null)
                {
                    // Straight-line distance is compared against path length. For example, a 30
                    // path with the inhibitor 10 away scores 230.
                    if (Vector3.Distance(current.spots[i].inhibitor_spot.position, yourPosition) < distance)
                    {
                        UnityEngine.Debug.Log(current.spots[i].name + "DISREGARDED BECAUSE INHI SPOT");
                        distance += 200f;
                    }
                }

                // if the hidingspot being compared is closer than the distance as is, disregards the spot
                if (Vector3.Distance(Alien.current.transform.position, current.spots[i].transform.position) < distance)
                {
                    // Increase distance to make alien stay further away from this hiding spot
                    distance += 200f;
                }

                if(Alien.current.CanYouSee(current.spots[i].GetSeeablePos(), 22f))
                {
                    distance += 200f;
                }

                // Get the vector from the alien to you
                Vector3 yourPosToA_Pos = yourPosition - Alien.current.transform.position;

                // Get the angle between the two vectors
                float angle = Vector3.Angle(yourPosToA_Pos, aPosToHS);

                // Increase distance to avoid going in the general direction of alien
                if (angle > 85)
                {
                    // Spots whose direction from the alien differs from yours by over 85 degrees
                    // are penalised and drawn in magenta.
                    Debug.DrawLine(yourPosition, current.spots[i].transform.position, Color.magenta);
                    distance += 200f;
                }
            }

            if (distance < outRandomDist)
            {
                outRandomDist = distance;
                outRandomIndex = i;
            }
        }

        if (doDebugHidingSpotFindPerf)
        {
            DrarenixImportantLog.Log(inActor.name + " GimmeHidingSpot took " + stopwatch.Elapsed, 5, false);
        }
        if (outRandomIndex != -1)
        {
            return current.spots[outRandomIndex];
        }

        DrarenixImportantLog.Log(inActor.name + ": No suitable hiding spot found. hmm.", 5, false);

        return null;
    }

    public void AssertVariableDataIsValid()
    {
        // Any instance saved in the scene raises this issue.
        ValidatorIssue.CreateAndRegisterValidatorIssue("got a HidingSpots saved in scene. Should not exist.", this);
    }
}
