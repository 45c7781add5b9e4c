// Stand-in for the articy:draft importer's global variables and script fragments base classes (the generated code of the game derives from them).
using System;
using System.Collections.Generic;
using Articy.Unity.Interfaces;
using UnityEngine;

namespace Articy.Unity
{
    public abstract class BaseGlobalVariables : IGlobalVariables
    {
        readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        Dictionary<string, object> variables = new Dictionary<string, object>();

        public bool IsInShadowState { get; internal set; }

        // Called with the full name ("Set.Var") and the new value when a variable changes (not while forecasting).
        public event Action<string, object> VariableChanged;

        public Dictionary<string, object> Variables
        {
            get { return new Dictionary<string, object>(variables); }
            set
            {
                ResetVariables();
                foreach (KeyValuePair<string, object> variable in value)
                {
                    if (defaults.ContainsKey(variable.Key))
                    {
                        SetVariableByString(variable.Key, variable.Value);
                    }
                }
            }
        }

        internal void AddVariable(string aName, object aDefault)
        {
            defaults[aName] = aDefault;
            variables[aName] = aDefault;
        }

        public T GetVariableByString<T>(string aName, bool aSuppressErrors = false)
        {
            if (variables.TryGetValue(aName, out object value))
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
            if (!aSuppressErrors)
            {
                Debug.LogError("Articy: unknown global variable " + aName);
            }
            return default(T);
        }

        public void SetVariableByString(string aName, object aValue)
        {
            if (!defaults.TryGetValue(aName, out object defaultValue))
            {
                Debug.LogError("Articy: unknown global variable " + aName);
                return;
            }
            object value = Convert.ChangeType(aValue, defaultValue.GetType());
            object oldValue = variables[aName];
            variables[aName] = value;
            if (!IsInShadowState && !Equals(oldValue, value))
            {
                VariableChanged?.Invoke(aName, value);
            }
        }

        public void ResetVariables()
        {
            foreach (KeyValuePair<string, object> variable in defaults)
            {
                SetVariableByString(variable.Key, variable.Value);
            }
        }

        internal Dictionary<string, object> Snapshot()
        {
            return new Dictionary<string, object>(variables);
        }

        internal void Restore(Dictionary<string, object> aSnapshot)
        {
            variables = aSnapshot;
        }
    }

    // A variable set of the generated global variables ("Set.Var").
    public abstract class ArticyVariableNamespace
    {
        readonly BaseGlobalVariables owner;
        readonly string prefix;

        protected ArticyVariableNamespace(BaseGlobalVariables aOwner, string aName)
        {
            owner = aOwner;
            prefix = aName + ".";
        }

        protected void Add(string aVariable, object aDefault)
        {
            owner.AddVariable(prefix + aVariable, aDefault);
        }

        protected T Get<T>(string aVariable)
        {
            return owner.GetVariableByString<T>(prefix + aVariable);
        }

        protected void Set(string aVariable, object aValue)
        {
            owner.SetVariableByString(prefix + aVariable, aValue);
        }
    }

    // The generated script methods of the conditions and instructions, called by their hash.
    public abstract class BaseScriptFragments
    {
        public abstract bool CallCondition(IGlobalVariables aGlobalVariables, int aHash, IBaseScriptMethodProvider aMethodProvider);

        public abstract void CallInstruction(IGlobalVariables aGlobalVariables, int aHash, IBaseScriptMethodProvider aMethodProvider);

        public virtual void OnBeforeSerialize()
        {
        }

        public virtual void OnAfterDeserialize()
        {
        }
    }
}
