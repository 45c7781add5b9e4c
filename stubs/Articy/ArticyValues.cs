// Stand-in for the articy:draft importer's value holders and pin scripts (conditions and instructions run through the generated script methods).
using System;
using System.Collections.Generic;
using Articy.Unity.Interfaces;
using Articy.Unity.Utils;

namespace Articy.Unity.Utils
{
    [Serializable]
    public class ArticyValue<T>
    {
        protected T mValue;

        public T GetValue()
        {
            return mValue;
        }

        public void SetValue(T aValue)
        {
            mValue = aValue;
        }
    }
}

namespace Articy.Unity
{
    [Serializable]
    public class ArticyValueArticyObject : ArticyValue<ArticyObject>
    {
        public object CloneObject()
        {
            ArticyValueArticyObject clone = new ArticyValueArticyObject();
            clone.SetValue(mValue);
            return clone;
        }
    }

    [Serializable]
    public class ArticyValueArticyModelList : ArticyValue<List<ArticyObject>>
    {
        public ArticyValueArticyModelList()
        {
            mValue = new List<ArticyObject>();
        }

        public void CustomClone(ArticyValueArticyModelList aTarget)
        {
            aTarget.SetValue(new List<ArticyObject>(mValue));
        }
    }

    [Serializable]
    public class ArticyValueArticyScriptCondition : ArticyValue<ArticyScriptCondition>
    {
        public ArticyValueArticyScriptCondition()
        {
            mValue = new ArticyScriptCondition();
        }
    }

    // The condition of an input pin or a Condition node: Hash is the key of its generated script method.
    [Serializable]
    public class ArticyScriptCondition
    {
        public string Expression { get; set; } = string.Empty;
        public int Hash { get; set; }

        public ArticyScriptCondition()
        {
        }

        public ArticyScriptCondition(int aHash, string aExpression)
        {
            Hash = aHash;
            Expression = aExpression;
        }

        public bool CallScript(IBaseScriptMethodProvider aMethodProvider = null, IGlobalVariables aGlobalVariables = null)
        {
            BaseScriptFragments fragments = ArticyDatabase.ScriptFragments;
            return fragments == null || fragments.CallCondition(aGlobalVariables ?? ArticyDatabase.DefaultGlobalVariables, Hash, aMethodProvider);
        }

        public object CloneObject()
        {
            return new ArticyScriptCondition(Hash, Expression);
        }
    }

    // The instruction of an output pin: Hash is the key of its generated script method.
    [Serializable]
    public class ArticyScriptInstruction
    {
        public string Expression { get; set; } = string.Empty;
        public int Hash { get; set; }

        public ArticyScriptInstruction()
        {
        }

        public ArticyScriptInstruction(int aHash, string aExpression)
        {
            Hash = aHash;
            Expression = aExpression;
        }

        public void CallScript(IBaseScriptMethodProvider aMethodProvider = null, IGlobalVariables aGlobalVariables = null)
        {
            BaseScriptFragments fragments = ArticyDatabase.ScriptFragments;
            if (fragments != null)
            {
                fragments.CallInstruction(aGlobalVariables ?? ArticyDatabase.DefaultGlobalVariables, Hash, aMethodProvider);
            }
        }

        public object CloneObject()
        {
            return new ArticyScriptInstruction(Hash, Expression);
        }
    }
}
