/*
 * Holds an entity's data as Unity-serialized fields, each exposed through a property whose setter
 * reports old and new values to ArticyDatabase.ObjectNotifications. DisplayName and Text are
 * localizable: a non-empty override string wins, and otherwise the stored key is resolved through
 * ArticyDatabase.Localization on each read. Attachments live in a list wrapper, read with GetValue
 * and written with SetValue. setProp and getProp map property names onto these same properties.
 * CloneProperties copies every field into another Entity, with the attachment list copied by the
 * wrapper's own CustomClone, before calling the base class.
 */
namespace Articy.Pelvebex
{
  /// <summary>
  /// Adds attachments and a preview image to the shared set of color, display name, text, id,
  /// position, z-index and size properties.
  /// </summary>
  public class Entity : Articy.Unity.ArticyObject, Articy.Unity.Interfaces.IEntity, Articy.Unity.Interfaces.IPropertyProvider, Articy.Unity.Interfaces.IObjectWithColor, Articy.Unity.Interfaces.IObjectWithDisplayName, Articy.Unity.Interfaces.IObjectWithLocalizableDisplayName, Articy.Unity.Interfaces.IObjectWithPreviewImage, Articy.Unity.Interfaces.IObjectWithText, Articy.Unity.Interfaces.IObjectWithLocalizableText, Articy.Unity.Interfaces.IObjectWithAttachments, Articy.Unity.Interfaces.IObjectWithExternalId, Articy.Unity.Interfaces.IObjectWithShortId, Articy.Unity.Interfaces.IObjectWithPosition, Articy.Unity.Interfaces.IObjectWithZIndex, Articy.Unity.Interfaces.IObjectWithSize
  {
    [UnityEngine.SerializeField]
    private Articy.Unity.ArticyValueArticyModelList mAttachments = new Articy.Unity.ArticyValueArticyModelList();
    public System.Collections.Generic.List<Articy.Unity.ArticyObject> Attachments 
    {
      get { return ((System.Collections.Generic.List<Articy.Unity.ArticyObject>)mAttachments.GetValue()); }
      set 
      {
        var oldValue = mAttachments;
        // Writes into the existing wrapper instead of replacing the field.
        mAttachments.SetValue(value);
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "Attachments", oldValue.GetValue(), mAttachments.GetValue());
      }
    }
    /// <summary>
    /// Override for the display name; String.Empty means the name is read from mLocaKey_DisplayName
    /// through localization.
    /// </summary>
    [UnityEngine.SerializeField]
    private System.String mOverwritten_DisplayName = System.String.Empty;
    [UnityEngine.SerializeField]
    private System.String mLocaKey_DisplayName;
    public System.String LocaKey_DisplayName 
    {
      get { return mLocaKey_DisplayName; }
    }
    public System.String DisplayName 
    {
      get 
      {
        // Example: with the override set to "Guard", the getter returns "Guard". After the
        // override is set back to String.Empty, the localized key is used again.
        if (mOverwritten_DisplayName != System.String.Empty) 
        {
          return mOverwritten_DisplayName;
        }
        return Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_DisplayName);
      }
      set 
      {
        // Reads the effective name before overwriting it, so the change report carries the visible
        // old value, not the empty override field.
        var oldValue = this.DisplayName;
        mOverwritten_DisplayName = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "DisplayName", oldValue, mOverwritten_DisplayName);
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

    /// <summary>
    /// Same override-or-key scheme as the display name, for the entity's text.
    /// </summary>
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
        if (mOverwritten_Text != System.String.Empty) 
        {
          return mOverwritten_Text;
        }
        return Articy.Unity.ArticyDatabase.Localization.Localize(mLocaKey_Text);
      }
      set 
      {
        // Captures the visible, possibly localized, text before overwriting it, for the
        // notification.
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
    private Articy.Unity.PreviewImage mPreviewImage = new Articy.Unity.PreviewImage();
    public Articy.Unity.PreviewImage PreviewImage 
    {
      get { return mPreviewImage; }
      set 
      {
        var oldValue = mPreviewImage;
        mPreviewImage = value;
        Articy.Unity.ArticyDatabase.ObjectNotifications.ReportChanged(this.Id, this.InstanceId, "PreviewImage", oldValue, mPreviewImage);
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

    /// <summary>
    /// Fills aClone, which must be an Entity or the cast throws, with this entity's fields, then
    /// calls the base class last.
    /// </summary>
    protected override void CloneProperties(System.Object aClone)
    {
      var tClone = (Articy.Pelvebex.Entity)aClone;
      // The attachment wrapper copies itself into the clone's own wrapper through CustomClone,
      // rather than the clone being given this entity's wrapper.
      this.mAttachments.CustomClone(tClone.mAttachments);
      // Copies the keys and overrides directly. Using the DisplayName setter would turn the
      // resolved localized string into a fixed override on the clone.
      tClone.mLocaKey_DisplayName = this.mLocaKey_DisplayName;
      tClone.mOverwritten_DisplayName = this.mOverwritten_DisplayName;
      // Plain values go through the public setters, so each one raises a change notification for
      // the clone.
      tClone.Color = this.Color;
      tClone.mLocaKey_Text = this.mLocaKey_Text;
      tClone.mOverwritten_Text = this.mOverwritten_Text;
      tClone.ExternalId = this.ExternalId;
      tClone.Position = this.Position;
      tClone.ZIndex = this.ZIndex;
      tClone.Size = this.Size;
      tClone.PreviewImage = this.PreviewImage;
      tClone.ShortId = this.ShortId;
      base.CloneProperties(tClone);
    }

    /// <summary>
    /// Returns true only for "DisplayName" or "Text" with a non-empty override. Every other case is
    /// decided by the base class.
    /// </summary>
    public override System.Boolean IsLocalizedPropertyOverwritten(System.String aProperty)
    {
      if (aProperty == "DisplayName" && mOverwritten_DisplayName != System.String.Empty) 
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
    /// Assigns a property by its exact, case-sensitive name through the matching setter, so a
    /// notification is sent. Unknown names go to the base class.
    /// </summary>
    public override void setProp(System.String aProperty, System.Object aValue)
    {
      if(aProperty == "Attachments")
      {
        // The cast needs exactly a List of ArticyObject; any other list type throws
        // InvalidCastException.
        this.Attachments = ((System.Collections.Generic.List<Articy.Unity.ArticyObject>)aValue);
      }
      else if(aProperty == "DisplayName")
      {
        // Convert.ToString accepts any value; null becomes String.Empty, which clears the
        // override.
        this.DisplayName = System.Convert.ToString(aValue);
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
        // Convert.ToSingle accepts other numeric types, so 4 becomes 4.0f.
        this.ZIndex = System.Convert.ToSingle(aValue);
      }
      else if(aProperty == "Size")
      {
        this.Size = ((UnityEngine.Vector2)aValue);
      }
      else if(aProperty == "PreviewImage")
      {
        this.PreviewImage = ((Articy.Unity.PreviewImage)aValue);
      }
      else if(aProperty == "ShortId")
      {
        // An unboxing cast: only a boxed UInt32 works, and a boxed int throws
        // InvalidCastException.
        this.ShortId = ((System.UInt32)aValue);
      }
      else
      {
        base.setProp(aProperty, aValue);
      }
    }
    /// <summary>
    /// Returns the named property wrapped in a ScriptDataProxy. Text values come through the
    /// getters, so the proxy holds the override or the localized text.
    /// </summary>
    public override Articy.Unity.Interfaces.ScriptDataProxy getProp(System.String aProperty)
    {
      if(aProperty == "Attachments")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.Attachments);
      }
      else if(aProperty == "DisplayName")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.DisplayName);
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
      else if(aProperty == "PreviewImage")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.PreviewImage);
      }
      else if(aProperty == "ShortId")
      {
        return new Articy.Unity.Interfaces.ScriptDataProxy(this.ShortId);
      }
      // Names not matched above are resolved by the base class.
      return base.getProp(aProperty);
    }
  }
}
