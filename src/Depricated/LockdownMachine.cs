/*
 * Holds a lockdown flag for a tappable object and reports changes to it to attached observers
 * through one multicast handler. On enable it registers with the global LockdownSystem, and on
 * disable it deregisters, but only once that system is initialized. A tap starts lockdown only if
 * the object is interactable, lockdown is available and nightfall is not active. Attach replays
 * the current state to each new observer, so a late observer starts out in sync.
 */
using PMobile.MultiTouch;
using System;
using UnityEngine;

namespace TalvaTix
{
    public class LockdownMachine : TouchableElement, ISubject<LockdownEventArgs>
    {
        /// <summary>
        /// Observers subscribed through Attach; it is null when none are attached, hence the null
        /// checks before each raise.
        /// </summary>
        protected EventHandler<LockdownEventArgs> handler;

        public bool LockedDown { get; protected set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (MendelTools.LockdownSystem.Initialized)
            {
                MendelTools.LockdownSystem.RegisterMachine(this, true);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (MendelTools.LockdownSystem.Initialized)
            {
                MendelTools.LockdownSystem.DeregisterMachine(this, true);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            Initialized = true;

            // Observers get the current LockedDown value with the Initialized event, not a fixed
            // value.
            if (handler != null) handler(this, LockdownEventArgs.Initialized(LockedDown));
        }

        public virtual void StartLockDown()
        {
            // The guard makes repeated starts harmless: a second call while locked raises no
            // event.
            if (!LockedDown)
            {
                LockedDown = true;

                if (handler != null)
                    handler(this, LockdownEventArgs.StartLockDown(this));
            }
        }

        public virtual void EndLockdown()
        {
            // Likewise, ending while not locked down does nothing and notifies no one.
            if (LockedDown)
            {
                LockedDown = false;

                if (handler != null)
                    handler(this, LockdownEventArgs.EndLockDown(this));
            }
        }

        /// <summary>
        /// Player is tapping object
        /// </summary>
        /// <param name="touch"></param>
        public override void OnTapped(TouchTracker touch)
        {
            //If object is marked non-intetactable
            if (!Interactable)
            {
                Debug.Log(LogText.Gameplay("Player tapped " + gameObject.name + " but it's set Not interractable. (likely set intractable = false with SetInteractableAction somewhere in level logic.)"));
                return;
            }

            // Both global conditions must hold; a tap during nightfall is only logged.
            if (MendelTools.LockdownSystem.LockDownAvailable && !MendelTools.NightFallSystem.NightFallActive)
            {
                StartLockDown();
            }
            else
            {
                Debug.Log(LogText.Gameplay("Player tapped " + gameObject.name + " but lockdown is not available."));
            }
        }

        #region ISubject implementation

        public void Attach(IObserver<LockdownEventArgs> observer)
        {
            // Removing first keeps an observer from being subscribed twice when Attach is called
            // again; removing a delegate that is absent is a no-op.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            // The state is sent directly to this observer, not through handler, so other observers
            // get no repeat.
            observer.HandleEvent(this, LockdownEventArgs.Attach(LockedDown));
        }

        public void Detach(IObserver<LockdownEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }
        #endregion
    }
}
