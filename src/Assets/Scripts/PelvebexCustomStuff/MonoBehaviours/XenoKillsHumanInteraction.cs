// The Xeno catching and killing one crew member (made from the Resources template): the Xeno runs the victim down, then the kill plays out and the Xeno goes off satisfied.
using System.Collections;
using UnityEngine;
using TalvaTix;

/// <summary>
/// Lives on its own GameObject for one chase and kill: StartInteraction links attacker and victim
/// to it, Run drives the chase each frame, and OnDestroy undoes the links however it ends.
/// </summary>
public class XenoKillsHumanInteraction : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently started interaction; OnDestroy clears it only if it still points
    /// to this one.
    /// </summary>
    public static XenoKillsHumanInteraction current;

    public float catchDistance = 1.5f;
    public float catchSpeed = 4f;
    public float giveUpAfter = 10f;
    public float killDuration = 3f;

    [Header("DONT ASSIGN")]
    public ActorController attacker;
    public ActorController victim;
    public bool isInTryingToCatchPhase;
    /// <summary>
    /// Infinity until the first chase frame measures a distance.
    /// </summary>
    public float tryingToKillLastDistToVictim = float.PositiveInfinity;

    /// <summary>
    /// attacker and victim must be assigned before this is called, since both are used straight
    /// away.
    /// </summary>
    public void StartInteraction()
    {
        current = this;
        attacker.currentKillinInteractionKillingIn = this;
        victim.currentkillingInteractionDyingIn = this;
        victim.deadOrDyingFromXenoAttackInteraction = true;
        isInTryingToCatchPhase = true;
        Debug.Log(LogText.AI("Xeno starts hunting down " + victim.Character), this);
        StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        // Time.time is scaled, so while the time scale is 0 the giveUpAfter clock stands still.
        float startTime = Time.time;
        while (isInTryingToCatchPhase)
        {
            // Any of these ends the interaction with no kill: a destroyed actor, a victim already
            // dead, or more than giveUpAfter seconds (10 by default) of chasing.
            if (victim == null || attacker == null || !victim.IsAlive || Time.time - startTime > giveUpAfter)
            {
                Debug.Log(LogText.AI("Xeno kill interaction ended without a kill"), this);
                Destroy(gameObject);
                yield break;
            }
            tryingToKillLastDistToVictim = Vector3.Distance(attacker.transform.position, victim.transform.position);
            // The interaction object follows the attacker around.
            transform.position = attacker.transform.position;
            // Checked before moving, so a victim already within catchDistance (1.5 by default) is
            // caught on the first frame.
            if (tryingToKillLastDistToVictim < catchDistance)
            {
                isInTryingToCatchPhase = false;
                break;
            }
            attacker.SetNavigationSpeed(catchSpeed);
            attacker.SetNavigationTarget(victim.transform.position);
            yield return null;
        }

        Debug.Log(LogText.AI("Xeno caught " + victim.Character), this);
        // Both actors are told to stay where they stand for the kill.
        attacker.SetNavigationTarget(attacker.transform.position);
        victim.SetNavigationTarget(victim.transform.position);
        victim.Die();
        Alien alien = attacker.AIController as Alien;
        if (alien != null)
        {
            alien.HasKilled = true;
        }
        // The object waits killDuration seconds after the kill before destroying itself, which
        // runs OnDestroy.
        yield return new WaitForSeconds(killDuration);
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        if (victim != null && victim.currentkillingInteractionDyingIn == this)
        {
            victim.currentkillingInteractionDyingIn = null;
            // A victim still alive, because the chase ended early, loses the dying mark; a dead
            // one keeps it.
            if (victim.IsAlive)
            {
                victim.deadOrDyingFromXenoAttackInteraction = false;
            }
        }
        if (attacker != null && attacker.currentKillinInteractionKillingIn == this)
        {
            attacker.currentKillinInteractionKillingIn = null;
        }
        if (current == this)
        {
            current = null;
        }
    }
}
