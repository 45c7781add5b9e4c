/*
 * Fires a Triggerable when the game view controller reports a chosen event, optionally limited to
 * one view type. Events are considered only while the play session is in progress. With Negate
 * set, the listener fires on every non-matching event instead.
 */
using System;

namespace TalvaTix
{
    public class GameViewEventListener : ExtendedBehavior, IObserver<GameViewControllerEventArgs>
    {

        public GameViewControllerEventArgs.EventType RequireEvent = GameViewControllerEventArgs.EventType.EnteredGameView;
        [UnityEngine.Tooltip("Required view for event, use option Unspecified for Any")]
        public GameViewTypes RequireView = GameViewTypes.Unspecified;

        [UnityEngine.Tooltip("Triggerable to notify when specified event is received")]
        public Triggerable NotifyTriggerable;

        [UnityEngine.Tooltip("Negates the result")]
        public bool Negate = false;


        protected override void OnEnable()
        {
            base.OnEnable();
            MendelTools.GameViewController.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MendelTools.GameViewController.Detach(this);
        }

        public void HandleEvent(object sender, GameViewControllerEventArgs args)
        {
            // This check runs before matching, so with Negate set, events outside an in-progress
            // session still never fire.
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress) { return; }

            bool result = false;

            if (args.Event == RequireEvent)
            {
                // Unspecified acts as a wildcard that accepts any view type.
                if (RequireView == GameViewTypes.Unspecified)
                {
                    result = true;
                }
                else
                {
                    result = args.GameViewType == RequireView;
                }
            }

            //Apply a negation if it exists
            if (Negate) { result = !result ; }

            // Example: with RequireEvent EnteredGameView, RequireView Unspecified and Negate true,
            // an EnteredGameView event gives false and any other event gives true.
            if (result && NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }

        }
    }
}
