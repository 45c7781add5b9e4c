/*
 * Moves an actor onto and off an ActorMountable in stages: walking up to the mountable's entry
 * anchor, playing an entering animation, holding the mounted state, and playing an exit animation.
 * ManuallyCalledUpdate is driven from outside; it keeps the target's wish bookkeeping current,
 * sets the phase, and steers the actor into the anchor. Once the actor is close enough, it
 * installs Entering or Exiting as currentOverrideProcedure. Update then advances that enumerator
 * one step per frame, and phase logic waits until it finishes. While a procedure runs, this
 * component is the animation root's OnAnimatorMove overrider, so root motion is written straight
 * to the actor transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TalvaTix;
using UnityEngine.AI;

public class ActorMountingHandler : MonoBehaviour ,IOnAnimatorMoveOverrider
{
    /// <summary>
    /// Distances in world units, compared against Vector3.Distance to the entry anchor.
    /// startBlendingRotTreshold must stay larger than startEnteringTreshold, so the actor first
    /// eases toward the anchor and then enters.
    /// </summary>
    public static float startEnteringTreshold = 0.15f;
    public static float startBlendingRotTreshold = 0.5f;


    private TalvaTix.ActorController m_Actor;
    public TalvaTix.ActorController Actor
    {
        get
        {
            if (m_Actor == null)
            {
                m_Actor = GetComponent<TalvaTix.ActorController>();
            }
            return m_Actor;
        }
    }
    public ActorMountable targetMountable;

    public ActorMountable currentMountable;

    [Header("debug, readonly")]
    public ActorMountingPhase currentMountingPhase;

    /// <summary>
    /// The running Entering or Exiting sequence, stepped by hand in Update rather than started with
    /// StartCoroutine; null when no sequence is running.
    /// </summary>
    IEnumerator currentOverrideProcedure;


    private void Update()
    {
        // One MoveNext per frame; when it returns false the sequence is cleared, and the next
        // ManuallyCalledUpdate picks the following phase.
        if(currentOverrideProcedure != null)
        {
            bool didProgress = currentOverrideProcedure.MoveNext();
            if(didProgress == false)
            {
                Log("currentOverrideProcedure "+ currentOverrideProcedure + " done");
                currentOverrideProcedure = null;
            }
        }
    }
    public void ManuallyCalledUpdate()
    {
        if(targetMountable != null)
        {
            // Refreshed on every call while a target is set, not only when the target changes.
            targetMountable.timestampSomeoneLastWantedToGoHere = Time.time;
            targetMountable.actorLastWantedToGoHere = this;
        }
        // peopleWantingToOccupy is touched only when the target changes, so each actor is added
        // once per switch. The Contains check skips removal if something else already took it out.
        if(targetMountable != previousTargetMountable)
        {
            Log("target mountable changed from "+ previousTargetMountable +" to "+ targetMountable);
            if (previousTargetMountable != null && previousTargetMountable.peopleWantingToOccupy.Contains(this))
            {
                previousTargetMountable.peopleWantingToOccupy.Remove(this);
            }

            if (targetMountable != null)
            {
                targetMountable.peopleWantingToOccupy.Add(this);
            }
        }
        previousTargetMountable = targetMountable;

        // While a sequence runs, only the bookkeeping above happens; phase changes wait until it
        // is done.
        if(currentOverrideProcedure != null)
        {
            return;
        }

        if (currentMountable == null && targetMountable == null)
        {
            currentMountingPhase = ActorMountingPhase.Idle;
        }
        else if (targetMountable != null && currentMountable == null)
        {
            currentMountingPhase = ActorMountingPhase.NavigatingTo;

            float dist = Vector3.Distance(transform.position, targetMountable.entryAnchor.position);

            // InverseLerp(0.5, 0.15, dist) gives 0 at 0.5, 0.5 at 0.325 and 1 at 0.15 or closer,
            // so the per-frame slerp factor grows from 0 to 0.5 as the actor nears the anchor.
            float approachProgress = Mathf.InverseLerp(startBlendingRotTreshold, startEnteringTreshold, dist);

            if (dist < startBlendingRotTreshold)
            {

                transform.rotation = Quaternion.Slerp(transform.rotation, targetMountable.entryAnchor.rotation, approachProgress * 0.5f);
                // Slides the actor toward the anchor at 1 unit per second on top of its own
                // movement.
                transform.position = Vector3.MoveTowards(transform.position, targetMountable.entryAnchor.position, Time.deltaTime * 1f);
            }
            if(dist < startEnteringTreshold)
            {
                // If the mountable is occupied, the actor stays put and this warning repeats on
                // every call until the target changes.
                if(targetMountable.occupiers.Count == 0)
                {
                    transform.rotation = targetMountable.entryAnchor.rotation;
                    transform.position = targetMountable.entryAnchor.position;  // smooth it out from here, maybe, oh well

                    this.SetOverrideProcedure(Entering());
                }
                else
                {
                    Debug.LogWarning(name + " is trying to enter " + targetMountable + " but it's already occupied by "+ targetMountable.occupiers[0]+"!");
                }
            }
        }
        else if (targetMountable != currentMountable && currentMountable != null)
        {
            // Covers both clearing the target and switching to another mountable; in the switch
            // case, the actor navigates to the new target only after Exiting has set
            // currentMountable to null.
            SetOverrideProcedure(Exiting());
        }
    }

    IEnumerator Entering()
    {
        currentMountingPhase = ActorMountingPhase.Mounting;

        // Captured so the whole sequence works on one mountable even if targetMountable changes
        // during it.
        ActorMountable lockedEnteringMountable = targetMountable;

        selfAnimStarted = false;

        if (Actor.ActorAnimation_root == null)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {


            // The overrider stays installed after mounting; only Exiting or InstantUnmount remove
            // it.
            Actor.ActorAnimation_root.SetOnAnimatorMoveOverrider(this);

            yield return null;



            Actor.ActorAnimation_root.Animator.CrossFade(lockedEnteringMountable.enterAnimStateName, lockedEnteringMountable.enterClipCrossFadeLen, 0);

            // The one-frame yields around CrossFade let the animator start the transition before
            // IsInTransition is polled.
            yield return null;

            while (Actor.ActorAnimation_root.Animator.IsInTransition(0))
            {
                ActorEnteringAnimTick(lockedEnteringMountable);
                yield return null;
            }

            yield return null;

            // Looped entry states never leave on their own, so the match-target wait is skipped
            // for them. Otherwise the loop below runs until the animator has left the entry state.
            if (lockedEnteringMountable.enterAnimStateIsLoopedAnimState == false)
            {
                // start matchtarget as soon as (possibly) transition done, because of weird matchtarget pops
                Actor.ActorAnimation_root.Animator.MatchTarget(
                        lockedEnteringMountable.GetFullyMountedAnchor().position,
                        lockedEnteringMountable.GetFullyMountedAnchor().rotation,
                        AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 1), lockedEnteringMountable.enterAnimMatchTargStart, lockedEnteringMountable.enterAnimMatchTargEnd);

                while (true)
                {
                    AnimatorStateInfo inf = Actor.ActorAnimation_root.Animator.GetCurrentAnimatorStateInfo(0);

                    if (!inf.IsName(lockedEnteringMountable.enterAnimStateName))
                    {
                        break;
                    }

                    ActorEnteringAnimTick(lockedEnteringMountable);

                    yield return null;
                }
            }
        }

        // Advanced inline so its frames count as frames of Entering.
        var ie = ForceLerpingFast(lockedEnteringMountable);    // because matchtarget sometimes fails to get where we're going
        while (ie.MoveNext())
        {
            yield return null;
        }

        currentMountingPhase = ActorMountingPhase.Mounted;

        // The mountable is registered as occupied only here, at the end of the sequence.
        lockedEnteringMountable.occupiers.Add(this);
        currentMountable = lockedEnteringMountable;

    }
    /// <summary>
    /// Eases the actor onto the fully-mounted anchor. Prog grows by 2.5 per second, so at 60 fps it
    /// goes 0.042, 0.083, …, and reaches 1 after about 0.4 s. Because each lerp starts from the
    /// current position, convergence speeds up, and the final step with prog = 1 snaps exactly onto
    /// the anchor.
    /// </summary>
    IEnumerator ForceLerpingFast(ActorMountable lockedEnteringMountable)
    {
        float prog = 0;

        while(true)
        {
            prog += Time.deltaTime * 2.5f;

            bool doBreak = false;

            if(prog > 1)
            {
                prog = 1;
                doBreak = true;
            }

            Actor.transform.position = Vector3.Lerp(Actor.transform.position, lockedEnteringMountable.GetFullyMountedAnchor().position, prog);
            Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, lockedEnteringMountable.GetFullyMountedAnchor().rotation, prog);

            if (doBreak)
                break;

            yield return null;
        }

    }
    /// <summary>
    /// Mirrors Entering, taking currentMountable as the mountable to leave.
    /// </summary>
    IEnumerator Exiting()
    {
        currentMountingPhase = ActorMountingPhase.UnMounting;

        ActorMountable lockedExitingMountable = currentMountable;

        selfAnimStarted = false;

        if (Actor.ActorAnimation_root == null)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            if (!string.IsNullOrEmpty(lockedExitingMountable.exitAnimStateName))
            {
                Actor.ActorAnimation_root.SetOnAnimatorMoveOverrider(this);

                yield return null;



                Actor.ActorAnimation_root.Animator.CrossFade(lockedExitingMountable.exitAnimStateName, lockedExitingMountable.exitClipCrossFadeLen, 0);

                yield return null;

                while (Actor.ActorAnimation_root.Animator.IsInTransition(0))
                {
                    ActorExitingAnimTick(lockedExitingMountable);
                    yield return null;
                }

                yield return null;

                // The weight mask matches position only (rotation weight 0), and it reuses the
                // enter match-target time window.
                if (lockedExitingMountable.doMatchTargetWhileExiting)
                {
                    Actor.ActorAnimation_root.Animator.MatchTarget(
                        lockedExitingMountable.entryAnchor.position,
                        lockedExitingMountable.entryAnchor.rotation,
                        AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 0), lockedExitingMountable.enterAnimMatchTargStart, lockedExitingMountable.enterAnimMatchTargEnd);
                }


                while (true)
                {
                    AnimatorStateInfo inf = Actor.ActorAnimation_root.Animator.GetCurrentAnimatorStateInfo(0);

                    if (!inf.IsName(lockedExitingMountable.exitAnimStateName))
                    {
                        break;
                    }

                    ActorExitingAnimTick(lockedExitingMountable);


                    yield return null;
                }
            }
            else
            {
                // With no exit state, the actor cross-fades back to normal movement without
                // waiting for the fade to finish.
                Actor.ActorAnimation_root.Animator.CrossFade(Actor.ActorAnimation_root.GetNormalMoveStateName(), lockedExitingMountable.exitClipCrossFadeLen, 0);
            }
            // Moves the NavMeshAgent to wherever the animation left the actor, so navigation
            // resumes from the actor's real position.
            Actor.NavMeshAgent.Warp(Actor.transform.position);

            Actor.ActorAnimation_root.SetOnAnimatorMoveOverrider(null);
        }


        currentMountingPhase = ActorMountingPhase.Idle;

        lockedExitingMountable.occupiers.Remove(this);
        currentMountable = null;


        Actor.NavMeshAgent.Warp(Actor.transform.position);
    }

    /// <summary>
    /// Target seen on the previous ManuallyCalledUpdate, used to detect target changes.
    /// </summary>
    private ActorMountable previousTargetMountable;

    /// <summary>
    /// One-shot guard so the mountable's own animation starts at most once per Entering or Exiting;
    /// both sequences reset it.
    /// </summary>
    bool selfAnimStarted = false;
    /// <summary>
    /// Starts the mountable's own animator state once the actor's layer-0 normalized time reaches
    /// the configured threshold, e.g. at 0.3 it fires when the state is 30% through. It does
    /// nothing if no state name is set.
    /// </summary>
    void ActorEnteringAnimTick(ActorMountable inMountable)
    {
        if (selfAnimStarted)
            return;
        

        AnimatorStateInfo actorAnimInf = Actor.ActorAnimation_root.Animator.GetCurrentAnimatorStateInfo(0);
        float normT = actorAnimInf.normalizedTime; ;
        if (!string.IsNullOrEmpty(inMountable.mountableSelfAnimStateToEnterOnActorEnter))
        {
            if (normT >= inMountable.mountableSelfAnimStateToEnterOnActorEnterOnActorTime)
            {
                inMountable.GetComponent<Animator>().Play(inMountable.mountableSelfAnimStateToEnterOnActorEnter);
                selfAnimStarted = true;
            }
        }
    }

    void ActorExitingAnimTick(ActorMountable inMountable)
    {
        if (selfAnimStarted)
            return;

        AnimatorStateInfo actorAnimInf = Actor.ActorAnimation_root.Animator.GetCurrentAnimatorStateInfo(0);
        float normT = actorAnimInf.normalizedTime; ;
        if (!string.IsNullOrEmpty(inMountable.mountableSelfAnimStateToEnterOnActorExit))
        {
            if (normT >= inMountable.mountableSelfAnimStateToEnterOnActorExitOnActorTime)
            {
                inMountable.GetComponent<Animator>().Play(inMountable.mountableSelfAnimStateToEnterOnActorExit);
                selfAnimStarted = true;
            }
        }
    }
    /// <summary>
    /// Drops all mount state at once, without animations. The phase and the peopleWantingToOccupy
    /// entry are updated by the next ManuallyCalledUpdate, which sees both mountables as null.
    /// </summary>
    public void InstantUnmount()
    {
        if(Actor.ActorAnimation_root != null)
        {
            Actor.ActorAnimation_root.SetOnAnimatorMoveOverrider(null);

            Actor.ActorAnimation_root.Animator.Play(Actor.ActorAnimation_root.GetNormalMoveStateName());
        }

        if(currentMountable != null)
            currentMountable.occupiers.Remove(this);

        currentOverrideProcedure = null;
        currentMountable = null;
        targetMountable = null;

    }

    /// <summary>
    /// Replaces the animator's normal root-motion handling: the animator root pose is copied
    /// directly onto the actor transform.
    /// </summary>
    public void OnOverridingOnAnimatorMove()
    {
        Actor.ActorAnimation_root.ActorController.transform.position = Actor.ActorAnimation_root.Animator.rootPosition;
        Actor.ActorAnimation_root.ActorController.transform.rotation = Actor.ActorAnimation_root.Animator.rootRotation;
    }

    void SetOverrideProcedure(IEnumerator inIe)
    {
        // While the actor is in a killing interaction, no sequence starts; ManuallyCalledUpdate
        // retries on its next call.
        if(Actor.currentkillingInteractionDyingIn != null)
        {
            return;
        }
        currentOverrideProcedure = inIe;

        Log("currentOverrideProcedure start:"+ currentOverrideProcedure);
    }


    void Log(string toLog)
    {
        Debug.Log(LogText.AI("[ActorMountingHandler]"+name+" "+toLog), this);
    }


}
