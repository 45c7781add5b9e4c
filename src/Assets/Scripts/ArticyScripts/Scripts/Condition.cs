/*
 * Defines a flow node that stores a script condition and evaluates it, along with layout, color,
 * identifiers, localizable texts and input and output pin lists. Every public setter stores the
 * new value and then reports the property name, the previous value and the new value to
 * ArticyDatabase.ObjectNotifications. Display name and text are each kept as a localization key
 * plus an override string. Their getters return the override when it is not string.Empty, and
 * otherwise ask ArticyDatabase.Localization to resolve the key. setProp and getProp route property
 * names to those same setters and getters, so scripted changes also raise notifications, and
 * CloneProperties copies the state into another Condition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Articy.Unity;
using Articy.Unity.Interfaces;
using UnityEngine;

namespace Articy.Pelvebex
{
	/// <summary>
	/// Condition node whose Evaluate runs the stored Expression against a method provider and a
	/// global variable set supplied by the caller.
	/// </summary>
	[System.Serializable]
	public class Condition : ArticyObject, Articy.Unity.Interfaces.ICondition, Articy.Unity.Interfaces.IPropertyProvider, Articy.Unity.Interfaces.IInputPinsOwner, Articy.Unity.Interfaces.IOutputPinsOwner, Articy.Unity.Interfaces.IObjectWithColor, Articy.Unity.Interfaces.IObjectWithDisplayName, Articy.Unity.Interfaces.IObjectWithLocalizableDisplayName, Articy.Unity.Interfaces.IObjectWithText, Articy.Unity.Interfaces.IObjectWithLocalizableText, Articy.Unity.Interfaces.IObjectWithExternalId, Articy.Unity.Interfaces.IObjectWithShortId, Articy.Unity.Interfaces.IObjectWithPosition, Articy.Unity.Interfaces.IObjectWithZIndex, Articy.Unity.Interfaces.IObjectWithSize, Articy.Unity.Interfaces.IConditionEvaluator
	{

		[UnityEngine.SerializeField] private string mLocaKey_DisplayName;
		/// <summary>
		/// Override for DisplayName, where string.Empty means no override, so the getter falls back
		/// to localizing mLocaKey_DisplayName.
		/// </summary>
		[UnityEngine.SerializeField] private string mOverwritten_DisplayName = string.Empty;

		public string LocaKey_DisplayName { get { return mLocaKey_DisplayName; } }
		public string DisplayName
		{
			// Assigning string.Empty clears the override and brings back the localized text.
			// Assigning null does not: null is not equal to string.Empty, so the getter then
			// returns null instead of looking up the key.
			get { return mOverwritten_DisplayName != string.Empty ? mOverwritten_DisplayName : Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_DisplayName); }
			set
			{
				// The previous value is read through the getter, so the notification carries the
				// resolved text (override or localized), not the raw field.
				var lastVal = DisplayName;
				mOverwritten_DisplayName = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "DisplayName", lastVal, mOverwritten_DisplayName);
			}
		}

		[UnityEngine.SerializeField] private string mLocaKey_Text;
		[UnityEngine.SerializeField] private string mOverwritten_Text = string.Empty;

		public string LocaKey_Text { get { return mLocaKey_Text; } }
		public string Text
		{
			// Same rule as DisplayName: a non-empty override wins, otherwise mLocaKey_Text is
			// localized on each read.
			get { return mOverwritten_Text != string.Empty ? mOverwritten_Text : Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_Text); }
			set
			{
				var lastVal = Text;
				mOverwritten_Text = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "Text", lastVal, mOverwritten_Text);
			}
		}

		[UnityEngine.SerializeField] private string mExternalId;
		public string ExternalId
		{
			get { return mExternalId; }
			set
			{
				var lastVal = mExternalId;
				mExternalId = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "ExternalId", lastVal, mExternalId);
			}
		}

		[UnityEngine.SerializeField] private UnityEngine.Vector2 mPosition;
		public UnityEngine.Vector2 Position
		{
			get { return mPosition; }
			set
			{
				var lastVal = mPosition;
				mPosition = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "Position", lastVal, mPosition);
			}
		}

		[UnityEngine.SerializeField] private float mZIndex;
		public float ZIndex
		{
			get { return mZIndex; }
			set
			{
				var lastVal = mZIndex;
				mZIndex = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "ZIndex", lastVal, mZIndex);
			}
		}

		[UnityEngine.SerializeField] private UnityEngine.Vector2 mSize;
		public UnityEngine.Vector2 Size
		{
			get { return mSize; }
			set
			{
				var lastVal = mSize;
				mSize = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "Size", lastVal, mSize);
			}
		}

		[UnityEngine.SerializeField] private uint mShortId;
		public uint ShortId
		{
			get { return mShortId; }
			set
			{
				var lastVal = mShortId;
				mShortId = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "ShortId", lastVal, mShortId);
			}
		}

		/// <summary>
		/// Wrapper around the script condition. Expression reads and writes through GetValue and
		/// SetValue, and the wrapper object itself is never replaced.
		/// </summary>
		[UnityEngine.SerializeField] private Articy.Unity.ArticyValueArticyScriptCondition mExpression = new Articy.Unity.ArticyValueArticyScriptCondition();
		public Articy.Unity.ArticyScriptCondition Expression
		{
			get { return mExpression.GetValue(); }
			set
			{
				var lastVal = mExpression;
				mExpression.SetValue(value);

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "Expression", lastVal.GetValue(), mExpression.GetValue());
			}
		}

		[UnityEngine.SerializeField] private UnityEngine.Color mColor;
		public UnityEngine.Color Color
		{
			get { return mColor; }
			set
			{
				var lastVal = mColor;
				mColor = value;

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "Color", lastVal, mColor);
			}
		}

		[UnityEngine.SerializeField] private ArticyValueListInputPin mInputPins = new ArticyValueListInputPin();
		public System.Collections.Generic.List<InputPin> InputPins
		{
			get { return mInputPins.GetValue(); }
			set
			{
				var lastVal = mInputPins;
				mInputPins.SetValue(value);

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "InputPins", lastVal.GetValue(), mInputPins.GetValue());
			}
		}

		[UnityEngine.SerializeField] private ArticyValueListOutputPin mOutputPins = new ArticyValueListOutputPin();
		public System.Collections.Generic.List<OutputPin> OutputPins
		{
			get { return mOutputPins.GetValue(); }
			set
			{
				var lastVal = mOutputPins;
				mOutputPins.SetValue(value);

				Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(Id, InstanceId, "OutputPins", lastVal.GetValue(), mOutputPins.GetValue());
			}
		}

		public System.Collections.Generic.List<Articy.Unity.Interfaces.IInputPin> GetInputPins()
		{
			// Cast followed by ToList builds a new list on every call. Adding or removing entries
			// in the result leaves InputPins unchanged, but the pin objects in it are the same
			// instances.
			return InputPins.Cast<Articy.Unity.Interfaces.IInputPin>().ToList();
		}

		public System.Collections.Generic.List<Articy.Unity.Interfaces.IOutputPin> GetOutputPins()
		{
			return OutputPins.Cast<Articy.Unity.Interfaces.IOutputPin>().ToList();
		}

		/// <summary>
		/// Returns the result of Expression.CallScript. Both arguments are optional and are passed
		/// through as given.
		/// </summary>
		public bool Evaluate([Optional] IBaseScriptMethodProvider aMethodProvider, [Optional] IGlobalVariables aGlobalVariables)
		{
			return Expression.CallScript(aMethodProvider, aGlobalVariables);
		}

		protected override void CloneProperties(object aClone)
		{
			var clone = (Condition)aClone;
			// Localization keys and overrides are written straight into the clone's fields,
			// bypassing the setters, so no notification or localization lookup happens for them.
			// The other properties go through the clone's setters, and each of those reports a
			// change on the clone.
			clone.mLocaKey_DisplayName = mLocaKey_DisplayName;
			clone.mOverwritten_DisplayName = mOverwritten_DisplayName;
			clone.mLocaKey_Text = mLocaKey_Text;
			clone.mOverwritten_Text = mOverwritten_Text;
			clone.ExternalId = ExternalId;
			clone.Position = Position;
			clone.ZIndex = ZIndex;
			clone.Size = Size;
			clone.ShortId = ShortId;
			// The expression is cloned only when one is present; otherwise the clone keeps its own
			// wrapper untouched.
			if (Expression != null)
				clone.Expression = (Articy.Unity.ArticyScriptCondition)Expression.CloneObject();
			clone.Color = Color;
			// Each pin is cloned into a fresh list, so the clone's pins are separate objects from
			// this node's pins.
			var inpinsList = new List<InputPin>();
			for (int i = 0; i < InputPins.Count; i++)
				inpinsList.Add((InputPin)InputPins[i].CloneObject());
			clone.InputPins = inpinsList;
			var outpinsList = new List<OutputPin>();
			for (int i = 0; i < OutputPins.Count; i++)
				outpinsList.Add((OutputPin)OutputPins[i].CloneObject());
			clone.OutputPins = outpinsList;

			// Base-class state is copied last, after all properties declared here.
			base.CloneProperties(clone);
		}

		public override bool IsLocalizedPropertyOverwritten(string aProperty)
		{
			// Only DisplayName and Text can be overridden here, and only a non-empty override
			// counts. For example, after DisplayName = "" the answer for "DisplayName" comes from
			// the base class.
			if (aProperty == "DisplayName" && mOverwritten_DisplayName != string.Empty)
				return true;
			if (aProperty == "Text" && mOverwritten_Text != string.Empty)
				return true;

			return base.IsLocalizedPropertyOverwritten(aProperty);
		}

		public override void setProp(string aProperty, object aValue)
		{
			// String properties go through Convert.ToString, which turns a null object into
			// string.Empty, so setProp("Text", null) clears the override. ZIndex uses
			// Convert.ToSingle, so a boxed int 3 becomes 3f. The remaining properties are cast
			// directly; ShortId needs a boxed uint, and a boxed int such as 5 throws
			// InvalidCastException. Unmatched names go to the base class.
			if (aProperty == "DisplayName")
				DisplayName = System.Convert.ToString(aValue);
			else if (aProperty == "Text")
				Text = System.Convert.ToString(aValue);
			else if (aProperty == "ExternalId")
				ExternalId = System.Convert.ToString(aValue);
			else if (aProperty == "Position")
				Position = (UnityEngine.Vector2)aValue;
			else if (aProperty == "ZIndex")
				ZIndex = System.Convert.ToSingle(aValue);
			else if (aProperty == "Size")
				Size = (UnityEngine.Vector2)aValue;
			else if (aProperty == "ShortId")
				ShortId = (uint)aValue;
			else if (aProperty == "Expression")
				Expression = (Articy.Unity.ArticyScriptCondition)aValue;
			else if (aProperty == "Color")
				Color = (UnityEngine.Color)aValue;
			else if (aProperty == "InputPins")
				InputPins = (System.Collections.Generic.List<InputPin>)aValue;
			else if (aProperty == "OutputPins")
				OutputPins = (System.Collections.Generic.List<OutputPin>)aValue;
			else base.setProp(aProperty, aValue);
		}

		public override Articy.Unity.Interfaces.ScriptDataProxy getProp(string aProperty)
		{
			// DisplayName and Text come back resolved (the override or the localized string),
			// never as the key. Each match is wrapped in a new ScriptDataProxy, and unmatched
			// names are answered by the base class.
			if (aProperty == "DisplayName")
				return new Articy.Unity.Interfaces.ScriptDataProxy(DisplayName);
			if (aProperty == "Text")
				return new Articy.Unity.Interfaces.ScriptDataProxy(Text);
			if (aProperty == "ExternalId")
				return new Articy.Unity.Interfaces.ScriptDataProxy(ExternalId);
			if (aProperty == "Position")
				return new Articy.Unity.Interfaces.ScriptDataProxy(Position);
			if (aProperty == "ZIndex")
				return new Articy.Unity.Interfaces.ScriptDataProxy(ZIndex);
			if (aProperty == "Size")
				return new Articy.Unity.Interfaces.ScriptDataProxy(Size);
			if (aProperty == "ShortId")
				return new Articy.Unity.Interfaces.ScriptDataProxy(ShortId);
			if (aProperty == "Expression")
				return new Articy.Unity.Interfaces.ScriptDataProxy(Expression);
			if (aProperty == "Color")
				return new Articy.Unity.Interfaces.ScriptDataProxy(Color);
			if (aProperty == "InputPins")
				return new Articy.Unity.Interfaces.ScriptDataProxy(InputPins);
			if (aProperty == "OutputPins")
				return new Articy.Unity.Interfaces.ScriptDataProxy(OutputPins);

			return base.getProp(aProperty);
		}
	}
}
