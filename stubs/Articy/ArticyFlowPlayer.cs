// Stand-in for Articy.Unity.ArticyFlowPlayer (articy:draft importer): walks pins and connections, pauses on the PauseOn types and offers the branches.
using System;
using System.Collections.Generic;
using System.Linq;
using Articy.Unity.Interfaces;
using UnityEngine;

namespace Articy.Unity
{
    [Flags]
    public enum ArticyPausableType
    {
        FlowFragment = 1,
        Dialogue = 2,
        DialogueFragment = 4,
        Hub = 8,
        Jump = 16,
        Condition = 32
    }

    public interface IArticyFlowPlayerCallbacks
    {
        void OnFlowPlayerPaused(IFlowObject aObject);
        void OnBranchesUpdated(IList<Branch> aBranches);
    }

    // One way on from the paused object: the pins and objects walked (Path) up to the next pause or the output pin where the flow ends (Target).
    public class Branch
    {
        public int BranchId { get; set; }
        public IFlowObject Target { get; set; }
        public bool IsValid { get; set; }
        public List<IFlowObject> Path { get; set; }
    }

    public class ArticyFlowPlayer : MonoBehaviour
    {
        const int MaxPathLength = 256;

        public ArticyPausableType PauseOn = ArticyPausableType.DialogueFragment;
        public bool useDefaultGlobalVariables = true;
        public BaseGlobalVariables globalVariables;

        ArticyObject startOn;

        public IFlowObject PausedOn { get; private set; }
        public List<Branch> AvailableBranches { get; private set; } = new List<Branch>();

        BaseGlobalVariables Globals
        {
            get { return useDefaultGlobalVariables || globalVariables == null ? ArticyDatabase.DefaultGlobalVariables : globalVariables; }
        }

        // Setting it moves the flow there: the player pauses on that object and offers the ways on.
        public ArticyObject StartOn
        {
            get { return startOn; }
            set
            {
                startOn = value;
                if (value == null)
                {
                    EndFlow();
                }
                else
                {
                    PauseAt(value, FirstInputPin(value));
                }
            }
        }

        public void Play(int aBranchIndex = 0)
        {
            if (AvailableBranches.Count == 0)
            {
                EndFlow();
                return;
            }
            Play(AvailableBranches[aBranchIndex]);
        }

        public void PlayRandom()
        {
            Play(AvailableBranches.Count == 0 ? 0 : UnityEngine.Random.Range(0, AvailableBranches.Count));
        }

        public void Play(Branch aBranch)
        {
            foreach (IFlowObject step in aBranch.Path)
            {
                IOutputPin pin = step as IOutputPin;
                if (pin != null)
                {
                    pin.Execute(null, Globals);
                }
            }
            IInputPin enteredBy = aBranch.Path.Count > 1 ? aBranch.Path[aBranch.Path.Count - 2] as IInputPin : null;
            PauseAt((ArticyObject)aBranch.Target, enteredBy);
        }

        void EndFlow()
        {
            PausedOn = null;
            AvailableBranches = new List<Branch>();
        }

        void PauseAt(ArticyObject aObject, IInputPin aEnteredBy)
        {
            PausedOn = aObject as IFlowObject;
            AvailableBranches = Forecast(aObject, aEnteredBy);
            IArticyFlowPlayerCallbacks[] callbacks = GetComponents<MonoBehaviour>().OfType<IArticyFlowPlayerCallbacks>().ToArray();
            foreach (IArticyFlowPlayerCallbacks callback in callbacks)
            {
                callback.OnFlowPlayerPaused(PausedOn);
            }
            foreach (IArticyFlowPlayerCallbacks callback in callbacks)
            {
                callback.OnBranchesUpdated(AvailableBranches);
            }
        }

        #region Forecast

        // Walks every way on from the paused object in a shadow copy of the variables: instructions run, conditions are evaluated.
        List<Branch> Forecast(ArticyObject aObject, IInputPin aEnteredBy)
        {
            BaseGlobalVariables globals = Globals;
            Dictionary<string, object> saved = globals.Snapshot();
            globals.IsInShadowState = true;
            List<Branch> found = new List<Branch>();
            Continue(aObject, aEnteredBy, new List<IFlowObject>(), true, found);
            globals.Restore(saved);
            globals.IsInShadowState = false;
            List<Branch> valid = found.Where(b => b.IsValid).ToList();
            for (int i = 0; i < valid.Count; i++)
            {
                valid[i].BranchId = i;
            }
            return valid;
        }

        void Continue(ArticyObject aObject, IInputPin aEnteredBy, List<IFlowObject> aPath, bool aValid, List<Branch> aFound)
        {
            IJump jump = aObject as IJump;
            IOutputPinsOwner owner = aObject as IOutputPinsOwner;
            if (jump != null)
            {
                if (jump.Target != null)
                {
                    Enter(jump.Target, jump.TargetPin as IInputPin, aPath, aValid, aFound);
                }
            }
            else if (aEnteredBy != null && aEnteredBy.GetOutgoingConnections().Count > 0)
            {
                Follow(aEnteredBy.GetOutgoingConnections(), aPath, aValid, aFound);
            }
            else if (owner != null)
            {
                List<IOutputPin> pins = owner.GetOutputPins();
                IConditionEvaluator condition = aObject as IConditionEvaluator;
                if (condition != null)
                {
                    int index = condition.Evaluate(null, Globals) ? 0 : 1;
                    if (index < pins.Count)
                    {
                        Leave(pins[index], aPath, aValid, aFound);
                    }
                }
                else
                {
                    foreach (IOutputPin pin in pins)
                    {
                        Leave(pin, aPath, aValid, aFound);
                    }
                }
            }
        }

        void Enter(ArticyObject aObject, IInputPin aPin, List<IFlowObject> aPath, bool aValid, List<Branch> aFound)
        {
            if (aPath.Count > MaxPathLength)
            {
                return;
            }
            aPin = aPin ?? FirstInputPin(aObject);
            if (aPin != null)
            {
                aValid &= aPin.Evaluate(null, Globals);
                aPath.Add(aPin);
            }
            IFlowObject flowObject = aObject as IFlowObject;
            aPath.Add(flowObject);
            if (IsPause(aObject))
            {
                aFound.Add(new Branch { Target = flowObject, IsValid = aValid, Path = new List<IFlowObject>(aPath) });
            }
            else
            {
                Continue(aObject, aPin, aPath, aValid, aFound);
            }
            aPath.RemoveRange(aPath.Count - (aPin != null ? 2 : 1), aPin != null ? 2 : 1);
        }

        void Leave(IOutputPin aPin, List<IFlowObject> aPath, bool aValid, List<Branch> aFound)
        {
            Dictionary<string, object> saved = Globals.Snapshot();
            aPin.Execute(null, Globals);
            aPath.Add(aPin);
            if (aPin.GetOutgoingConnections().Count == 0)
            {
                aFound.Add(new Branch { Target = aPin, IsValid = aValid, Path = new List<IFlowObject>(aPath) });
            }
            Follow(aPin.GetOutgoingConnections(), aPath, aValid, aFound);
            aPath.RemoveAt(aPath.Count - 1);
            Globals.Restore(saved);
        }

        void Follow(List<OutgoingConnection> aConnections, List<IFlowObject> aPath, bool aValid, List<Branch> aFound)
        {
            foreach (OutgoingConnection connection in aConnections)
            {
                IOutputPin parentPin = connection.TargetPin as IOutputPin;
                if (parentPin != null)
                {
                    Leave(parentPin, aPath, aValid, aFound);
                }
                else
                {
                    Enter(connection.Target, connection.TargetPin as IInputPin, aPath, aValid, aFound);
                }
            }
        }

        #endregion

        bool IsPause(ArticyObject aObject)
        {
            return (PauseOn.HasFlag(ArticyPausableType.DialogueFragment) && aObject is IDialogueFragment)
                || (PauseOn.HasFlag(ArticyPausableType.Dialogue) && aObject is IDialogue)
                || (PauseOn.HasFlag(ArticyPausableType.Hub) && aObject is IHub)
                || (PauseOn.HasFlag(ArticyPausableType.Jump) && aObject is IJump)
                || (PauseOn.HasFlag(ArticyPausableType.FlowFragment) && aObject is IFlowFragment)
                || (PauseOn.HasFlag(ArticyPausableType.Condition) && aObject is ICondition);
        }

        static IInputPin FirstInputPin(ArticyObject aObject)
        {
            IInputPinsOwner owner = aObject as IInputPinsOwner;
            return owner != null ? owner.GetInputPins().FirstOrDefault() : null;
        }
    }
}
