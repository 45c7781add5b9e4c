/*
 * Opens and closes a door in response to lockdown events. It listens to a LockdownMachine on the
 * same object if there is one, else to the global LockdownSystem. An Attach event sets the door
 * with SetClosed or SetOpen, while starting and stopping lockdown call CloseDoor and OpenDoor.
 */
using System;
using UnityEngine;
using static MendelTools;

namespace TalvaTix
{
    public class LockdownDoor : BaseDoor, IObserver<LockdownEventArgs>
    {
        /// <summary> Machine attached. Else uses global LockdownSystem.</summary>
        private LockdownMachine _machine;
        public LockdownMachine Machine
        {
            get
            {
                // With no machine on the object the field stays null, so the lookup repeats on
                // each access.
                if (_machine == null)
                {
                    _machine = GetComponent<LockdownMachine>();
                }
                return _machine;
            }
        }

        // Event initialisation.
        protected override void OnEnable()
        {
            base.OnEnable();
            if (Machine != null)
            {
                // An already initialized machine is not waited on; the door initializes itself
                // here.
                if (Machine.Initialized)
                {
                    InitializeIfNotInitialized(this);
                }
                // Attach replays the machine's state, so the door matches LockedDown at once.
                Machine.Attach(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            if (Machine != null)
            {
                Machine.Detach(this);
            }
        }

        public override void Initialize()
        {
            if (Initialized) return;

            // Without an animator, Initialized stays false, so a later call can try again.
            if (DoorAnimator == null)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " : Failed to initialize because DoorAnimator is missing!"), this);
                return;
            }

            if (Machine != null)
            {
                Machine.Attach(this);
            }
            else
            {
                LockdownSystem.Attach(this);
            }

            Initialized = true;
        }

        public void HandleEvent(object sender, LockdownEventArgs args)
        {
            if (args.Event == LockdownEventArgs.EventType.Initialized)
            {
                InitializeIfNotInitialized(this);
            }

            // Any event first unlocks a locked door, so the lockdown open and close calls below
            // act on it.
            if (CurrentState == DoorState.Locked)
            {
                UnlockDoor();
            }

            // An Initialized event matches no case and leaves the door as it is.
            switch (args.Event)
            {
                case LockdownEventArgs.EventType.Attach:

                    if (args.LockDown)
                        SetClosed();
                    else
                        SetOpen();
                    break;

                case LockdownEventArgs.EventType.StartLockdown:

                    CloseDoor();
                    break;

                case LockdownEventArgs.EventType.StopLockdown:

                    OpenDoor();
                    break;
            }
        }
    }
}
