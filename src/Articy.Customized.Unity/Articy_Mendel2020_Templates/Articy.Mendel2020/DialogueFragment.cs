/*
 * Holds one dialogue fragment's data as Unity-serialized fields. Each field is exposed through a
 * property whose setter reports the change to ArticyDatabase.ObjectNotifications. MenuText,
 * StageDirections and Text are localizable: a non-empty override string wins, and otherwise the
 * stored key is resolved through ArticyDatabase.Localization on every read. Speaker and the two
 * pin lists sit inside value wrappers that are read with GetValue and written with SetValue.
 * setProp and getProp reach these same properties by name, so changes made by name pass through
 * the setters and raise the same notifications. CloneProperties copies every field into another
 * instance before the base class copies its own.
 */
using System.Linq;

namespace Articy.Pelvebex
{
  /// <summary>
  /// Satisfies the pin-owner interfaces through GetInputPins and GetOutputPins, and the
  /// property-provider interface through setProp and getProp.
  /// </summary>
  public class DialogueFragment : Articy.Unity.ArticyObject, Articy.Unity.Interfaces.IDialogueFragment, Articy.Unity.Interfaces.IPropertyProvider, Articy.Unity.Interfaces.IInputPinsOwner, Articy.Unity.Interfaces.IOutputPinsOwner, Articy.Unity.Interfaces.IObjectWithColor, Articy.Unity.Interfaces.IObjectWithMenuText, Articy.Unity.Interfaces.IObjectWithLocalizableMenuText, Articy.Unity.Interfaces.IObjectWithSpeaker, Articy.Unity.Interfaces.IObjectWithStageDirections, Articy.Unity.Interfaces.IObjectWithLocalizableStageDirections, Articy.Unity.Interfaces.IObjectWithText, Articy.Unity.Interfaces.IObjectWithLocalizableText, Articy.Unity.Interfaces.IObjectWithExternalId, Articy.Unity.Interfaces.IObjectWithShortId, Articy.Unity.Interfaces.IObjectWithPosition, Articy.Unity.Interfaces.IObjectWithZIndex, Articy.Unity.Interfaces.IObjectWithSize
  {
    /// <summary>
    /// Override for the menu text. String.Empty means there is no override, so the getter falls
    /// back to the localization key.
    /// </summary>
    [UnityEngine.SerializeField]
    private System.String mOverwritten_MenuText = System.String.Empty;
    [UnityEngine.SerializeField]
    private System.String mLocaKey_MenuText;
    /// <summary>
    /// Returns the raw key without resolving it, for callers that do their own lookup.
    /// </summary>
    public System.String LocaKey_MenuText 
    {
      get { return mLocaKey_MenuText; }
    }
    public System.String MenuText 
    {
      get 
      {
        // Example: with the override set to "Yes", the getter returns "Yes" and never consults
        // localization. After the override is set back to String.Empty, the next read resolves
        // mLocaKey_MenuText again.
        if (mOverwritten_MenuText != System.String.Empty) 
        {
          return mOverwritten_MenuText;
        }
        return Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_MenuText);
      }
      set 
      {
        // Reads the effective text before it is overwritten, and that text is the localized one
        // when no override exists. The notification therefore carries what callers actually saw,
        // not the empty override field.
        var oldValue = this.MenuText;
        // Assigning String.Empty here removes the override instead of storing empty text.
        mOverwritten_MenuText = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "MenuText", oldValue, mOverwritten_MenuText);
      }
    }

    /// <summary>
    /// Same override-or-key scheme as the menu text. An empty string means the text comes from
    /// mLocaKey_StageDirections.
    /// </summary>
    [UnityEngine.SerializeField]
    private System.String mOverwritten_StageDirections = System.String.Empty;
    [UnityEngine.SerializeField]
    private System.String mLocaKey_StageDirections;
    public System.String LocaKey_StageDirections 
    {
      get { return mLocaKey_StageDirections; }
    }
    public System.String StageDirections 
    {
      get 
      {
        if (mOverwritten_StageDirections != System.String.Empty) 
        {
          return mOverwritten_StageDirections;
        }
        return Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_StageDirections);
      }
      set 
      {
        // Captures the effective, possibly localized, text so the change report shows the value
        // callers saw before the override.
        var oldValue = this.StageDirections;
        mOverwritten_StageDirections = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "StageDirections", oldValue, mOverwritten_StageDirections);
      }
    }

    [UnityEngine.SerializeField]
    private Articy.Unity.ArticyValueArticyObject mSpeaker = new Articy.Unity.ArticyValueArticyObject();
    public Articy.Unity.ArticyObject Speaker 
    {
      get { return mSpeaker.GetValue(); }
      set 
      {
        var oldValue = mSpeaker;
        // Writes into the existing wrapper instead of replacing it, so the serialized field keeps
        // the same wrapper object.
        mSpeaker.SetValue(value);
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Speaker", oldValue.GetValue(), mSpeaker.GetValue());
      }
    }

    [UnityEngine.SerializeField]
    private UnityEngine.Color mColor;
    public UnityEngine.Color Color 
    {
      get { return mColor; }
      set 
      {
        var oldValue = mColor;
        mColor = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Color", oldValue, mColor);
      }
    }

    [UnityEngine.SerializeField]
    private System.String mOverwritten_Text = System.String.Empty;
    [UnityEngine.SerializeField]
    private System.String mLocaKey_Text;
    public System.String LocaKey_Text 
    {
      get { return mLocaKey_Text; }
    }
    public System.String Text 
    {
      get 
      {
        // An empty override falls through to localization on every read, so a change of language
        // is picked up without touching this object.
        if (mOverwritten_Text != System.String.Empty) 
        {
          return mOverwritten_Text;
        }
        return Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_Text);
      }
      set 
      {
        // Reads the effective text before overwriting, for the same reason as MenuText: the
        // notification reports the visible old value.
        var oldValue = this.Text;
        mOverwritten_Text = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Text", oldValue, mOverwritten_Text);
      }
    }

    [UnityEngine.SerializeField]
    private System.String mExternalId;
    public System.String ExternalId 
    {
      get { return mExternalId; }
      set 
      {
        var oldValue = mExternalId;
        mExternalId = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "ExternalId", oldValue, mExternalId);
      }
    }

    [UnityEngine.SerializeField]
    private UnityEngine.Vector2 mPosition;
    public UnityEngine.Vector2 Position 
    {
      get { return mPosition; }
      set 
      {
        var oldValue = mPosition;
        mPosition = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Position", oldValue, mPosition);
      }
    }

    [UnityEngine.SerializeField]
    private System.Single mZIndex;
    public System.Single ZIndex 
    {
      get { return mZIndex; }
      set 
      {
        var oldValue = mZIndex;
        mZIndex = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "ZIndex", oldValue, mZIndex);
      }
    }

    [UnityEngine.SerializeField]
    private UnityEngine.Vector2 mSize;
    public UnityEngine.Vector2 Size 
    {
      get { return mSize; }
      set 
      {
        var oldValue = mSize;
        mSize = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Size", oldValue, mSize);
      }
    }

    [UnityEngine.SerializeField]
    private System.UInt32 mShortId;
    public System.UInt32 ShortId 
    {
      get { return mShortId; }
      set 
      {
        var oldValue = mShortId;
        mShortId = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "ShortId", oldValue, mShortId);
      }
    }

    [UnityEngine.SerializeField]
    private ArticyValueListInputPin mInputPins = new ArticyValueListInputPin();
    public System.Collections.Generic.List<Articy.Pelvebex.InputPin> InputPins 
    {
      get { return ((System.Collections.Generic.List<Articy.Pelvebex.InputPin>)mInputPins.GetValue()); }
      set 
      {
        var oldValue = mInputPins;
        mInputPins.SetValue(value);
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "InputPins", oldValue.GetValue(), mInputPins.GetValue());
      }
    }

    [UnityEngine.SerializeField]
    private ArticyValueListOutputPin mOutputPins = new ArticyValueListOutputPin();
    public System.Collections.Generic.List<Articy.Pelvebex.OutputPin> OutputPins 
    {
      get { return ((System.Collections.Generic.List<Articy.Pelvebex.OutputPin>)mOutputPins.GetValue()); }
      set 
      {
        var oldValue = mOutputPins;
        mOutputPins.SetValue(value);
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "OutputPins", oldValue.GetValue(), mOutputPins.GetValue());
      }
    }

    /// <summary>
    /// Builds a new list on each call. Adding to or removing from the result leaves InputPins
    /// unchanged, while the pin objects themselves are shared.
    /// </summary>
    public System.Collections.Generic.List<Articy.Unity.Interfaces.IInputPin> GetInputPins()
    {
      return this.InputPins.Cast<Articy.Unity.Interfaces.IInputPin>().ToList();
    }
    public System.Collections.Generic.List<Articy.Unity.Interfaces.IOutputPin> GetOutputPins()
    {
      return this.OutputPins.Cast<Articy.Unity.Interfaces.IOutputPin>().ToList();
    }

    /// <summary>
    /// Fills aClone, which must be a DialogueFragment or the cast below throws, with copies of this
    /// fragment's fields, then lets the base class copy its own.
    /// </summary>
    protected override void CloneProperties(System.Object aClone)
    {
      var tClone = (Articy.Pelvebex.DialogueFragment)aClone;
      // Copies the keys and overrides directly rather than through the text setters. Going through
      // a setter would resolve the localized string and store it in the clone as a permanent
      // override.
      tClone.mLocaKey_MenuText = this.mLocaKey_MenuText;
      tClone.mOverwritten_MenuText = this.mOverwritten_MenuText;
      tClone.mLocaKey_StageDirections = this.mLocaKey_StageDirections;
      tClone.mOverwritten_StageDirections = this.mOverwritten_StageDirections;
      // Clones the speaker wrapper rather than sharing it, so later changes to one fragment's
      // speaker wrapper do not reach the other.
      if(this.mSpeaker != null)
      {
        tClone.mSpeaker = ((Articy.Unity.ArticyValueArticyObject)this.mSpeaker.CloneObject());
      }
      // Plain values go through the public setters, so each assignment raises a change
      // notification for the clone.
      tClone.Color = this.Color;
      tClone.mLocaKey_Text = this.mLocaKey_Text;
      tClone.mOverwritten_Text = this.mOverwritten_Text;
      tClone.ExternalId = this.ExternalId;
      tClone.Position = this.Position;
      tClone.ZIndex = this.ZIndex;
      tClone.Size = this.Size;
      tClone.ShortId = this.ShortId;
      // Each pin is cloned one by one into a new list, so the clone never holds this fragment's
      // pin objects.
      var tClonedInputPins = new System.Collections.Generic.List<Articy.Pelvebex.InputPin>();
      for(int i = 0; i < this.InputPins.Count; i++)
      {
        tClonedInputPins.Add(((Articy.Pelvebex.InputPin)this.InputPins[i].CloneObject()));
      }
      tClone.InputPins = tClonedInputPins;
      var tClonedOutputPins = new System.Collections.Generic.List<Articy.Pelvebex.OutputPin>();
      for(int i = 0; i < this.OutputPins.Count; i++)
      {
        tClonedOutputPins.Add(((Articy.Pelvebex.OutputPin)this.OutputPins[i].CloneObject()));
      }
      tClone.OutputPins = tClonedOutputPins;
      // Runs last, after every field of this type has been copied.
      base.CloneProperties(tClone);
    }

    /// <summary>
    /// Returns true only when the name is MenuText, StageDirections or Text and that property's
    /// override is non-empty. For example, "Text" with an empty override, or any other name, is
    /// left to the base class.
    /// </summary>
    public override System.Boolean IsLocalizedPropertyOverwritten(System.String aProperty)
    {
      if (aProperty == "MenuText" && mOverwritten_MenuText != System.String.Empty) 
      {
        return true;
      }
      if (aProperty == "StageDirections" && mOverwritten_StageDirections != System.String.Empty) 
      {
        return true;
      }
      if (aProperty == "Text" && mOverwritten_Text != System.String.Empty) 
      {
        return true;
      }
      return base.IsLocalizedPropertyOverwritten(aProperty);
    }
    /// <summary>
    /// Sets a property by its exact, case-sensitive name through that property's setter, so a
    /// change notification is sent. Names not matched here go to the base class.
    /// </summary>
    public override void setProp(System.String aProperty, System.Object aValue)
    {
      if(aProperty == "MenuText")
      {
        // Convert.ToString accepts any value. A null value becomes String.Empty, which clears the
        // override.
        this.MenuText = System.Convert.ToString(aValue);
      }
      else if(aProperty == "StageDirections")
      {
        this.StageDirections = System.Convert.ToString(aValue);
      }
      else if(aProperty == "Speaker")
      {
        // A direct cast: a value of any other type throws InvalidCastException.
        this.Speaker = ((Articy.Unity.ArticyObject)aValue);
      }
      else if(aProperty == "Color")
      {
        this.Color = ((UnityEngine.Color)aValue);
      }
      else if(aProperty == "Text")
      {
        this.Text = System.Convert.ToString(aValue);
      }
      else if(aProperty == "ExternalId")
      {
        this.ExternalId = System.Convert.ToString(aValue);
      }
      else if(aProperty == "Position")
      {
        this.Position = ((UnityEngine.Vector2)aValue);
      }
      else if(aProperty == "ZIndex")
      {
        // Convert.ToSingle accepts other numeric types, so a boxed int 3 becomes 3.0f.
        this.ZIndex = System.Convert.ToSingle(aValue);
      }
      else if(aProperty == "Size")
      {
        this.Size = ((UnityEngine.Vector2)aValue);
      }
      else if(aProperty == "ShortId")
      {
        // An unboxing cast: the value must be a boxed UInt32, and a boxed int such as 5 throws
        // InvalidCastException.
        this.ShortId = ((System.UInt32)aValue);
      }
      else if(aProperty == "InputPins")
      {
        // The cast requires exactly a List of InputPin, not a list of the interface type.
        this.InputPins = ((System.Collections.Generic.List<Articy.Pelvebex.InputPin>)aValue);
      }
      else if(aProperty == "OutputPins")
      {
        this.OutputPins = ((System.Collections.Generic.List<Articy.Pelvebex.OutputPin>)aValue);
      }
      else
      {
        base.setProp(aProperty, aValue);
      }
    }
    /// <summary>
    /// Wraps the current value of the named property in a ScriptDataProxy. Text properties are read
    /// through their getters, so the proxy holds the override or the resolved text, never the key.
    /// </summary>
    public override Articy.Unity.Interfaces.ScriptDataProxy getProp(System.String aProperty)
    {
      if(aProperty == "MenuText")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.MenuText);
      }
      else if(aProperty == "StageDirections")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.StageDirections);
      }
      else if(aProperty == "Speaker")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Speaker);
      }
      else if(aProperty == "Color")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Color);
      }
      else if(aProperty == "Text")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Text);
      }
      else if(aProperty == "ExternalId")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.ExternalId);
      }
      else if(aProperty == "Position")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Position);
      }
      else if(aProperty == "ZIndex")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.ZIndex);
      }
      else if(aProperty == "Size")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Size);
      }
      else if(aProperty == "ShortId")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.ShortId);
      }
      else if(aProperty == "InputPins")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.InputPins);
      }
      else if(aProperty == "OutputPins")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.OutputPins);
      }
      // Names not matched above are looked up by the base class.
      return base.getProp(aProperty);
    }
  }
}
