// Stand-in for Articy.Unity.Interfaces (articy:draft importer): the interfaces that the generated classes implement and the runtime walks.
using System.Collections.Generic;

namespace Articy.Unity
{
    public interface IFlowObject
    {
    }
}

namespace Articy.Unity.Interfaces
{
    public interface IGlobalVariables
    {
        bool IsInShadowState { get; }
    }

    public interface IBaseScriptMethodProvider
    {
        bool IsCalledInForecast { get; set; }
    }

    public interface IPropertyProvider
    {
        void setProp(string aProperty, object aValue);
        ScriptDataProxy getProp(string aProperty);
    }

    public interface IPin : IFlowObject
    {
        List<OutgoingConnection> GetOutgoingConnections();
    }

    public interface IInputPin : IPin
    {
        bool Evaluate(IBaseScriptMethodProvider aMethodProvider, IGlobalVariables aGlobalVariables);
    }

    public interface IOutputPin : IPin
    {
        void Execute(IBaseScriptMethodProvider aMethodProvider, IGlobalVariables aGlobalVariables);
    }

    public interface IInputPinsOwner : IFlowObject
    {
        List<IInputPin> GetInputPins();
    }

    public interface IOutputPinsOwner : IFlowObject
    {
        List<IOutputPin> GetOutputPins();
    }

    public interface IConditionEvaluator
    {
        bool Evaluate(IBaseScriptMethodProvider aMethodProvider, IGlobalVariables aGlobalVariables);
    }

    public interface IJump : IFlowObject
    {
        ArticyObject Target { get; }
        ArticyObject TargetPin { get; }
    }

    public interface IObjectWithText
    {
        string Text { get; }
    }

    public interface IDialogue
    {
    }

    public interface IDialogueFragment
    {
    }

    public interface IHub
    {
    }

    public interface IFlowFragment
    {
    }

    public interface ICondition
    {
    }

    public interface IDocument
    {
    }

    public interface IEntity
    {
    }

    public interface IObjectWithAttachments
    {
    }

    public interface IObjectWithColor
    {
    }

    /// <summary>
    /// This interface is empty in this stub. In the articy:draft importer it gives the object's
    /// DisplayName, so code here cannot read a display name through it.
    /// </summary>
    public interface IObjectWithDisplayName
    {
    }

    public interface IObjectWithExternalId
    {
    }

    public interface IObjectWithLocalizableDisplayName
    {
    }

    public interface IObjectWithLocalizableMenuText
    {
    }

    public interface IObjectWithLocalizableStageDirections
    {
    }

    public interface IObjectWithLocalizableText
    {
    }

    public interface IObjectWithMenuText
    {
    }

    public interface IObjectWithPosition
    {
    }

    public interface IObjectWithPreviewImage
    {
    }

    public interface IObjectWithShortId
    {
    }

    public interface IObjectWithSize
    {
    }

    /// <summary>
    /// This interface is empty in this stub. In the articy:draft importer it gives the object's
    /// Speaker, the entity that says the line, so code here cannot read a speaker through it.
    /// </summary>
    public interface IObjectWithSpeaker
    {
    }

    public interface IObjectWithStageDirections
    {
    }

    public interface IObjectWithZIndex
    {
    }

    public class ScriptDataProxy
    {
        public object Value;

        public ScriptDataProxy(object aValue)
        {
            Value = aValue;
        }
    }
}
