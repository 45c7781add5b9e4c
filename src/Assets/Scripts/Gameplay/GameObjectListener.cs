/*
 * Fires a Triggerable when a watched ListenableGameObject reports a chosen event. For the two
 * session-start event kinds, it fires instead when a play session starts and the object's active
 * state matches. Subscriptions are made in OnEnable and dropped in OnDisable. Validation registers
 * an issue for a missing target or a missing triggerable.
 */
using UnityEngine;

namespace TalvaTix
{
    public class GameObjectListener : ExtendedBehavior, IObserver<GameObjectEventArgs>, IObserver<PlaySessionEventArgs>, IValidatable
    {

        [Space(10)]
        public ListenableGameObject TargetGameObject;
        public GameObjectEventArgs.EventType RequireEvent = GameObjectEventArgs.EventType.Activated;

        public bool OnlyIfSessionInProgress = false;

        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();

            if (TargetGameObject != null) { TargetGameObject.Attach(this); }

                // Only the two session-start kinds subscribe to the play session. Every other kind
                // relies only on the target's own events.
                if (RequireEvent == GameObjectEventArgs.EventType.ActiveOnSessionStart ||
                RequireEvent == GameObjectEventArgs.EventType.InactiveOnSessionStart) { MendelTools.PlaySession.Attach(this); }
            
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (TargetGameObject != null) {TargetGameObject.Detach(this); }
            // Detaches from the play session whether or not OnEnable attached to it.
            MendelTools.PlaySession.Detach(this);
        }

        public void HandleEvent(object sender, GameObjectEventArgs args)
        {
          

            //return if session is not in progress (pausemenu etc)
            if (OnlyIfSessionInProgress && MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }

            // The event kind must match exactly. When OnlyIfSessionInProgress is set, events that
            // arrive outside an in-progress session were already dropped above.
            if (args.Event == RequireEvent && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
        }

        public void AssertVariableDataIsValid()
        {
            if (TargetGameObject == null) { ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to target gameobject", this); }

            if (NotifyTriggerable == null) { ValidatorIssue.CreateAndRegisterValidatorIssue("Missing reference to NotifyTriggerable", this); }
        }

        /// <summary>
        /// Only SessionStarted is acted on. RequireEvent holds a single value, so at most one of
        /// the two branches below can fire for a given event.
        /// </summary>
        public void HandleEvent(object sender, PlaySessionEventArgs args)
        {
            if (args.Event == PlaySessionEventArgs.EventType.SessionStarted)
            {
                // activeInHierarchy is read at the moment the session starts. An object that is
                // active itself but has an inactive parent therefore counts as inactive.
                if (RequireEvent == GameObjectEventArgs.EventType.ActiveOnSessionStart && TargetGameObject.gameObject.activeInHierarchy)
                {
                    if (NotifyTriggerable != null)
                    {
                        NotifyTriggerable.Trigger();
                    }
                }

                if (RequireEvent == GameObjectEventArgs.EventType.InactiveOnSessionStart && TargetGameObject.gameObject.activeInHierarchy == false)
                {
                    if (NotifyTriggerable != null)
                    {
                        NotifyTriggerable.Trigger();
                    }
                }


            }
        }
    }
}
