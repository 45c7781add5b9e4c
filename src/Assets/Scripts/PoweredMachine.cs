// A device on the station map that draws from the PowerSystem's supply: a tap toggles its power; locked or offline machines refuse (saved as PoweredMachineData).
using System;
using UnityEngine;
using PMobile.MultiTouch;
using TalvaTix.SaveData;

namespace TalvaTix
{
    /// <summary>
    /// Each machine owns its power flag and state, asks PowerSystem for capacity on power-up, and
    /// reports changes to observers through handler; subclasses react through OnPowerChanged and
    /// OnPlayerToggled.
    /// </summary>
    public class PoweredMachine : TouchableElement, ISubject<PoweredMachineEventArgs>
    {
        [Tooltip("Order of the machine in the device lists")]
        public int Index;
        public int PowerCost = 1;
        public MachineState StartState = MachineState.Online;

        /// <summary>
        /// Protected so subclasses can raise events too; Attach and Detach keep one entry per
        /// observer.
        /// </summary>
        protected EventHandler<PoweredMachineEventArgs> handler;

        public virtual MachineType Type { get { return MachineType.Unspecified; } }

        public MachineState CurrentState { get; protected set; }

        /// <summary>
        /// Set only through SetPowered, so every change also reaches OnPowerChanged.
        /// </summary>
        public bool IsPowered { get; private set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registration waits for PowerSystem.Initialized; a machine enabled before then isn't
            // registered or initialized by this call.
            if (!ApplicationQuitting && PowerSystem.Initialized)
            {
                PowerSystem.RegisterMachine(this);
                InitializeIfNotInitialized(this);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.PowerSystem))
            {
                PowerSystem.DeregisterMachine(this);
            }
        }

        public override void Initialize()
        {
            // Starts unpowered whatever StartState says, and sends no event, since SetPowered is
            // called directly rather than PowerOff.
            CurrentState = StartState;
            SetPowered(false);
            Initialized = true;
        }

        public override void OnTapped(TouchTracker touch)
        {
            // A non-interactable machine ignores the tap but logs it.
            if (!Interactable)
            {
                Debug.Log(LogText.Gameplay("Player tapped " + name + " but it's set not interactable."));
                return;
            }
            TogglePower();
        }

        public void TogglePower()
        {
            // Powering off can't fail, so OnPlayerToggled(false) always follows it; powering on
            // reaches OnPlayerToggled only when PowerOn succeeds.
            if (IsPowered)
            {
                PowerOff(true);
                OnPlayerToggled(false);
            }
            else if (PowerOn(true))
            {
                OnPlayerToggled(true);
            }
        }

        public bool PowerOn(bool notify)
        {
            // Already powered counts as success, with no event sent.
            if (IsPowered)
            {
                return true;
            }
            // Refusals are sorted in order Locked, Offline, then lack of power; e.g. an Online
            // machine with PowerCost 2 when HasPowerFor(2) is false gets InsuffientPower, as would
            // any other state that isn't Online.
            if (CurrentState != MachineState.Online || !PowerSystem.HasPowerFor(PowerCost))
            {
                PoweredMachineEventArgs refusal = CurrentState == MachineState.Locked ? PoweredMachineEventArgs.LockedCantPower(Type)
                    : CurrentState == MachineState.Offline ? PoweredMachineEventArgs.OfflineCantPower(Type)
                    : PoweredMachineEventArgs.InsuffientPower(Type);
                Debug.Log(LogText.Gameplay(name + " can't power up: " + refusal.Event + " " + PowerSystem.StatusText));
                // With notify false this still logs and returns false, but observers hear nothing.
                Send(refusal, notify);
                return false;
            }
            // IsPowered is set and OnPowerChanged runs before observers are told.
            SetPowered(true);
            Send(PoweredMachineEventArgs.PoweredUp(Type), notify);
            Debug.Log(LogText.Gameplay(name + " powered up " + PowerSystem.StatusText));
            return true;
        }

        public void PowerOff(bool notify)
        {
            if (!IsPowered)
            {
                return;
            }
            SetPowered(false);
            Send(PoweredMachineEventArgs.PoweredDown(Type), notify);
            Debug.Log(LogText.Gameplay(name + " powered down " + PowerSystem.StatusText));
        }

        public virtual void OnReset()
        {
            // Restores StartState and powers off with notification; it doesn't power on even when
            // StartState is Online.
            CurrentState = StartState;
            PowerOff(true);
        }

        public virtual void ApplySavedData(PoweredMachineData data)
        {
            CurrentState = data.State;
            // Events go out only when the loaded flag differs from the current one; the state
            // alone changes silently, and loading powers up directly, without the state or
            // PowerSystem checks of PowerOn.
            if (data.Powered != IsPowered)
            {
                SetPowered(data.Powered);
                Send(data.Powered ? PoweredMachineEventArgs.PoweredUp(Type) : PoweredMachineEventArgs.PoweredDown(Type), true);
            }
        }

        private void SetPowered(bool value)
        {
            IsPowered = value;
            OnPowerChanged(value);
        }

        private void Send(PoweredMachineEventArgs args, bool notify)
        {
            // With notify false, or no observers, the event is dropped.
            if (notify && handler != null)
            {
                handler(this, args);
            }
        }

        // What the power does to the device (a door closes, a tracker watches).
        protected virtual void OnPowerChanged(bool powered)
        {
        }

        // The player's own switching, reported to PlayerEvents.
        protected virtual void OnPlayerToggled(bool powered)
        {
        }

        #region ISubject implementation

        public void Attach(IObserver<PoweredMachineEventArgs> observer)
        {
            // Remove then add keeps a single subscription per observer; the new observer gets an
            // OnAttach event at once.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, PoweredMachineEventArgs.OnAttach());
        }

        public void Detach(IObserver<PoweredMachineEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        #endregion
    }
}
