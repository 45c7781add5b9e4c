// The global variables that articy:draft generates for the project: the variable sets read and written by ArticyScriptFragments and by name ("Set.Var").
using Articy.Unity;

namespace Articy.Pelvebex.GlobalVariables
{
    /// <summary>
    /// Holds one variable set for general state and one for each crew member, each built in the
    /// constructor with this object as its owner, so every set reads and writes through the same
    /// global store.
    /// </summary>
    public class ArticyGlobalVariables : BaseGlobalVariables
    {
        public GENERAL GENERAL { get; }
        public YUTANI YUTANI { get; }
        public THORNCROFT THORNCROFT { get; }
        public STUDWICK STUDWICK { get; }
        public SAITO SAITO { get; }

        /// <summary>
        /// The properties are get-only, so the constructor is the only place the sets can be
        /// assigned; a set added to the class needs a line here too.
        /// </summary>
        public ArticyGlobalVariables()
        {
            GENERAL = new GENERAL(this);
            YUTANI = new YUTANI(this);
            THORNCROFT = new THORNCROFT(this);
            STUDWICK = new STUDWICK(this);
            SAITO = new SAITO(this);
        }

        // What the imported database asset does on load: hands the generated variables and script methods to the runtime.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // ModuleInitializer makes this run once when the assembly loads, so the globals exist
            // before any fragment that reads them.
            ArticyDatabase.DefaultGlobalVariables = new ArticyGlobalVariables();
            ArticyScriptFragments fragments = new ArticyScriptFragments();
            // The fragments object is made with new rather than loaded by Unity's serializer, so
            // its after-load step is called by hand before the runtime gets it.
            fragments.OnAfterDeserialize();
            ArticyDatabase.ScriptFragments = fragments;
        }
    }

    public class GENERAL : ArticyVariableNamespace
    {
        public GENERAL(BaseGlobalVariables aOwner) : base(aOwner, "GENERAL")
        {
            // Each getter below reads its variable with the type of the default added here: 0
            // pairs with Get<int> and false with Get<bool>, so the two must stay matched when a
            // variable is added.
            Add("CURRENT_LEVEL", 0);
            Add("MULTIPLE_DIED_ON", 0);
            Add("FIRSTDEATH", false);
            Add("ONLY_ONE_ALIVE", false);
            Add("L4PUMPS1", false);
            Add("L4PUMPS2", false);
            Add("L7GAS1", false);
        }

        public int CURRENT_LEVEL
        {
            // The key string must equal the name given to Add exactly; a mismatch would look up a
            // variable this set never registered.
            get { return Get<int>("CURRENT_LEVEL"); }
            set { Set("CURRENT_LEVEL", value); }
        }

        public int MULTIPLE_DIED_ON
        {
            get { return Get<int>("MULTIPLE_DIED_ON"); }
            set { Set("MULTIPLE_DIED_ON", value); }
        }

        public bool FIRSTDEATH
        {
            get { return Get<bool>("FIRSTDEATH"); }
            set { Set("FIRSTDEATH", value); }
        }

        public bool ONLY_ONE_ALIVE
        {
            get { return Get<bool>("ONLY_ONE_ALIVE"); }
            set { Set("ONLY_ONE_ALIVE", value); }
        }

        public bool L4PUMPS1
        {
            get { return Get<bool>("L4PUMPS1"); }
            set { Set("L4PUMPS1", value); }
        }

        public bool L4PUMPS2
        {
            get { return Get<bool>("L4PUMPS2"); }
            set { Set("L4PUMPS2", value); }
        }

        public bool L7GAS1
        {
            get { return Get<bool>("L7GAS1"); }
            set { Set("L7GAS1", value); }
        }
    }

    // The variables that each crew member's set has: dead, and the barks (B) and objectives (O) done.
    public abstract class CharacterVariables : ArticyVariableNamespace
    {
        /// <summary>
        /// Every crew set gets the same nine flags, all false at the start, plus one counter whose
        /// name depends on the set.
        /// </summary>
        protected CharacterVariables(BaseGlobalVariables aOwner, string aName) : base(aOwner, aName)
        {
            Add("DEAD", false);
            Add("B1DONE", false);
            Add("B2DONE", false);
            Add("B3DONE", false);
            Add("B4DONE", false);
            Add("O1DONE", false);
            Add("O2DONE", false);
            Add("O3DONE", false);
            Add("O4DONE", false);
            // The counter's name is built from the set name, so "YUTANI" gives "YUTANI_DIED_ON",
            // which is the key the subclass property reads.
            Add(aName + "_DIED_ON", 0);
        }

        public bool DEAD
        {
            get { return Get<bool>("DEAD"); }
            set { Set("DEAD", value); }
        }

        public bool B1DONE
        {
            get { return Get<bool>("B1DONE"); }
            set { Set("B1DONE", value); }
        }

        public bool B2DONE
        {
            get { return Get<bool>("B2DONE"); }
            set { Set("B2DONE", value); }
        }

        public bool B3DONE
        {
            get { return Get<bool>("B3DONE"); }
            set { Set("B3DONE", value); }
        }

        public bool B4DONE
        {
            get { return Get<bool>("B4DONE"); }
            set { Set("B4DONE", value); }
        }

        public bool O1DONE
        {
            get { return Get<bool>("O1DONE"); }
            set { Set("O1DONE", value); }
        }

        public bool O2DONE
        {
            get { return Get<bool>("O2DONE"); }
            set { Set("O2DONE", value); }
        }

        public bool O3DONE
        {
            get { return Get<bool>("O3DONE"); }
            set { Set("O3DONE", value); }
        }

        public bool O4DONE
        {
            get { return Get<bool>("O4DONE"); }
            set { Set("O4DONE", value); }
        }
    }

    public class YUTANI : CharacterVariables
    {
        /// <summary>
        /// The string passed here is both the set's name and the prefix of its died-on counter, so
        /// it must match the key used in YUTANI_DIED_ON below.
        /// </summary>
        public YUTANI(BaseGlobalVariables aOwner) : base(aOwner, "YUTANI")
        {
        }

        public int YUTANI_DIED_ON
        {
            get { return Get<int>("YUTANI_DIED_ON"); }
            set { Set("YUTANI_DIED_ON", value); }
        }
    }

    public class THORNCROFT : CharacterVariables
    {
        public THORNCROFT(BaseGlobalVariables aOwner) : base(aOwner, "THORNCROFT")
        {
        }

        /// <summary>
        /// Reads the counter the base constructor added as "THORNCROFT" + "_DIED_ON"; changing the
        /// base string without this key would leave the property reading a name that was never
        /// added.
        /// </summary>
        public int THORNCROFT_DIED_ON
        {
            get { return Get<int>("THORNCROFT_DIED_ON"); }
            set { Set("THORNCROFT_DIED_ON", value); }
        }
    }

    public class STUDWICK : CharacterVariables
    {
        public STUDWICK(BaseGlobalVariables aOwner) : base(aOwner, "STUDWICK")
        {
        }

        public int STUDWICK_DIED_ON
        {
            get { return Get<int>("STUDWICK_DIED_ON"); }
            set { Set("STUDWICK_DIED_ON", value); }
        }
    }

    public class SAITO : CharacterVariables
    {
        public SAITO(BaseGlobalVariables aOwner) : base(aOwner, "SAITO")
        {
        }

        /// <summary>
        /// Same pattern as the other crew sets: the key is the set name "SAITO" joined with
        /// "_DIED_ON", an int that starts at 0.
        /// </summary>
        public int SAITO_DIED_ON
        {
            get { return Get<int>("SAITO_DIED_ON"); }
            set { Set("SAITO_DIED_ON", value); }
        }
    }
}
