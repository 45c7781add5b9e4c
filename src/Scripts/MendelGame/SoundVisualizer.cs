/*
 * Indicator attached to an NPC that shows while the NPC hears movement and turns toward where the
 * sound came from. It subscribes to the parent actor's AI controller when that controller is an
 * NPC. Each hearing event stores the position and starts or restarts a timer, and Update hides the
 * indicator once the timer runs out.
 */
using UnityEngine;
using Articy.Pelvebex.GlobalVariables;
using TalvaTix.Utilities;
using static MendelTools;

namespace TalvaTix
{
    public class SoundVisualizer : ExtendedBehavior, IObserver<NPCEventArgs>
    {
        public Vector3 HearPosition
        {
            get; private set;
        }

        public ActorController ParentActor;
        public Animator Visual;
        /// <summary>
        /// Seconds the indicator stays visible after the most recent hearing event.
        /// </summary>
        public float Duration = 3.0f;
        TalvaTix.Utilities.TickTimer _timer = new TalvaTix.Utilities.TickTimer();

        /// <summary>
        /// Hashed once per instance so the SetBool calls avoid a string lookup.
        /// </summary>
        int VISIBLE_HASH = Animator.StringToHash("Visible");

        protected override void OnEnable()
        {
            base.OnEnable();

            if (ParentActor != null)
            {
                // Only NPC controllers send these events; with any other controller type, the
                // indicator never shows.
                NPC controller = ParentActor.AIController as NPC;
                if (controller != null)
                {
                    controller.Attach(this);
                }
            }

            if (Visual != null)
            {
                // Starts hidden on every enable.
                Visual.SetBool(VISIBLE_HASH, false);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (ParentActor != null)
            {
                NPC controller = ParentActor.AIController as NPC;
                if (controller != null)
                {
                    controller.Detach(this);
                }
            }
        }

        void Update()
        {
            if (_timer.Running)
            {
                // Once Tick reports that the duration has passed, the indicator hides and the
                // timer stops. The rotation below is still applied on that frame.
                if (_timer.Tick(Time.deltaTime))
                {
                    if (Visual != null)
                    {
                        Visual.SetBool(VISIBLE_HASH, false);
                    }

                    _timer.Reset();
                }

                // ParentActor must be set while the timer runs. Zeroing y limits the turn to the
                // horizontal plane, and the Slerp factor of deltaTime times 5 moves about 8% of
                // the way per frame at 60 fps.
                Vector3 targetDir = (HearPosition - ParentActor.transform.position).normalized;
                targetDir.y = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir, Vector3.up), Time.deltaTime * 5);

            }
        }

        public void HandleEvent(object sender, NPCEventArgs args)
        {
            if (args.Event == NPCEventArgs.EventType.HearsMovementAirducts || args.Event == NPCEventArgs.EventType.HearsMovement)
            {
                // The stored position is always replaced by the latest sound, even while the
                // indicator is already showing.
                HearPosition = args.EventPosition;
                if (!_timer.Running)
                {
                    // A Duration of zero or less falls back to 3 seconds and logs an error.
                    if (Duration > 0f)
                    {
                        _timer.Start(Duration);
                    }
                    else
                    {
                        _timer.Start(3f);
                        Debug.LogError(LogText.System(GetType().Name + " : Duration must be greater than zero"), this);
                    }

                    if (Visual != null)
                    {
                        Visual.SetBool(VISIBLE_HASH, true);
                    }
                }
                else
                {
                    // Further sounds while the indicator is visible restart the countdown, so the
                    // indicator stays up until Duration passes with no new sound.
                    _timer.Restart();
                    if (Visual != null)
                    {
                        Visual.SetBool(VISIBLE_HASH, true);
                    }
                }
            }
        }
    }
}
