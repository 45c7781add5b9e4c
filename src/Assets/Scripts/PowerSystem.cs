/*
 * Tracks a power budget shared by PoweredMachine objects and fans out events about it. The maximum
 * comes from game settings (hardcore or normal), and RemainingPower is the maximum minus the cost
 * of every machine that reports IsPowered, recomputed whenever a registered machine raises an
 * event. FindAndInitializeMachines scans the scene, registers each machine (this system attaches
 * itself to it as an observer), initializes them and sorts the list. Nightfall triggers LosePower,
 * which switches machines off and zeroes the maximum until RegainPower restores it. Three
 * delegates carry machine events, system events and collection changes to separate observers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace TalvaTix
{
    public class PowerSystem : ExtendedBehavior, ISubject<PoweredMachineEventArgs>, ISubject<PowerSystemEventArgs>, IObserver<PoweredMachineEventArgs>, IObserver<NightFallEventArgs>
    {
        /// <summary>
        /// Machines returns this same list, not a copy; it is re-sorted with SortByIndex after
        /// every add and remove.
        /// </summary>
        private List<PoweredMachine> _machines = new List<PoweredMachine>();
        public List<PoweredMachine> Machines { get { return _machines; } }

        public int MaxiniumPower { get { return _maxiniumPower; } private set { _maxiniumPower = value; } }

        public int RemainingPower { get { return _remainingPower; } private set { _remainingPower = value; } }

        public int BaseMaxPower
        {
            get
            {
                // A null PlaySession counts as non-hardcore, so the normal maximum is used.
                bool hcEnabled = MendelTools.PlaySession != null && MendelTools.PlaySession.HardcoreMode;
                if (!hcEnabled)
                {
                    return MendelTools.GlobalGameSettings.MaximumPower;
                }
                else
                {
                    return MendelTools.GlobalGameSettings.MaximumPowerHC;
                }
            }
        }

        public override void Initialize()
        {
            // Repeat calls return early, so they neither reset the power values nor raise the
            // Initialized event again.
            if (Initialized)
            {
                return;
            }
            MaxiniumPower = BaseMaxPower;
            RemainingPower = MaxiniumPower;
            Initialized = true;

            if (systemEventHandler != null)
            {
                systemEventHandler(this, PowerSystemEventArgs.Initialized());
            }
        }

        /// <summary>
        /// Refills RemainingPower to the full maximum without subtracting already powered machines;
        /// only UpdateCheck accounts for them.
        /// </summary>
        public void UpdateMaxPower()
        {
            MaxiniumPower = BaseMaxPower;
            RemainingPower = MaxiniumPower;
        }

        public void FindAndInitializeMachines()
        {
            //NOTE: Find all the machines, then initialize them all. BUT the FindIfNotAvailable logic will branch up the dependency at initialize time causing all the Machines to be found and initialized in a multi-level manner. Meaning after the loop exits I should have all the machines that can be registered.
            try
            {
                UpdateMaxPower();
                // Clearing first lets RegisterMachine's Contains check accept every found machine
                // again.
                Machines.Clear();
                PoweredMachine[] foundMachines = FindObjectsOfType<PoweredMachine>();
                //NOTE: DO NOT ITERATE BACKWARDS!
                for (int i = 0; i < foundMachines.Length; i++)
                {
                    // notify is false so no per-item events fire; one CollectionChanged is sent
                    // after sorting instead.
                    RegisterMachine(foundMachines[i], false);
                }

                // Count is read on every pass, so machines appended to Machines while this loop
                // runs are visited too.
                for (int i = 0; i < Machines.Count; i++)
                {
                    InitializeIfNotInitialized(Machines[i]);
                }

                Machines.Sort(SortByIndex);

                if (collectionHandler != null)
                {
                    collectionHandler(this, CollectionEventArgs<PoweredMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed; if it happens before the sort, no
                // collection event is raised.
                Debug.LogError(LogText.SystemError(GetType().Name + "FindAndInitializeMachines resulted in an error: " + e.Message));
                return;
            }
        }

        /// <summary>
        /// Machines of the same Type order by ascending Index; different Types order by descending
        /// Type, e.g. Indexes 5 and 3 of one Type give 3 then 5.
        /// </summary>
        public int SortByIndex(PoweredMachine machine1, PoweredMachine machine2)
        {
            if (machine1.Type == machine2.Type)
            {
                return machine1.Index.CompareTo(machine2.Index);
            }
            else
            {
                return machine2.Type.CompareTo(machine1.Type);
            }
        }

        public bool HasPowerFor(int amount)
        {
            // Equal amounts pass: with 4 remaining, 4 returns true and 5 returns false.
            if (RemainingPower >= amount)
            {
                return true;
            }
            return false;
        }

        private void UpdateCheck()
        {
            //NOTE: Tabulate current powered machines and update the power system with the new remaining supply.
            int totalPoweredCost = 0;
            for (int i = 0; i < Machines.Count; i++)
            {
                if (Machines[i].IsPowered)
                {
                    totalPoweredCost += Machines[i].PowerCost;
                }
            }
            // Example: maximum 10, powered costs 3 and 4 and an unpowered 5 gives 10 - 7 = 3.
            // Nothing clamps the result, so it goes negative when powered costs exceed the
            // maximum.
            RemainingPower = MaxiniumPower - totalPoweredCost;
        }

        public void RegisterMachine(PoweredMachine machine, bool notify = true)
        {

            if (!Machines.Contains(machine))
            {
                Machines.Add(machine);
                // Subscribing to the machine routes its events to HandleEvent below, which
                // recomputes RemainingPower.
                machine.Attach(this);
                Machines.Sort(SortByIndex);
                if (collectionHandler != null && notify)
                {
                    // Observers get ItemAdded and then CollectionChanged, each with its own array
                    // snapshot of the sorted list.
                    collectionHandler(this, CollectionEventArgs<PoweredMachine>.ItemAdded(machine, Machines.ToArray()));
                    collectionHandler(this, CollectionEventArgs<PoweredMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
        }

        public void DeregisterMachine(PoweredMachine machine, bool notify = true)
        {

            if (Machines.Contains(machine))
            {
                Machines.Remove(machine);
                // Unsubscribes, so this machine's later events no longer change the budget.
                machine.Detach(this);
                Machines.Sort(SortByIndex);
                if (collectionHandler != null && notify)
                {
                    collectionHandler(this, CollectionEventArgs<PoweredMachine>.ItemRemoved(machine, Machines.ToArray()));
                    collectionHandler(this, CollectionEventArgs<PoweredMachine>.CollectionChanged(Machines.ToArray()));
                }
            }
        }

        public void LosePower(bool notify = true)
        {
            Debug.Log(LogText.Gameplay(GetType().Name + " Lost power"));
            // The guard stops a second loss from powering off again or raising duplicate events
            // while the maximum is already zero.
            if (MaxiniumPower > 0)
            {
                for (int i = 0; i < Machines.Count; i++)
                {
                    // Machines are switched off before the maximum is zeroed, so the following
                    // UpdateCheck normally leaves RemainingPower at 0.
                    Machines[i].PowerOff(false);
                }
                MaxiniumPower = 0;
                UpdateCheck();
                if (handler != null && notify)
                {
                    handler(this, PoweredMachineEventArgs.SystemLostPower());
                }
                if (systemEventHandler != null && notify)
                {
                    systemEventHandler(this, PowerSystemEventArgs.SystemLostPower());
                }
            }
        }

        public void RegainPower(bool notify = true)
        {
            Debug.Log(LogText.Gameplay(GetType().Name + " Regain power"));
            // Acts only after a loss. Machines are not switched back on here, so UpdateCheck
            // usually leaves the full maximum remaining.
            if (MaxiniumPower == 0)
            {
                MaxiniumPower = BaseMaxPower;
                UpdateCheck();
                if (handler != null && notify)
                {
                    handler(this, PoweredMachineEventArgs.SystemRegainedPower());
                }
                if (systemEventHandler != null && notify)
                {
                    systemEventHandler(this, PowerSystemEventArgs.SystemRegainedPower());
                }
            }
        }

        #region IObserver implementation

        public void HandleEvent(object sender, PoweredMachineEventArgs args)
        {
            // The recount runs for every machine event, including Attach, before anything is
            // forwarded.
            UpdateCheck();
            if (handler != null)
            {
                // Attach events are absorbed here and not relayed to this system's own observers.
                if (args.Event != PoweredMachineEventArgs.EventType.Attach)
                {
                    handler(this, args);
                }
            }
        }

        public void HandleEvent(object sender, NightFallEventArgs args)
        {
            // Only the start of nightfall is handled; its end does not restore power in this
            // method.
            if (args.NightfallActive)
            {
                LosePower();
            }
        }

        #endregion

        #region ISubject Implementation

        public void Attach(IObserver<PoweredMachineEventArgs> observer)
        {
            // Removing before adding keeps one subscription per observer even when Attach is
            // called twice. The observer is then sent an attach event directly.
            handler -= observer.HandleEvent;
            handler += observer.HandleEvent;
            observer.HandleEvent(this, PoweredMachineEventArgs.OnAttach());
        }

        public void Detach(IObserver<PoweredMachineEventArgs> observer)
        {
            handler -= observer.HandleEvent;
        }

        public void Attach(IObserver<PowerSystemEventArgs> observer)
        {
            systemEventHandler -= observer.HandleEvent;
            systemEventHandler += observer.HandleEvent;
            observer.HandleEvent(this, PowerSystemEventArgs.Attach());
        }

        public void Detach(IObserver<PowerSystemEventArgs> observer)
        {
            systemEventHandler -= observer.HandleEvent;
        }

        public void Attach(IObserver<CollectionEventArgs<PoweredMachine>> observer)
        {
            collectionHandler -= observer.HandleEvent;
            collectionHandler += observer.HandleEvent;
            // The new observer is sent an Attached event carrying a snapshot of the current
            // machines.
            observer.HandleEvent(this, CollectionEventArgs<PoweredMachine>.Attached(Machines.ToArray()));
        }

        public void Detach(IObserver<CollectionEventArgs<PoweredMachine>> observer)
        {
            collectionHandler -= observer.HandleEvent;
        }

        #endregion

        public string StatusText
        {
            get
            {
                // Example: 3 remaining of 10 reads "(3 / 10)".
                return "(" + RemainingPower + " / " + MaxiniumPower + ")";
            }
        }
        private int _maxiniumPower;
        private int _remainingPower;
        /// <summary>
        /// Each delegate stays null until something subscribes, which is why every raise is
        /// preceded by a null check.
        /// </summary>
        private EventHandler<PoweredMachineEventArgs> handler;
        private EventHandler<PowerSystemEventArgs> systemEventHandler;
        private EventHandler<CollectionEventArgs<PoweredMachine>> collectionHandler;

    }
}
