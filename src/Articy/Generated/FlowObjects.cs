// The flow classes that articy:draft generates for the project: pins, hubs, jumps and flow fragments.
using System;
using System.Collections.Generic;
using System.Linq;
using Articy.Unity;
using Articy.Unity.Interfaces;
using Articy.Unity.Utils;

namespace Articy.Pelvebex
{
    /// <summary>
    /// Entry side of a flow node: Evaluate reports whether the flow may go through, and
    /// GetOutgoingConnections gives the connections it continues along.
    /// </summary>
    [Serializable]
    public class InputPin : ArticyObject, IInputPin
    {
        // The condition of the pin; the flow passes it only when the condition holds.
        public ArticyScriptCondition Text { get; set; } = new ArticyScriptCondition();
        // The connections of a container's input pin lead to its children.
        public List<OutgoingConnection> Connections { get; set; } = new List<OutgoingConnection>();

        /// <summary>
        /// Returns the pin's own list rather than a copy, so a caller that adds or removes entries
        /// changes the pin itself.
        /// </summary>
        public List<OutgoingConnection> GetOutgoingConnections()
        {
            return Connections;
        }

        public bool Evaluate(IBaseScriptMethodProvider aMethodProvider, IGlobalVariables aGlobalVariables)
        {
            // The boolean comes from running the condition script with the given method provider
            // and global variables.
            return Text.CallScript(aMethodProvider, aGlobalVariables);
        }

        protected override void CloneProperties(object aClone)
        {
            // The cast throws if aClone is not an InputPin; the condition script is cloned so the
            // copy owns its own script object.
            InputPin clone = (InputPin)aClone;
            clone.Text = (ArticyScriptCondition)Text.CloneObject();
            // A new list holding the same entries, so adding or removing connections on the clone
            // leaves the original's list untouched.
            clone.Connections = new List<OutgoingConnection>(Connections);
            // Runs after this class's own fields are set, so the base class copies the inherited
            // properties.
            base.CloneProperties(clone);
        }
    }

    /// <summary>
    /// Exit side of a flow node; Execute runs its instruction script when the flow leaves through
    /// it.
    /// </summary>
    [Serializable]
    public class OutputPin : ArticyObject, IOutputPin
    {
        // The instruction of the pin, run when the flow leaves through it.
        public ArticyScriptInstruction Text { get; set; } = new ArticyScriptInstruction();
        public List<OutgoingConnection> Connections { get; set; } = new List<OutgoingConnection>();

        public List<OutgoingConnection> GetOutgoingConnections()
        {
            return Connections;
        }

        public void Execute(IBaseScriptMethodProvider aMethodProvider, IGlobalVariables aGlobalVariables)
        {
            // The script's return value, if any, is discarded; only its effects on the variables
            // count.
            Text.CallScript(aMethodProvider, aGlobalVariables);
        }

        protected override void CloneProperties(object aClone)
        {
            OutputPin clone = (OutputPin)aClone;
            clone.Text = (ArticyScriptInstruction)Text.CloneObject();
            clone.Connections = new List<OutgoingConnection>(Connections);
            base.CloneProperties(clone);
        }
    }

    /// <summary>
    /// Wraps a list of input pins as an ArticyValue; the constructor starts it with an empty list
    /// so a fresh value is never null.
    /// </summary>
    [Serializable]
    public class ArticyValueListInputPin : ArticyValue<List<InputPin>>
    {
        public ArticyValueListInputPin()
        {
            mValue = new List<InputPin>();
        }
    }

    [Serializable]
    public class ArticyValueListOutputPin : ArticyValue<List<OutputPin>>
    {
        public ArticyValueListOutputPin()
        {
            mValue = new List<OutputPin>();
        }
    }

    // What the flow nodes below share: a display name and their pins.
    public abstract class FlowNode : ArticyObject, IInputPinsOwner, IOutputPinsOwner, IObjectWithDisplayName
    {
        public string DisplayName { get; set; } = string.Empty;
        public List<InputPin> InputPins { get; set; } = new List<InputPin>();
        public List<OutputPin> OutputPins { get; set; } = new List<OutputPin>();

        /// <summary>
        /// Builds a new list on each call, so changing the returned list does not change InputPins,
        /// although the pins in it are the same objects.
        /// </summary>
        public List<IInputPin> GetInputPins()
        {
            return InputPins.Cast<IInputPin>().ToList();
        }

        public List<IOutputPin> GetOutputPins()
        {
            return OutputPins.Cast<IOutputPin>().ToList();
        }
    }

    [Serializable]
    public class Hub : FlowNode, IHub
    {
    }

    [Serializable]
    public class Jump : FlowNode, IJump
    {
        /// <summary>
        /// Both stay null until set, so code following a jump has to allow for an unset target.
        /// </summary>
        public ArticyObject Target { get; set; }
        public ArticyObject TargetPin { get; set; }
    }

    [Serializable]
    public class FlowFragment : FlowNode, IFlowFragment, IObjectWithText
    {
        public string Text { get; set; } = string.Empty;
    }
}
