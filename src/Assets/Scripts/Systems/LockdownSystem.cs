/*
 * Coordinates a timed lockdown across registered machines and tells observers when it starts and
 * ends. Machines register themselves or are found in the scene, and the system attaches as each
 * one's observer, so a machine's StartLockdown event reaches HandleEvent and starts a lockdown if
 * one is available. Update ticks the lockdown timer each frame and calls EndLockdown when it runs
 * out, which starts the cooldown timer; when the cooldown runs out, a lockdown becomes available
 * again. LockDownAvailable and LockDownActive are the shared state, and Initialize must run before
 * the first lockdown can start.
 */
using System.Collections.Generic;

using TalvaTix.Audio;
using TalvaTix.Utilities;
using UnityEngine;

namespace TalvaTix
{
    public class LockdownSystem : ExtendedBehavior,
        ISubject<CollectionEventArgs<LockdownMachine>>,
        ISubject<LockdownEventArgs>,
        IObserver<LockdownEventArgs>
    {
        /// <summary>
        /// Observers of lockdown start, end and attach events; Attach removes before adding, so
        /// each observer is subscribed once.
        /// </summary>
        System.EventHandler<LockdownEventArgs> handler;
        /// <summary>
        /// Observers of changes to the machine list; they get array snapshots from ToArray, so
        /// later edits to _machines do not change what they were sent.
        /// </summary>
        System.EventHandler<CollectionEventArgs<LockdownMachine>> collectionHandler;

        private List<LockdownMachine> _machines = new List<LockdownMachine>();

        private TickTimer _lockDownTimer = new TickTimer();    // time until unlock (time at which lockdown is ON)
        private TickTimer _coolDownTimer = new TickTimer();    // time until lockdown can be activated again

        public LockdownSystem() { }

        /// <summary>
        /// Read from the global settings on every access, so a changed value applies at the next
        /// StartLockdown.
        /// </summary>
        public float Duration
        {
            get { return MendelTools.GlobalGameSettings.LockdownDuration; }
        }

        /// <summary>
        /// Zero or less skips the cooldown, and EndLockdown makes a new lockdown available at once.
        /// </summary>
        public float Cooldown
        {
            get { return MendelTools.GlobalGameSettings.LockdownCooldown; }
        }

        /// <summary>
        /// Used to determine whether machines all activate at once, or whether each characters need 
        /// to move to them so that they activate for that one character
        /// 
        /// true: lockdown lasts for a number of seconds (make player leave ship and go to surface for lockdown to have effect)
        /// false: player has to "do" thing for sealing it (item you need to press and stand in front of it)
        /// </summary>
        public bool LockdownAll
        {
            get { return MendelTools.GlobalGameSettings.LockdownAll; }
        }

        // doors to target during a lockdown
        public List<LockdownMachine> Machines
        {
            get { return _machines; }
        }

        /// <summary>
        /// Used at end of a session (durr)
        /// </summary>
        public bool LockDownAvailable { get; private set; }

        /// <summary>
        /// Used at end of a session (durr)
        /// </summary>
        public bool LockDownActive { get; private set; }

        /// <summary>
        /// Availability starts false, so until this runs HandleEvent ignores every start request.
        /// </summary>
        public override void Initialize()
        {
            Initialized = true;
            LockDownAvailable = true;
        }

        /// <summary>
        /// HandleEvent checks availability before calling this, but a direct call does not check it
        /// and starts the timer again even during a lockdown. With LockdownAll every registered
        /// machine locks at once; otherwise only the event names the requesting machine, which may
        /// be null.
        /// </summary>
        public void StartLockdown(LockdownMachine machine = null)
        {
            LockDownAvailable = false;
            LockDownActive = true;
            _lockDownTimer.Start(Duration);

            if (LockdownAll)
            {
                for (int i = 0; i < Machines.Count; i++)
                {
                    Machines[i].StartLockDown();
                }
            }

            if (handler != null)
            {
                handler(this, LockdownEventArgs.StartLockDown(machine));
            }
        }

        /// <summary>
        /// Every machine is told to end, whichever mode started the lockdown, and the end event
        /// carries no machine.
        /// </summary>
        public void EndLockdown()
        {
            LockDownActive = false;
            for (int i = 0; i < Machines.Count; i++)
            {
                Machines[i].EndLockdown();
            }

            // Example: a Cooldown of 10 starts a ten-second timer and Update restores availability
            // when it runs out; a Cooldown of 0 restores it here.
            if (Cooldown > 0)
            {
                _coolDownTimer.Start(Cooldown);
            }
            else
            {
                LockDownAvailable = true;
            }

            // send ended event
            if (handler != null)
            {
                handler(this, LockdownEventArgs.EndLockDown(null));
            }
        }

        /// <summary>
        /// EndLockdown runs first so machines and observers get the end notice. The timers are then
        /// reset, which cancels any cooldown it just started, and availability is forced back on.
        /// </summary>
        public void ResetLockdown()
        {
            EndLockdown();
            LockDownAvailable = true;
            _coolDownTimer.Reset();
            _lockDownTimer.Reset();

            // Unlike EndLockdown, a reset also sets every machine back to Interactable.
            for (int i = 0; i < Machines.Count; i++)
            {
                Machines[i].Interactable = true;
            }
        }

        /// <summary>
        /// A machine already in the list is ignored, so repeat calls do not attach twice. Attaching
        /// makes this system the machine's observer, which routes its lockdown requests to
        /// HandleEvent. When notify is set, observers get ItemAdded and then CollectionChanged.
        /// </summary>
        public void RegisterMachine(LockdownMachine machine, bool notify = true)
        {
            if (!Machines.Contains(machine))
            {
                Machines.Add(machine);
                machine.Attach(this);
                InitializeIfNotInitialized(machine);
                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<LockdownMachine>.ItemAdded(machine, Machines.ToArray()));
                    collectionHandler(this, CollectionEventArgs<LockdownMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
        }

        /// <summary>
        /// Works like RegisterMachine in reverse: the machine is removed and detached only if it is
        /// in the list.
        /// </summary>
        public void DeregisterMachine(LockdownMachine machine, bool notify = true)
        {
            if (Machines.Contains(machine))
            {
                Machines.Remove(machine);
                machine.Detach(this);
                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<LockdownMachine>.ItemRemoved(machine, Machines.ToArray()));
                    collectionHandler(this, CollectionEventArgs<LockdownMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the scene. Each machine is registered without its own notice, and
        /// observers get one CollectionChanged at the end. Any exception is logged rather than
        /// thrown, and the list stays as far as it got.
        /// </summary>
        public void FindAndInitializeMachines()
        {
            try
            {
                Machines.Clear();
                LockdownMachine[] machines = FindObjectsOfType<LockdownMachine>();

                for (int i = 0; i < machines.Length; i++)
                {
                    RegisterMachine(machines[i], false);
                }
                for (int i = 0; i < Machines.Count; i++)
                {
                    InitializeIfNotInitialized(Machines[i]);
                }

                if (collectionHandler != null)
                {
                    collectionHandler(this, CollectionEventArgs<LockdownMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(LogText.SystemError(GetType().Name + " FindAndInitializeMachines resulted in an error: " + e.Message));
            }
        }

        /// <summary>
        /// A true result from Tick with the frame's deltaTime counts as the end of the lockdown.
        /// The timer is reset after EndLockdown has started the cooldown.
        /// </summary>
        public void Update()
        {
            if (_lockDownTimer.Running)
            {
                if (_lockDownTimer.Tick(Time.deltaTime))
                {
                    EndLockdown();
                    _lockDownTimer.Reset();
                }
            }
            if (_coolDownTimer.Running)
            {
                if (_coolDownTimer.Tick(Time.deltaTime))
                {
                    _coolDownTimer.Reset();
                    LockDownAvailable = true;
                }
            }
        }

        /// <summary>
        /// A lockdown starts only on a StartLockdown request while one is available. Requests made
        /// during a lockdown or its cooldown are dropped, as are all other event types.
        /// </summary>
        public void HandleEvent(object sender, LockdownEventArgs args)
        {
            if (LockDownAvailable && args.Event == LockdownEventArgs.EventType.StartLockdown)
            {
                StartLockdown(args.Machine);
            }
        }

        /// <summary>
        /// The new observer gets an Attach event right away with the current LockDownActive value,
        /// so it can match the current state without waiting for the next start or end.
        /// </summary>
        public void Attach(IObserver<LockdownEventArgs> observer)
        {
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, LockdownEventArgs.Attach(LockDownActive));
        }

        public void Detach(IObserver<LockdownEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        /// <summary>
        /// Collection observers follow the same pattern: each is subscribed once and then sent the
        /// current machine array.
        /// </summary>
        public void Attach(IObserver<CollectionEventArgs<LockdownMachine>> observer)
        {
            collectionHandler -= observer.HandleEvent;
            collectionHandler += observer.HandleEvent;
            observer.HandleEvent(this, CollectionEventArgs<LockdownMachine>.Attached(Machines.ToArray()));
        }

        public void Detach(IObserver<CollectionEventArgs<LockdownMachine>> observer)
        {
            collectionHandler -= observer.HandleEvent;
        }

        public enum DoorControlMode
        {
            None,
            CloseAllDoors
        }
    }
}
