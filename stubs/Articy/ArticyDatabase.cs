// Stand-in for Articy.Unity.ArticyDatabase and ArticyObject (articy:draft importer): the exported objects by id and technical name.
using System;
using System.Collections.Generic;
using System.Linq;
using Articy.Unity.Interfaces;
using Articy.Unity.Internationalization;
using Articy.Unity.ObjectDatabase;

namespace Articy.Unity
{
    public static class ArticyDatabase
    {
        static readonly List<ArticyObject> objects = new List<ArticyObject>();

        public static List<ArticyObject> Objects
        {
            get { return objects; }
        }

        // Set by the generated code of the game (its variable sets and script methods).
        public static BaseGlobalVariables DefaultGlobalVariables { get; set; }
        public static BaseScriptFragments ScriptFragments { get; set; }

        public static ArticyLocalizationManager Localization { get; } = new ArticyLocalizationManager();
        public static ObjectNotificationManager ObjectNotifications { get; } = new ObjectNotificationManager();

        public static void Register(ArticyObject aObject)
        {
            objects.RemoveAll(o => o.Id == aObject.Id);
            objects.Add(aObject);
        }

        public static ArticyObject GetObject(ulong aId)
        {
            return objects.FirstOrDefault(o => o.Id == aId);
        }

        public static ArticyObject GetObject(string aTechnicalName)
        {
            return objects.FirstOrDefault(o => o.TechnicalName == aTechnicalName);
        }

        public static T GetObject<T>(ulong aId) where T : ArticyObject
        {
            return GetObject(aId) as T;
        }

        public static T GetObject<T>(string aTechnicalName) where T : ArticyObject
        {
            return GetObject(aTechnicalName) as T;
        }

        public static List<T> GetAllOfType<T>()
        {
            return objects.OfType<T>().ToList();
        }
    }

    public class ArticyObject : UnityEngine.ScriptableObject, IPropertyProvider
    {
        public ulong Id { get; set; }
        public uint InstanceId { get; set; }
        public List<ArticyObject> Children { get; set; } = new List<ArticyObject>();

        public string TechnicalName
        {
            get { return name; }
            set { name = value; }
        }

        public object CloneObject()
        {
            ArticyObject clone = (ArticyObject)Activator.CreateInstance(GetType());
            CloneProperties(clone);
            return clone;
        }

        protected virtual void CloneProperties(object aClone)
        {
            ArticyObject clone = (ArticyObject)aClone;
            clone.Id = Id;
            clone.InstanceId = InstanceId;
            clone.TechnicalName = TechnicalName;
            clone.Children = new List<ArticyObject>(Children);
        }

        public virtual bool IsLocalizedPropertyOverwritten(string aProperty)
        {
            return false;
        }

        public virtual void setProp(string aProperty, object aValue)
        {
            throw new ArgumentException(GetType().Name + " has no property " + aProperty);
        }

        public virtual ScriptDataProxy getProp(string aProperty)
        {
            throw new ArgumentException(GetType().Name + " has no property " + aProperty);
        }
    }

    // A reference to an exported object, set in the inspector by its id.
    [Serializable]
    public class ArticyRef
    {
        public ulong id;

        public bool HasReference
        {
            get { return id != 0; }
        }

        public T GetObject<T>() where T : ArticyObject
        {
            return ArticyDatabase.GetObject<T>(id);
        }
    }

    // A connection from a pin to the pin of another object (an input pin, or the output pin of the parent).
    [Serializable]
    public class OutgoingConnection
    {
        public ArticyObject Target { get; set; }
        public ArticyObject TargetPin { get; set; }

        public OutgoingConnection()
        {
        }

        public OutgoingConnection(ArticyObject aTarget, ArticyObject aTargetPin)
        {
            Target = aTarget;
            TargetPin = aTargetPin;
        }
    }

    [Serializable]
    public class PreviewImage
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ArticyTypeConstraintAttribute : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, so nothing limits which objects a field accepts. In
        /// the articy:draft importer, the attribute on an ArticyRef field restricts the inspector's
        /// object picker to that type.
        /// </summary>
        public ArticyTypeConstraintAttribute(Type aType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ArticyCodeGenerationHashAttribute : Attribute
    {
        public ArticyCodeGenerationHashAttribute(long aHash)
        {
        }
    }
}

namespace Articy.Unity.ObjectDatabase
{
    public class ObjectNotificationManager
    {
        public event Action<ulong, uint, string, object, object> Changed;

        public void ReportChanged(ulong aId, uint aInstanceId, string aProperty, object aOldValue, object aNewValue)
        {
            Changed?.Invoke(aId, aInstanceId, aProperty, aOldValue, aNewValue);
        }
    }
}
