/*
 * Checks whether a set of actors is inside an ActorDetector's area, or with RequireOutsideInstead
 * entirely outside it, and triggers an optional Triggerable when the condition holds. It observes
 * each listed actor and the detector while enabled. Detector events and actor death, revival or
 * availability changes all rerun HandleCheck. HandleCheck refreshes the counts through the
 * inherited StateUpdate and compares NpcCount with RequiredCount. It only triggers while the play
 * session is in progress and nightfall is not active.
 */
namespace TalvaTix
{
    using static MendelTools;
    using UnityEngine;


    // For any group of actors, apply a requirement for how many are inside an area for a condition to become true
    // then notify a triggerable that anything using this combination should notify if needed
    public class ActorsInsideListener : NPCAreaRequirement,
                                        IObserver<ActorDetectorEventArgs>,
                                        IObserver<ActorEventArgs>,
                                        IValidatable 
    {
        public ActorDetector ActorDetector;
        public ActorController[] Actors;

        public bool RequireOutsideInstead = false;
        // optional
        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();

            // Null entries are logged and skipped so the rest of the actors still get attached.
            for(int i = 0; i < Actors.Length; i++)
            {
                if (Actors[i] == null )
                {
                    Debug.LogError(LogText.SystemError("null entry in ActorsInsideListener"), this);
                }
                else
                {
                    Actors[i].Attach(this);
                }
            }

            if (ActorDetector != null)
            {
                // Attaching to the detector calls HandleEvent right away with an Attach event,
                // which runs HandleCheck if the session is in progress; the check below covers the
                // case with no detector.
                ActorDetector.Attach(this);
            }

            if (ActorDetector == null && PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                HandleCheck();
            }
        }

        protected override void OnDisable()
        {
            // During application quit the whole method is skipped, including base.OnDisable and
            // all detaching.
            if ( ApplicationQuitting )
            {
                return;
            }

            base.OnDisable();

            if (ActorDetector != null)
            {
                ActorDetector.Detach(this);
            }

            for (int i = 0; i < Actors.Length; i++)
            {
                if (Actors[i] == null )
                {
                    Debug.LogError(LogText.SystemError(GetType().Name + " : null entry in ActorsInsideListener"), this);
                }
                else
                {
                    Actors[i].Detach(this);
                }
            }
        }

        /// <summary>
        /// Returns true when there is no parent LevelObjective or when it is Available, and false
        /// for any other objective state.
        /// </summary>
        private bool CheckIfLevelObjectiveInParent( )
        {
            LevelObjective parentObjective = GetComponentInParent<LevelObjective>( );

            if ( parentObjective != null )
            {
                if (parentObjective.State == LevelObjectiveState.Available)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        public void HandleCheck()
        {
            if (Actors == null || Actors.Length == 0)
            {
                Debug.LogError(LogText.SystemError("ActorsInsideListener No Actors specified, nothing to check"), this);
                return;
            }

            // Inside mode triggers when NpcCount equals RequiredCount, e.g. RequiredCount 3 and
            // NpcCount 3; outside mode needs NpcCount 0. RequiredCount 0 never triggers in either
            // mode.
            bool shouldTrigger = true;
            StateUpdate(Actors, ActorDetector);
            if (!RequireOutsideInstead)
            {
                shouldTrigger = NpcCount == RequiredCount && RequiredCount > 0;
            }
            else
            {
                shouldTrigger = NpcCount == 0 && RequiredCount > 0;
            }

            if (shouldTrigger)
            {
                // A met condition is dropped, not queued, when the session isn't in progress or
                // nightfall is active.
                if (PlaySession.CurrentState != PlaySessionState.InProgress)
                {
                    Debug.Log(LogText.Gameplay(GetType().Name + " : " + name + " could not trigger because playsession was not in progress!"));
                    return;
                }

                if (NightFallSystem.NightFallActive)
                {
                    Debug.Log(LogText.Gameplay(GetType().Name + " : " + name + " could not trigger because Nightfall was active!"));
                    return;
                }

                if ( NotifyTriggerable != null )
                {
                    NotifyTriggerable.Trigger();
                }
            }


        }


        /// <summary>
        /// Any detector event, including Attach, reruns the check, but only while the session is in
        /// progress.
        /// </summary>
        public void HandleEvent( object sender, ActorDetectorEventArgs args )
        {
            if (PlaySession.CurrentState == PlaySessionState.InProgress)
            {
                HandleCheck();
                return;
            }
        }

        /// <summary>
        /// Other actor event types are ignored; for these three no session check happens here,
        /// since HandleCheck gates triggering itself.
        /// </summary>
        public void HandleEvent( object sender, ActorEventArgs args )
        {
            if ( args.Event == ActorEventArgs.EventType.ActorDied || args.Event == ActorEventArgs.EventType.ActorRevived || args.Event == ActorEventArgs.EventType.AvailabilityChanged )
            {
                HandleCheck();
                return;
            }
        }

        public void AssertVariableDataIsValid()
        {
            if (ActorDetector == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to actor detector", this);
            }

            if (Actors == null || Actors.Length == 0)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("No actors specified!", this);
            }

            if (NotifyTriggerable == null)
            {
                ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to NotifyTriggerable", this);
            }
        }
    }
}
