/*
 * Fires a Triggerable when the assigned CinematicPlayer reports the required director event. If
 * CheckMode is set, it fires only when the reported PlayState equals RequireMode. Player must be
 * assigned before enable, because OnEnable and OnDisable call it directly.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace TalvaTix
{
    public class PlayableDirectorEventsListener : ExtendedBehavior, IObserver<PlayableDirectorEventArgs>
    {

        public PlayableDirectorEventArgs.EventType RequireEvent = PlayableDirectorEventArgs.EventType.StateChanged;

        [Tooltip("If set true, specified mode will be required for Notify to trigger")]
        public bool CheckMode = false;
        [Tooltip("Mode required if checkmode is set true")]
        public PlayState RequireMode = PlayState.Playing;

        public CinematicPlayer Player;

        public Triggerable NotifyTriggerable;

        protected override void OnEnable()
        {
            base.OnEnable();
            Player.Attach(this);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Player.Detach(this);
        }

        public void HandleEvent(object sender, PlayableDirectorEventArgs args)
        {
            if (args.Event == RequireEvent)
            {
                // With CheckMode false the state is not read. With it true and RequireMode
                // Playing, an event reporting Paused does not fire.
                if (CheckMode == false || args.State == RequireMode)
                {
                    if (NotifyTriggerable != null) { NotifyTriggerable.Trigger(); }
                }

            }
        }
    }
}
