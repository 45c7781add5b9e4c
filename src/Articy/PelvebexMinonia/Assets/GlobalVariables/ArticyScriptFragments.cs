/*
 * Evaluates yes/no tests and applies flag writes on an ArticyGlobalVariables state, each as a
 * small method reached through an integer key. OnAfterDeserialize, the Unity serialization
 * callback, rebuilds two lookup tables from nothing: Conditions maps keys to the methods that
 * return bool, and Instructions maps keys to the void methods that set flags. CallCondition and
 * CallInstruction look a key up, copy the variables' IsInShadowState onto the provider's
 * IsCalledInForecast when a provider is given, cast the variables to ArticyGlobalVariables and run
 * the entry. The tables stay empty until OnAfterDeserialize has run, so before that every
 * condition reports true and every instruction does nothing.
 */
using System;
using System.Collections.Generic;
using Articy.Unity;
using Articy.Unity.Interfaces;
using Articy.Pelvebex.GlobalVariables;
using Articy.Pelvebex;

namespace Articy.Pelvebex.GlobalVariables
{
    /// <summary>
    /// Overrides CallCondition, CallInstruction and both serialization hooks of
    /// BaseScriptFragments; because the class implements Unity's ISerializationCallbackReceiver,
    /// Unity calls OnAfterDeserialize once the object has been loaded, and that call is what fills
    /// the tables.
    /// </summary>
    [ArticyCodeGenerationHash(636833258266763192)]
    public class ArticyScriptFragments : BaseScriptFragments, UnityEngine.ISerializationCallbackReceiver
    {
        /// <summary>
        /// Key-to-method table for conditions; the initializer gives an empty instance so
        /// CallCondition can run before any load, where every lookup misses and answers true.
        /// OnAfterDeserialize replaces this reference with a new, filled dictionary.
        /// </summary>
        private  Dictionary<int, Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>> Conditions = new Dictionary<int, Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>>();
        /// <summary>
        /// Key-to-method table for instructions, the void scripts that write flags; while it is
        /// empty, CallInstruction finds no key and returns without changing any variable.
        /// </summary>
        private  Dictionary<int, Action<ArticyGlobalVariables, IBaseScriptMethodProvider>> Instructions = new Dictionary<int, Action<ArticyGlobalVariables, IBaseScriptMethodProvider>>();
        /// <summary>
        /// Condition under key -883246269: true once STUDWICK.DEAD is set. Like every script in
        /// this class it reads only aGlobalVariablesState and ignores aMethodProvider, so a null
        /// provider has no effect on the result, while a null state throws NullReferenceException.
        /// Keys -171062513, 157710963 and -766999329 run the same test.
        /// </summary>
        public  bool Script_0x1000018000039A5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -870316975: the negation of the key -883246269 test just above, so for any state
        /// exactly one of the two is true.
        /// </summary>
        public  bool Script_0x1000018000039ACText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 311803260: true only while neither YUTANI nor THORNCROFT is dead. By De Morgan's law
        /// it is the exact negation of key 325656075 below, so exactly one of the two holds for any
        /// state; key 1631650479 repeats this test.
        /// </summary>
        public  bool Script_0x10000180000154CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			// Example: YUTANI.DEAD false, THORNCROFT.DEAD true gives !false && !true, that is true
			// && false, so false. With YUTANI.DEAD true the && stops at the left side and
			// THORNCROFT is not read.
			return !aGlobalVariablesState.YUTANI.DEAD && !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 325656075: true as soon as either YUTANI or THORNCROFT is dead, and also when both
        /// are. Key 663800471 runs this same test.
        /// </summary>
        public  bool Script_0x100001800001553Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.DEAD || aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -757647413: passes while YUTANI is alive and fails for good once YUTANI.DEAD is
        /// true, unless something outside this class clears the flag.
        /// </summary>
        public  bool Script_0x1000018000039EAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -743794598: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000039F1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -59452182: passes while SAITO.DEAD is false; key 182510320 below is its exact
        /// negation.
        /// </summary>
        public  bool Script_0x1000018000014FDText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 182510320: true once SAITO.DEAD is set; SAITO alone decides it, with no other set
        /// read.
        /// </summary>
        public  bool Script_0x100001800001503Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -171062513: same test as key -883246269, STUDWICK.DEAD; the two keys share the logic
        /// but are separate entries, so editing one method leaves the other unchanged.
        /// </summary>
        public  bool Script_0x100001B00000062Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -165521387: passes while STUDWICK.DEAD is false, the negation of key -171062513
        /// directly above.
        /// </summary>
        public  bool Script_0x100001B00000068Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -69475203: true if SAITO or STUDWICK or both are dead; it is the exact negation of
        /// key 174334341 below.
        /// </summary>
        public  bool Script_0x100001B0000009CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			// Example: SAITO.DEAD true stops the || at once, giving true without reading STUDWICK;
			// only when both flags are false is the result false.
			return aGlobalVariablesState.SAITO.DEAD || aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 157710963: a third entry with the STUDWICK.DEAD test, after keys -883246269 and
        /// -171062513.
        /// </summary>
        public  bool Script_0x100001B000000AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 174334341: true only while SAITO and STUDWICK are both alive. Example: SAITO.DEAD
        /// false, STUDWICK.DEAD true gives true &amp;&amp; false, so false, which is exactly when
        /// key -69475203 reports true.
        /// </summary>
        public  bool Script_0x100001B000000B4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD && !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 244521937: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000000DBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 304550802: passes while SAITO.DEAD is false, the same test as key -59452182.
        /// </summary>
        public  bool Script_0x100001B000000FEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 546513304: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B00000104Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 663800471: same either-dead test as key 325656075; with both YUTANI and THORNCROFT
        /// alive it returns false.
        /// </summary>
        public  bool Script_0x100001B00000147Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.DEAD || aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 730293983: passes while YUTANI.DEAD is false, and is the negation of key 743223277
        /// just below.
        /// </summary>
        public  bool Script_0x100001B0000016AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 743223277: true once YUTANI.DEAD is set.
        /// </summary>
        public  bool Script_0x100001B00000170Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 1631650479: same both-alive test as key 311803260 and the negation of key 663800471.
        /// </summary>
        public  bool Script_0x100001B00000271Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD && !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 1685078987: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000016EBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 1698008281: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000016F1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1703549407: true when at least one of the four DIED_ON counters equals 3. The
        /// per-set tests at keys -725324178, 1434196795, 1446202568 and 1459131862 each add the
        /// extra requirement MULTIPLE_DIED_ON != 3, so this check can pass while all of those fail.
        /// </summary>
        public  bool Script_0x1000018000016F7Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			// Example: only SAITO_DIED_ON is 3, so the first comparison is false, the second true,
			// and || stops there with true; THORNCROFT and YUTANI are not read. If no counter is
			// 3, all four comparisons run and the result is false.
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 3 || aGlobalVariablesState.SAITO.SAITO_DIED_ON == 3 || aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 3 || aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 3;
		}


        /// <summary>
        /// Key 1716478701: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000016FEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 1958441203: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001704Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -725324178: true when STUDWICK_DIED_ON is 3 but MULTIPLE_DIED_ON is not 3. Example:
        /// both equal 3 gives true &amp;&amp; !true, so false, and that state is taken by key
        /// 1464672988 instead; STUDWICK_DIED_ON 3 with MULTIPLE_DIED_ON 0 gives true.
        /// </summary>
        public  bool Script_0x1000018000039FEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 3 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 3);
		}


        /// <summary>
        /// Key 1434196795: the SAITO form of the same pattern, SAITO_DIED_ON 3 and MULTIPLE_DIED_ON
        /// not 3. If SAITO_DIED_ON is not 3 the &amp;&amp; stops and GENERAL is not read.
        /// </summary>
        public  bool Script_0x100001800003A04Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 3 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 3);
		}


        /// <summary>
        /// Key 1446202568: THORNCROFT_DIED_ON equal to 3 while MULTIPLE_DIED_ON is not 3.
        /// </summary>
        public  bool Script_0x100001800003A0AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 3 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 3);
		}


        /// <summary>
        /// Key 1459131862: YUTANI_DIED_ON equal to 3 while MULTIPLE_DIED_ON is not 3.
        /// </summary>
        public  bool Script_0x100001800003A10Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 3 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 3);
		}


        /// <summary>
        /// Key 1464672988: true when MULTIPLE_DIED_ON is 3. Whenever this holds, the four
        /// single-set tests above are all false, since each demands MULTIPLE_DIED_ON != 3; if none
        /// of the per-set counters is 3 either, all five are false together.
        /// </summary>
        public  bool Script_0x100001800003A16Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 3;
		}


        /// <summary>
        /// Key -1969230506: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001A30Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1963689380: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001A36Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Instruction under key -1151914421: sets GENERAL.L4PUMPS1 to true. Three more
        /// instructions perform the same write under other keys; running any of them once or many
        /// times leaves the flag true, and no method in this class sets it back to false.
        /// </summary>
        public  void Script_0x100001800001B0AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L4PUMPS1 = true;
		}


        /// <summary>
        /// Key -1138985127: same L4PUMPS1 write as key -1151914421, so either key gives the same
        /// effect.
        /// </summary>
        public  void Script_0x100001800001B10Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L4PUMPS1 = true;
		}


        /// <summary>
        /// Key -1131596959: a third entry writing true to L4PUMPS1.
        /// </summary>
        public  void Script_0x100001800001B18Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L4PUMPS1 = true;
		}


        /// <summary>
        /// Key -1118667665: a fourth entry writing true to L4PUMPS1; after any one of these four
        /// has run, key -594449967 below fails and key -582444194 passes.
        /// </summary>
        public  void Script_0x100001800001B1FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L4PUMPS1 = true;
		}


        /// <summary>
        /// Key -594449967: true until one of the four L4PUMPS1 instructions has run. Example: flag
        /// false gives true; after key -1138985127 runs the flag is true and this returns false for
        /// every later call.
        /// </summary>
        public  bool Script_0x100001800003CA9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.L4PUMPS1;
		}


        /// <summary>
        /// Key -582444194: the negation of key -594449967, so exactly one of the two holds for any
        /// state.
        /// </summary>
        public  bool Script_0x100001800003CAFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.L4PUMPS1;
		}


        /// <summary>
        /// Instruction under key -574132505: sets GENERAL.L4PUMPS2 to true; it is the one
        /// instruction here that touches this flag, and repeated calls leave it true.
        /// </summary>
        public  void Script_0x100001800003CB0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L4PUMPS2 = true;
		}


        /// <summary>
        /// Key -662448291: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001BADText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -649518997: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001BB3Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -643977871: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001BB9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -607037031: true when any of the four DIED_ON counters equals 4; the value-4
        /// counterpart of key 1703549407.
        /// </summary>
        public  bool Script_0x100001800001BCBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			// Example: STUDWICK_DIED_ON 4 makes the first comparison true and || returns at once;
			// with the counters at 0, 3, 5 and 6 every comparison fails and the result is false.
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 4 || aGlobalVariablesState.SAITO.SAITO_DIED_ON == 4 || aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 4 || aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 4;
		}


        /// <summary>
        /// Key -593184216: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001BD2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1610589306: SAITO_DIED_ON equal to 4 while MULTIPLE_DIED_ON is not 4. Example:
        /// SAITO_DIED_ON 4, MULTIPLE_DIED_ON 3 gives true &amp;&amp; !false, so true;
        /// MULTIPLE_DIED_ON only blocks this when it equals 4 exactly.
        /// </summary>
        public  bool Script_0x100001800003A69Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 4 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 4);
		}


        /// <summary>
        /// Key 1634600852: true when MULTIPLE_DIED_ON is 4; whenever it holds, keys 1610589306,
        /// 1647530146, 1661382961 and 1667847608 are all false.
        /// </summary>
        public  bool Script_0x100001800003A74Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 4;
		}


        /// <summary>
        /// Key 1647530146: STUDWICK_DIED_ON equal to 4 while MULTIPLE_DIED_ON is not 4.
        /// </summary>
        public  bool Script_0x100001800003A7BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 4 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 4);
		}


        /// <summary>
        /// Key 1661382961: THORNCROFT_DIED_ON equal to 4 while MULTIPLE_DIED_ON is not 4.
        /// </summary>
        public  bool Script_0x100001800003A82Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 4 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 4);
		}


        /// <summary>
        /// Key 1667847608: YUTANI_DIED_ON equal to 4 while MULTIPLE_DIED_ON is not 4.
        /// </summary>
        public  bool Script_0x100001800003A89Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 4 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 4);
		}


        /// <summary>
        /// Key -280110597: passes while SAITO.DEAD is false; this and the next three methods test
        /// the four sets one at a time, so any mix of them may pass together.
        /// </summary>
        public  bool Script_0x100001800001C00Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -274569471: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C06Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -262563698: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C0CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -249634404: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C12Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -207152438: passes while SAITO.DEAD is false; the start of another set of four
        /// single alive tests.
        /// </summary>
        public  bool Script_0x100001800001C2AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -194223144: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C30Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -188682018: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C36Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -176676245: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C3CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -78783019: passes while YUTANI.DEAD is false; this group of four lists the sets in
        /// the reverse order of the one above.
        /// </summary>
        public  bool Script_0x100001800001C71Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -73241893: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C77Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -61236120: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C7DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -48306826: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001C83Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 2000062752: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001EADText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 2014839088: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001EB5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 2026844861: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001EBBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 2057321054: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001ECDText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1708482532: true when any DIED_ON counter equals 5; the same shape as key 1703549407
        /// for 3 and key -607037031 for 4.
        /// </summary>
        public  bool Script_0x100001800003A9FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 5 || aGlobalVariablesState.SAITO.SAITO_DIED_ON == 5 || aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 5 || aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 5;
		}


        /// <summary>
        /// Key 1922739404: true when MULTIPLE_DIED_ON is 5, which makes the four per-set tests with
        /// value 5 below all false.
        /// </summary>
        public  bool Script_0x100001800003AA6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 5;
		}


        /// <summary>
        /// Key 1935668698: THORNCROFT_DIED_ON equal to 5 while MULTIPLE_DIED_ON is not 5. Example:
        /// THORNCROFT_DIED_ON 5, MULTIPLE_DIED_ON 5 gives false, and key 1922739404 answers for
        /// that state instead.
        /// </summary>
        public  bool Script_0x100001800003AADText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 5 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 5);
		}


        /// <summary>
        /// Key 1949521513: YUTANI_DIED_ON equal to 5 while MULTIPLE_DIED_ON is not 5.
        /// </summary>
        public  bool Script_0x100001800003AB4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 5 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 5);
		}


        /// <summary>
        /// Key 1962450807: STUDWICK_DIED_ON equal to 5 while MULTIPLE_DIED_ON is not 5.
        /// </summary>
        public  bool Script_0x100001800003ABBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 5 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 5);
		}


        /// <summary>
        /// Key 1978150664: SAITO_DIED_ON equal to 5 while MULTIPLE_DIED_ON is not 5.
        /// </summary>
        public  bool Script_0x100001800003AC4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 5 && !(aGlobalVariablesState.GENERAL.MULTIPLE_DIED_ON == 5);
		}


        /// <summary>
        /// Key 1683295049: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001E6BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1696224343: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001E71Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 1701765469: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001E77Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 1713771242: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001E7DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -247724258: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000022A6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -235718485: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000022ACText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -222789191: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000022B2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -217248065: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000022B8Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -1413792904: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000003CEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -1400863610: passes while THORNCROFT.DEAD is false; key -1375928543 two methods
        /// below runs the same test.
        /// </summary>
        public  bool Script_0x100001B000003D4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1388857837: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000003DAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1375928543: a second THORNCROFT alive test in this group, identical in logic to key
        /// -1400863610.
        /// </summary>
        public  bool Script_0x100001B000003E0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1370387417: passes while YUTANI.DEAD is false, the same as key -1413792904.
        /// </summary>
        public  bool Script_0x100001B000003E6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -1345452350: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000003F2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1327905451: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000003FEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1085942949: passes while SAITO.DEAD is false, matching key -1327905451 just above.
        /// </summary>
        public  bool Script_0x100001B00000404Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 355334955: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002378Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 366417207: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000237DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 378422980: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002382Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 383040585: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002387Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 638855902: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000023A5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 649938154: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000023AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 654555759: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000023AFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 666561532: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000023B4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 52748942: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000027FFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 294711444: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002805Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 306717217: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000280BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 319646511: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002811Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Instruction under key -107934210: sets GENERAL.L7GAS1 to true. It is the first of four
        /// instructions with this identical write, so the flag ends up true whichever of them runs,
        /// and nothing in this class resets it.
        /// </summary>
        public  void Script_0x100001B00000539Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L7GAS1 = true;
		}


        /// <summary>
        /// Key -95928437: same L7GAS1 write as key -107934210.
        /// </summary>
        public  void Script_0x100001B0000053FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L7GAS1 = true;
		}


        /// <summary>
        /// Key -52522950: a third entry writing true to L7GAS1.
        /// </summary>
        public  void Script_0x100001B00000557Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L7GAS1 = true;
		}


        /// <summary>
        /// Key -40517177: a fourth entry writing true to L7GAS1; once any of the four runs, key
        /// -142848198 fails and key -137307072 passes.
        /// </summary>
        public  void Script_0x100001B0000055DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.GENERAL.L7GAS1 = true;
		}


        /// <summary>
        /// Key -142848198: true until an L7GAS1 instruction has run; it is the negation of key
        /// -137307072 below.
        /// </summary>
        public  bool Script_0x100001800003D22Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.L7GAS1;
		}


        /// <summary>
        /// Key -137307072: true once L7GAS1 has been set by any of keys -107934210, -95928437,
        /// -52522950 or -40517177.
        /// </summary>
        public  bool Script_0x100001800003D28Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.L7GAS1;
		}


        /// <summary>
        /// Key 416958446 is a once-only guard paired with the instruction at key 417881967 below:
        /// true while YUTANI.O1DONE is false. Example: flag false gives true; the instruction sets
        /// it true; every later check gives false, since nothing here clears the flag.
        /// </summary>
        public  bool Script_0x100001800000775Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.O1DONE;
		}


        /// <summary>
        /// Key 417881967: marks YUTANI.O1DONE as true, closing the guard at key 416958446; running
        /// it again leaves the same value.
        /// </summary>
        public  void Script_0x100001800000776Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.O1DONE = true;
		}


        /// <summary>
        /// Key 1623076872: guard that is true while YUTANI.O4DONE is false; the instruction at key
        /// 1630465040 closes it.
        /// </summary>
        public  bool Script_0x1000018000008B9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.O4DONE;
		}


        /// <summary>
        /// Key 1630465040: sets YUTANI.O4DONE to true, after which key 1623076872 returns false.
        /// </summary>
        public  void Script_0x1000018000008BAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.O4DONE = true;
		}


        /// <summary>
        /// Key 1635082645: guard that is true while YUTANI.O3DONE is false, paired with key
        /// 1643394334.
        /// </summary>
        public  bool Script_0x1000018000008BFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.O3DONE;
		}


        /// <summary>
        /// Key 1643394334: sets YUTANI.O3DONE to true, turning key 1635082645 false.
        /// </summary>
        public  void Script_0x1000018000008C0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.O3DONE = true;
		}


        /// <summary>
        /// Key 2081143288: guard that is true while YUTANI.B3DONE is false, paired with key
        /// 2088531456.
        /// </summary>
        public  bool Script_0x100001800000939Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.B3DONE;
		}


        /// <summary>
        /// Key 2088531456: sets YUTANI.B3DONE to true, turning key 2081143288 false.
        /// </summary>
        public  void Script_0x10000180000093AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.B3DONE = true;
		}


        /// <summary>
        /// Key 2118084128: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000094BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -2146406975: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000095DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -2100230925: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000978Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -2088225152: guard that is true while YUTANI.B2DONE is false, paired with the
        /// instruction at key -2087301631.
        /// </summary>
        public  bool Script_0x10000180000097EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.B2DONE;
		}


        /// <summary>
        /// Key -2087301631: sets YUTANI.B2DONE to true, so key -2088225152 fails from then on.
        /// </summary>
        public  void Script_0x10000180000097FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.B2DONE = true;
		}


        /// <summary>
        /// Key -2044819665: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000996Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1805627726: guard that is true while YUTANI.B1DONE is false, paired with key
        /// -1804704205.
        /// </summary>
        public  bool Script_0x1000018000009AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.B1DONE;
		}


        /// <summary>
        /// Key -1804704205: sets YUTANI.B1DONE to true, turning key -1805627726 false.
        /// </summary>
        public  void Script_0x1000018000009ABText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.YUTANI.B1DONE = true;
		}


        /// <summary>
        /// Key -453340566: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002751Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -447799440: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002757Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 446295096: true while GENERAL.FIRSTDEATH is false; no method in this class writes
        /// FIRSTDEATH, so within these scripts the result only follows that flag.
        /// </summary>
        public  bool Script_0x10000180000366BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1592267951: same FIRSTDEATH-not-set test as key 446295096.
        /// </summary>
        public  bool Script_0x100001B0000070EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1527688438: guard that is true while THORNCROFT.B2DONE is false, paired with key
        /// 1528611959.
        /// </summary>
        public  bool Script_0x100001800000B50Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.B2DONE;
		}


        /// <summary>
        /// Key 1528611959: sets THORNCROFT.B2DONE to true, closing the guard above for good within
        /// this class.
        /// </summary>
        public  void Script_0x100001800000B51Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.B2DONE = true;
		}


        /// <summary>
        /// Key 1533229564: guard that is true while THORNCROFT.B4DONE is false, paired with key
        /// 1534153085.
        /// </summary>
        public  bool Script_0x100001800000B56Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.B4DONE;
		}


        /// <summary>
        /// Key 1534153085: sets THORNCROFT.B4DONE to true.
        /// </summary>
        public  void Script_0x100001800000B57Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.B4DONE = true;
		}


        /// <summary>
        /// Key 1545235337: guard that is true while THORNCROFT.B3DONE is false, paired with key
        /// 1546158858.
        /// </summary>
        public  bool Script_0x100001800000B5CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.B3DONE;
		}


        /// <summary>
        /// Key 1546158858: sets THORNCROFT.B3DONE to true.
        /// </summary>
        public  void Script_0x100001800000B5DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.B3DONE = true;
		}


        /// <summary>
        /// Key 1605264202: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000B7FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1620040538: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000B87Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 1988525417: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000BE3Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 2006072316: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000BEFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -2004450512: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000C0DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1985980092: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000C19Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 383711690: guard that is true while THORNCROFT.O1DONE is false, paired with key
        /// 384635211; the THORNCROFT form of the YUTANI pair at keys 416958446 and 417881967.
        /// </summary>
        public  bool Script_0x100001800000760Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.O1DONE;
		}


        /// <summary>
        /// Key 384635211: sets THORNCROFT.O1DONE to true.
        /// </summary>
        public  void Script_0x100001800000761Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.O1DONE = true;
		}


        /// <summary>
        /// Key 706944040: guard that is true while THORNCROFT.O2DONE is false, paired with key
        /// 714332208.
        /// </summary>
        public  bool Script_0x1000018000007A9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.O2DONE;
		}


        /// <summary>
        /// Key 714332208: sets THORNCROFT.O2DONE to true.
        /// </summary>
        public  void Script_0x1000018000007AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.O2DONE = true;
		}


        /// <summary>
        /// Key 718949813: guard that is true while THORNCROFT.O3DONE is false, paired with key
        /// 727261502.
        /// </summary>
        public  bool Script_0x1000018000007AFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.O3DONE;
		}


        /// <summary>
        /// Key 727261502: sets THORNCROFT.O3DONE to true.
        /// </summary>
        public  void Script_0x1000018000007B0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.THORNCROFT.O3DONE = true;
		}


        /// <summary>
        /// Key 521100297: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x100001800003696Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1747419479: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x100001B00000763Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key -139924717: guard that is true while STUDWICK.B1DONE is false, paired with key
        /// -131613028.
        /// </summary>
        public  bool Script_0x1000018000006BFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.B1DONE;
		}


        /// <summary>
        /// Key -131613028: sets STUDWICK.B1DONE to true.
        /// </summary>
        public  void Script_0x1000018000006C0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.B1DONE = true;
		}


        /// <summary>
        /// Key -99289793: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x1000018000006D4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1776340825: guard that is true while STUDWICK.B3DONE is false, paired with key
        /// -1775417304.
        /// </summary>
        public  bool Script_0x100001800000C8CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.B3DONE;
		}


        /// <summary>
        /// Key -1775417304: sets STUDWICK.B3DONE to true.
        /// </summary>
        public  void Script_0x100001800000C8DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.B3DONE = true;
		}


        /// <summary>
        /// Key -1757870405: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000C98Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 39819648: guard that is true while STUDWICK.B2DONE is false, paired with key
        /// 40743169.
        /// </summary>
        public  bool Script_0x1000018000027F8Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.B2DONE;
		}


        /// <summary>
        /// Key 40743169: sets STUDWICK.B2DONE to true.
        /// </summary>
        public  void Script_0x1000018000027F9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.B2DONE = true;
		}


        /// <summary>
        /// Key 1365995804: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000296BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1441724526: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002997Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 401258589: guard that is true while STUDWICK.O1DONE is false, paired with key
        /// 402182110.
        /// </summary>
        public  bool Script_0x10000180000076CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.O1DONE;
		}


        /// <summary>
        /// Key 402182110: sets STUDWICK.O1DONE to true.
        /// </summary>
        public  void Script_0x10000180000076DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.O1DONE = true;
		}


        /// <summary>
        /// Key 472369706: guard that is true while STUDWICK.O2DONE is false, paired with key
        /// 473293227.
        /// </summary>
        public  bool Script_0x100001800000793Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.O2DONE;
		}


        /// <summary>
        /// Key 473293227: sets STUDWICK.O2DONE to true.
        /// </summary>
        public  void Script_0x100001800000794Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.O2DONE = true;
		}


        /// <summary>
        /// Key 486222521: guard that is true while STUDWICK.O3DONE is false, paired with key
        /// 487146042.
        /// </summary>
        public  bool Script_0x10000180000079BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.O3DONE;
		}


        /// <summary>
        /// Key 487146042: sets STUDWICK.O3DONE to true.
        /// </summary>
        public  void Script_0x10000180000079CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.STUDWICK.O3DONE = true;
		}


        /// <summary>
        /// Key 487853541: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x100001800003681Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1658761463: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x100001B00000730Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1175759980: guard that is true while SAITO.B1DONE is false, paired with key
        /// 1176683501.
        /// </summary>
        public  bool Script_0x100001B000006A4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.B1DONE;
		}


        /// <summary>
        /// Key 1176683501: sets SAITO.B1DONE to true.
        /// </summary>
        public  void Script_0x100001B000006A5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.B1DONE = true;
		}


        /// <summary>
        /// Key 1187765753: guard that is true while SAITO.B2DONE is false, paired with key
        /// 1188689274.
        /// </summary>
        public  bool Script_0x100001B000006AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.B2DONE;
		}


        /// <summary>
        /// Key 1188689274: sets SAITO.B2DONE to true.
        /// </summary>
        public  void Script_0x100001B000006ABText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.B2DONE = true;
		}


        /// <summary>
        /// Key 1200695047: guard that is true while SAITO.B3DONE is false, paired with key
        /// 1201618568.
        /// </summary>
        public  bool Script_0x100001B000006B0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.B3DONE;
		}


        /// <summary>
        /// Key 1201618568: sets SAITO.B3DONE to true.
        /// </summary>
        public  void Script_0x100001B000006B1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.B3DONE = true;
		}


        /// <summary>
        /// Key 1246871097: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000006CCText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -74962727: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002A89Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 204864136: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002AB2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 210405262: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002AB8Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 389252816: guard that is true while SAITO.O1DONE is false, paired with key
        /// 390176337.
        /// </summary>
        public  bool Script_0x100001800000766Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.O1DONE;
		}


        /// <summary>
        /// Key 390176337: sets SAITO.O1DONE to true.
        /// </summary>
        public  void Script_0x100001800000767Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.O1DONE = true;
		}


        /// <summary>
        /// Key 731879107: guard that is true while SAITO.O2DONE is false, paired with key
        /// 732802628.
        /// </summary>
        public  bool Script_0x1000018000007B5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.O2DONE;
		}


        /// <summary>
        /// Key 732802628: sets SAITO.O2DONE to true.
        /// </summary>
        public  void Script_0x1000018000007B6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.O2DONE = true;
		}


        /// <summary>
        /// Key 756814174: guard that is true while SAITO.O3DONE is false, paired with key
        /// 757737695.
        /// </summary>
        public  bool Script_0x1000018000007C1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.O3DONE;
		}


        /// <summary>
        /// Key 757737695: sets SAITO.O3DONE to true.
        /// </summary>
        public  void Script_0x1000018000007C2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			aGlobalVariablesState.SAITO.O3DONE = true;
		}


        /// <summary>
        /// Key 760292236: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x1000018000036AAText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 1819454117: true while GENERAL.FIRSTDEATH is false.
        /// </summary>
        public  bool Script_0x100001B0000078CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.FIRSTDEATH;
		}


        /// <summary>
        /// Key 2060493098: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000007A1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 2066034224: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000007A7Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -2145816182: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000007D4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -2132886888: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000007DBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -2114416468: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000007E7Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -2101487174: passes while YUTANI.DEAD is false, the same test as key -2114416468.
        /// </summary>
        public  bool Script_0x100001B000007EEText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -241448923: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000E07Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -188808226: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000E22Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -173108369: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000E2CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -157408512: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000E35Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 332981139: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000ED9Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 344986912: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000EDFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 371769021: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000EEDText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 384698315: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000EF3Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 646054758: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000F07Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 658060531: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000F0DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 672836867: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000F15Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 684842640: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000F1BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -459931421: true only when GENERAL.CURRENT_LEVEL is exactly 4; this and the next
        /// three keys test 4, 5, 6 and 3, so at most one of them holds, and none does for any other
        /// value.
        /// </summary>
        public  bool Script_0x10000180000193EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 4;
		}


        /// <summary>
        /// Key -447002127: true only when CURRENT_LEVEL is 5.
        /// </summary>
        public  bool Script_0x100001800001944Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 5;
		}


        /// <summary>
        /// Key -434996354: true only when CURRENT_LEVEL is 6.
        /// </summary>
        public  bool Script_0x10000180000194AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 6;
		}


        /// <summary>
        /// Key -422067060: true only when CURRENT_LEVEL is 3.
        /// </summary>
        public  bool Script_0x100001800001950Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 3;
		}


        /// <summary>
        /// Key -416525934: true when YUTANI_DIED_ON is 4, with no MULTIPLE_DIED_ON check, unlike
        /// key 1667847608, so it also passes when MULTIPLE_DIED_ON is 4.
        /// </summary>
        public  bool Script_0x100001800001956Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 4;
		}


        /// <summary>
        /// Key -404520161: true when THORNCROFT_DIED_ON is 4, whatever MULTIPLE_DIED_ON holds.
        /// </summary>
        public  bool Script_0x10000180000195CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 4;
		}


        /// <summary>
        /// Key -391590867: true when STUDWICK_DIED_ON is 4.
        /// </summary>
        public  bool Script_0x100001800001962Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 4;
		}


        /// <summary>
        /// Key -386049741: true when SAITO_DIED_ON is 4.
        /// </summary>
        public  bool Script_0x100001800001968Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 4;
		}


        /// <summary>
        /// Key -375891010: true when THORNCROFT_DIED_ON is 3; several of these plain counter tests
        /// can pass together when two counters share a value.
        /// </summary>
        public  bool Script_0x10000180000196CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 3;
		}


        /// <summary>
        /// Key -363885237: true when STUDWICK_DIED_ON is 3.
        /// </summary>
        public  bool Script_0x100001800001971Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 3;
		}


        /// <summary>
        /// Key -359267632: true when SAITO_DIED_ON is 3.
        /// </summary>
        public  bool Script_0x100001800001976Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 3;
		}


        /// <summary>
        /// Key -348185380: true when YUTANI_DIED_ON is 3.
        /// </summary>
        public  bool Script_0x10000180000197BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 3;
		}


        /// <summary>
        /// Key -332485523: true when THORNCROFT_DIED_ON is 6; no MULTIPLE_DIED_ON test or
        /// any-counter test uses 6 in this class.
        /// </summary>
        public  bool Script_0x100001800001984Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 6;
		}


        /// <summary>
        /// Key -327867918: true when STUDWICK_DIED_ON is 6.
        /// </summary>
        public  bool Script_0x100001800001989Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 6;
		}


        /// <summary>
        /// Key -316785666: true when SAITO_DIED_ON is 6.
        /// </summary>
        public  bool Script_0x10000180000198EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 6;
		}


        /// <summary>
        /// Key -304779893: true when YUTANI_DIED_ON is 6.
        /// </summary>
        public  bool Script_0x100001800001993Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 6;
		}


        /// <summary>
        /// Key -290003557: true when THORNCROFT_DIED_ON is 5.
        /// </summary>
        public  bool Script_0x10000180000199CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.THORNCROFT_DIED_ON == 5;
		}


        /// <summary>
        /// Key -77593727: true when STUDWICK_DIED_ON is 5.
        /// </summary>
        public  bool Script_0x1000018000019A1Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.STUDWICK_DIED_ON == 5;
		}


        /// <summary>
        /// Key -72976122: true when SAITO_DIED_ON is 5.
        /// </summary>
        public  bool Script_0x1000018000019A6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.SAITO_DIED_ON == 5;
		}


        /// <summary>
        /// Key -61893870: true when YUTANI_DIED_ON is 5.
        /// </summary>
        public  bool Script_0x1000018000019ABText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.YUTANI_DIED_ON == 5;
		}


        /// <summary>
        /// Key -1128029083: true while GENERAL.ONLY_ONE_ALIVE is false; keys -1061535571 and
        /// -1001506706 repeat it, and key -901374459 is its negation.
        /// </summary>
        public  bool Script_0x100001800000D08Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.ONLY_ONE_ALIVE;
		}


        /// <summary>
        /// Key -1061535571: same ONLY_ONE_ALIVE-not-set test as key -1128029083.
        /// </summary>
        public  bool Script_0x100001800000D2BText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.ONLY_ONE_ALIVE;
		}


        /// <summary>
        /// Key -1001506706: a third ONLY_ONE_ALIVE-not-set test.
        /// </summary>
        public  bool Script_0x100001800000D4EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.GENERAL.ONLY_ONE_ALIVE;
		}


        /// <summary>
        /// Key -1193207095: CURRENT_LEVEL equal to 4, the same test as key -459931421.
        /// </summary>
        public  bool Script_0x100001800001892Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 4;
		}


        /// <summary>
        /// Key -1187665969: CURRENT_LEVEL equal to 5, the same test as key -447002127.
        /// </summary>
        public  bool Script_0x100001800001898Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 5;
		}


        /// <summary>
        /// Key -901374459: true when GENERAL.ONLY_ONE_ALIVE is set; the flag is read as stored and
        /// not derived from the four DEAD flags here.
        /// </summary>
        public  bool Script_0x1000018000018C8Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.ONLY_ONE_ALIVE;
		}


        /// <summary>
        /// Key -876439392: CURRENT_LEVEL equal to 6.
        /// </summary>
        public  bool Script_0x1000018000018D4Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 6;
		}


        /// <summary>
        /// Key -1700679060: true once THORNCROFT.DEAD is set.
        /// </summary>
        public  bool Script_0x100001B0000084EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1184430821: true only when both SAITO and STUDWICK are dead. Example: SAITO.DEAD
        /// false stops the &amp;&amp; at once with false; key -859351429 gives the same result with
        /// the operands swapped.
        /// </summary>
        public  bool Script_0x100001B000008FFText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.DEAD && aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -942468319: true only when both THORNCROFT and YUTANI are dead; key -783622707 is
        /// the same test in the other order.
        /// </summary>
        public  bool Script_0x100001B00000905Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.THORNCROFT.DEAD && aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -926768462: true once SAITO.DEAD is set.
        /// </summary>
        public  bool Script_0x100001B0000090FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -859351429: both STUDWICK and SAITO dead; the swapped order only changes which flag
        /// is read first, since &amp;&amp; is commutative for plain bools.
        /// </summary>
        public  bool Script_0x100001B00000932Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.DEAD && aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -843651572: true once YUTANI.DEAD is set.
        /// </summary>
        public  bool Script_0x100001B0000093CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -783622707: both YUTANI and THORNCROFT dead, matching key -942468319.
        /// </summary>
        public  bool Script_0x100001B0000095FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.YUTANI.DEAD && aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -766999329: true once STUDWICK.DEAD is set.
        /// </summary>
        public  bool Script_0x100001B00000969Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 462792266: true when ONLY_ONE_ALIVE is set, the same test as key -901374459.
        /// </summary>
        public  bool Script_0x100001800002861Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.ONLY_ONE_ALIVE;
		}


        /// <summary>
        /// Key 491421417: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002871Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 496962543: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002877Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 508968316: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000287DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key 521897610: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800002883Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 1519958040: true only when none of the four sets is marked dead. Example: SAITO
        /// alive, STUDWICK dead gives true &amp;&amp; false, and the &amp;&amp; stops there, so
        /// THORNCROFT and YUTANI are not read.
        /// </summary>
        public  bool Script_0x100001800002C20Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD && !aGlobalVariablesState.STUDWICK.DEAD && !aGlobalVariablesState.THORNCROFT.DEAD && !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key 1182935979: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800003269Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key 1194941752: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000326FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key 744655483: true when GENERAL.FIRSTDEATH is set and CURRENT_LEVEL is anything but 7.
        /// Example: FIRSTDEATH true with CURRENT_LEVEL 7 gives true &amp;&amp; !true, so false;
        /// with FIRSTDEATH false the &amp;&amp; stops and CURRENT_LEVEL is not read. The next seven
        /// methods repeat this test under their own keys.
        /// </summary>
        public  bool Script_0x100001800003E22Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 779749281: same FIRSTDEATH-and-not-level-7 test as key 744655483.
        /// </summary>
        public  bool Script_0x100001800003E39Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 808378432: same FIRSTDEATH-and-not-level-7 test.
        /// </summary>
        public  bool Script_0x100001800003E49Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 828695894: same FIRSTDEATH-and-not-level-7 test.
        /// </summary>
        public  bool Script_0x100001800003E50Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 773284634: same FIRSTDEATH-and-not-level-7 test.
        /// </summary>
        public  bool Script_0x100001800003E32Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 848089835: same FIRSTDEATH-and-not-level-7 test.
        /// </summary>
        public  bool Script_0x100001800003E5EText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 864713213: same FIRSTDEATH-and-not-level-7 test.
        /// </summary>
        public  bool Script_0x100001800003E68Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key 877642507: the last of the eight identical FIRSTDEATH-and-not-level-7 tests;
        /// changing one of them leaves the other seven as they are.
        /// </summary>
        public  bool Script_0x100001800003E6FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return aGlobalVariablesState.GENERAL.FIRSTDEATH && !(aGlobalVariablesState.GENERAL.CURRENT_LEVEL == 7);
		}


        /// <summary>
        /// Key -1391232568: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000CF2Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1387538484: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000CF6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1135417251: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D00Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -1131723167: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D04Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1102170495: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D15Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -1098476411: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D19Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1075388386: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D23Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1071694302: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D27Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1042141630: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D38Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1031982899: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D3CText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1015359521: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D46Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -1005200790: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800000D4AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -562442252: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001903Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -557824647: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001908Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -546742395: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x10000180000190DText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -534736622: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001800001912Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1728384690: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B0000083FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -1717302438: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B00000843Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -1687749766: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B00000854Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -697735254: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B0000098FText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -684805960: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B00000995Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -673723708: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B0000099AText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -460390357: passes while YUTANI.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000009A0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Key -454849231: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000009A6Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -443766979: passes while SAITO.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000009ABText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.SAITO.DEAD;
		}


        /// <summary>
        /// Key -427143601: passes while STUDWICK.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000009B5Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.STUDWICK.DEAD;
		}


        /// <summary>
        /// Key -415137828: passes while THORNCROFT.DEAD is false.
        /// </summary>
        public  bool Script_0x100001B000009BBText(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.THORNCROFT.DEAD;
		}


        /// <summary>
        /// Key -403132055: passes while YUTANI.DEAD is false; this is the last script method,
        /// registered by the final Add in OnAfterDeserialize.
        /// </summary>
        public  bool Script_0x100001B000009C0Text(ArticyGlobalVariables aGlobalVariablesState, IBaseScriptMethodProvider aMethodProvider)
		{
			return !aGlobalVariablesState.YUTANI.DEAD;
		}


        /// <summary>
        /// Writes nothing because the two tables are never stored: OnAfterDeserialize rebuilds them
        /// entirely from the methods above, so there is nothing to prepare before Unity serializes
        /// the object.
        /// </summary>
        public override void OnBeforeSerialize()
        {
        }

        /// <summary>
        /// Rebuilds both tables each time Unity finishes loading this object. Order matters only in
        /// one respect: the dictionaries must be assigned before the first Add. The order of the
        /// Adds after that does not affect lookups, and Conditions and Instructions Adds may be
        /// interleaved freely.
        /// </summary>
        public override void OnAfterDeserialize()
        {
            // A new instance, rather than adding into the old one, means a second deserialization
            // starts from an empty table; adding into a filled table would throw on the first key
            // already present.
            Conditions = new Dictionary<int, Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>>();
            // The same fresh start for the instruction table, so its keys never collide with those
            // left from an earlier load.
            Instructions = new Dictionary<int, Action<ArticyGlobalVariables, IBaseScriptMethodProvider>>();
            // Dictionary.Add throws ArgumentException on a key already present, so each key may
            // appear only once per table; a repeated key would stop this method at that line and
            // leave every later entry unregistered. The Func type must match a bool method and the
            // Action type a void method, or the code does not compile.
            Conditions.Add(-883246269, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000039A5Text));
            Conditions.Add(-870316975, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000039ACText));
            Conditions.Add(311803260, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000154CText));
            Conditions.Add(325656075, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001553Text));
            Conditions.Add(-757647413, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000039EAText));
            Conditions.Add(-743794598, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000039F1Text));
            Conditions.Add(-59452182, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000014FDText));
            Conditions.Add(182510320, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001503Text));
            Conditions.Add(-171062513, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000062Text));
            Conditions.Add(-165521387, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000068Text));
            Conditions.Add(-69475203, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000009CText));
            Conditions.Add(157710963, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000000AAText));
            Conditions.Add(174334341, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000000B4Text));
            Conditions.Add(244521937, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000000DBText));
            Conditions.Add(304550802, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000000FEText));
            Conditions.Add(546513304, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000104Text));
            Conditions.Add(663800471, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000147Text));
            Conditions.Add(730293983, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000016AText));
            Conditions.Add(743223277, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000170Text));
            Conditions.Add(1631650479, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000271Text));
            Conditions.Add(1685078987, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000016EBText));
            Conditions.Add(1698008281, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000016F1Text));
            Conditions.Add(1703549407, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000016F7Text));
            Conditions.Add(1716478701, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000016FEText));
            Conditions.Add(1958441203, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001704Text));
            Conditions.Add(-725324178, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000039FEText));
            Conditions.Add(1434196795, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A04Text));
            Conditions.Add(1446202568, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A0AText));
            Conditions.Add(1459131862, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A10Text));
            Conditions.Add(1464672988, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A16Text));
            Conditions.Add(-1969230506, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001A30Text));
            Conditions.Add(-1963689380, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001A36Text));
            // The first Instructions entries: four keys that all reach methods writing true to
            // GENERAL.L4PUMPS1. Keys live in separate tables, so a number used here could also
            // appear in Conditions without a clash.
            Instructions.Add(-1151914421, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800001B0AText));
            Instructions.Add(-1138985127, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800001B10Text));
            Instructions.Add(-1131596959, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800001B18Text));
            Instructions.Add(-1118667665, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800001B1FText));
            Conditions.Add(-594449967, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003CA9Text));
            Conditions.Add(-582444194, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003CAFText));
            // The only entry that writes L4PUMPS2; its key sits between the L4PUMPS1 condition
            // keys because the Adds follow the order of the method list.
            Instructions.Add(-574132505, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800003CB0Text));
            Conditions.Add(-662448291, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001BADText));
            Conditions.Add(-649518997, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001BB3Text));
            Conditions.Add(-643977871, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001BB9Text));
            Conditions.Add(-607037031, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001BCBText));
            Conditions.Add(-593184216, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001BD2Text));
            Conditions.Add(1610589306, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A69Text));
            Conditions.Add(1634600852, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A74Text));
            Conditions.Add(1647530146, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A7BText));
            Conditions.Add(1661382961, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A82Text));
            Conditions.Add(1667847608, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A89Text));
            Conditions.Add(-280110597, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C00Text));
            Conditions.Add(-274569471, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C06Text));
            Conditions.Add(-262563698, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C0CText));
            Conditions.Add(-249634404, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C12Text));
            Conditions.Add(-207152438, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C2AText));
            Conditions.Add(-194223144, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C30Text));
            Conditions.Add(-188682018, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C36Text));
            Conditions.Add(-176676245, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C3CText));
            Conditions.Add(-78783019, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C71Text));
            Conditions.Add(-73241893, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C77Text));
            Conditions.Add(-61236120, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C7DText));
            Conditions.Add(-48306826, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001C83Text));
            Conditions.Add(2000062752, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001EADText));
            Conditions.Add(2014839088, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001EB5Text));
            Conditions.Add(2026844861, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001EBBText));
            Conditions.Add(2057321054, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001ECDText));
            // Keys for the value-5 counter tests; the any-counter check and the MULTIPLE_DIED_ON
            // check register here next to the four per-set checks that exclude the multiple case.
            Conditions.Add(1708482532, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003A9FText));
            Conditions.Add(1922739404, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003AA6Text));
            Conditions.Add(1935668698, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003AADText));
            Conditions.Add(1949521513, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003AB4Text));
            Conditions.Add(1962450807, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003ABBText));
            Conditions.Add(1978150664, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003AC4Text));
            Conditions.Add(1683295049, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001E6BText));
            Conditions.Add(1696224343, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001E71Text));
            Conditions.Add(1701765469, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001E77Text));
            Conditions.Add(1713771242, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001E7DText));
            Conditions.Add(-247724258, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000022A6Text));
            Conditions.Add(-235718485, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000022ACText));
            Conditions.Add(-222789191, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000022B2Text));
            Conditions.Add(-217248065, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000022B8Text));
            Conditions.Add(-1413792904, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003CEText));
            Conditions.Add(-1400863610, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003D4Text));
            Conditions.Add(-1388857837, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003DAText));
            Conditions.Add(-1375928543, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003E0Text));
            Conditions.Add(-1370387417, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003E6Text));
            Conditions.Add(-1345452350, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003F2Text));
            Conditions.Add(-1327905451, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000003FEText));
            Conditions.Add(-1085942949, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000404Text));
            Conditions.Add(355334955, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002378Text));
            Conditions.Add(366417207, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000237DText));
            Conditions.Add(378422980, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002382Text));
            Conditions.Add(383040585, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002387Text));
            Conditions.Add(638855902, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000023A5Text));
            Conditions.Add(649938154, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000023AAText));
            Conditions.Add(654555759, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000023AFText));
            Conditions.Add(666561532, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000023B4Text));
            Conditions.Add(52748942, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000027FFText));
            Conditions.Add(294711444, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002805Text));
            Conditions.Add(306717217, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000280BText));
            Conditions.Add(319646511, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002811Text));
            // Four instruction keys, each writing true to L7GAS1, followed by the two conditions
            // that read that flag.
            Instructions.Add(-107934210, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B00000539Text));
            Instructions.Add(-95928437, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B0000053FText));
            Instructions.Add(-52522950, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B00000557Text));
            Instructions.Add(-40517177, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B0000055DText));
            Conditions.Add(-142848198, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003D22Text));
            Conditions.Add(-137307072, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003D28Text));
            // From here the YUTANI, THORNCROFT, STUDWICK and SAITO guards and the instructions
            // that close them are added in pairs, each guard key directly before its instruction
            // key.
            Conditions.Add(416958446, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000775Text));
            Instructions.Add(417881967, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000776Text));
            Conditions.Add(1623076872, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000008B9Text));
            Instructions.Add(1630465040, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000008BAText));
            Conditions.Add(1635082645, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000008BFText));
            Instructions.Add(1643394334, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000008C0Text));
            Conditions.Add(2081143288, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000939Text));
            Instructions.Add(2088531456, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x10000180000093AText));
            Conditions.Add(2118084128, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000094BText));
            Conditions.Add(-2146406975, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000095DText));
            Conditions.Add(-2100230925, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000978Text));
            Conditions.Add(-2088225152, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000097EText));
            Instructions.Add(-2087301631, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x10000180000097FText));
            Conditions.Add(-2044819665, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000996Text));
            Conditions.Add(-1805627726, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000009AAText));
            Instructions.Add(-1804704205, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000009ABText));
            Conditions.Add(-453340566, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002751Text));
            Conditions.Add(-447799440, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002757Text));
            Conditions.Add(446295096, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000366BText));
            Conditions.Add(1592267951, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000070EText));
            Conditions.Add(1527688438, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000B50Text));
            Instructions.Add(1528611959, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000B51Text));
            Conditions.Add(1533229564, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000B56Text));
            Instructions.Add(1534153085, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000B57Text));
            Conditions.Add(1545235337, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000B5CText));
            Instructions.Add(1546158858, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000B5DText));
            Conditions.Add(1605264202, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000B7FText));
            Conditions.Add(1620040538, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000B87Text));
            Conditions.Add(1988525417, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000BE3Text));
            Conditions.Add(2006072316, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000BEFText));
            Conditions.Add(-2004450512, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000C0DText));
            Conditions.Add(-1985980092, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000C19Text));
            Conditions.Add(383711690, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000760Text));
            Instructions.Add(384635211, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000761Text));
            Conditions.Add(706944040, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000007A9Text));
            Instructions.Add(714332208, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000007AAText));
            Conditions.Add(718949813, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000007AFText));
            Instructions.Add(727261502, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000007B0Text));
            Conditions.Add(521100297, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003696Text));
            Conditions.Add(1747419479, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000763Text));
            Conditions.Add(-139924717, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000006BFText));
            Instructions.Add(-131613028, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000006C0Text));
            Conditions.Add(-99289793, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000006D4Text));
            Conditions.Add(-1776340825, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000C8CText));
            Instructions.Add(-1775417304, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000C8DText));
            Conditions.Add(-1757870405, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000C98Text));
            Conditions.Add(39819648, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000027F8Text));
            Instructions.Add(40743169, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000027F9Text));
            Conditions.Add(1365995804, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000296BText));
            Conditions.Add(1441724526, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002997Text));
            Conditions.Add(401258589, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000076CText));
            Instructions.Add(402182110, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x10000180000076DText));
            Conditions.Add(472369706, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000793Text));
            Instructions.Add(473293227, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000794Text));
            Conditions.Add(486222521, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000079BText));
            Instructions.Add(487146042, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x10000180000079CText));
            Conditions.Add(487853541, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003681Text));
            Conditions.Add(1658761463, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000730Text));
            Conditions.Add(1175759980, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000006A4Text));
            Instructions.Add(1176683501, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B000006A5Text));
            Conditions.Add(1187765753, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000006AAText));
            Instructions.Add(1188689274, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B000006ABText));
            Conditions.Add(1200695047, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000006B0Text));
            Instructions.Add(1201618568, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001B000006B1Text));
            Conditions.Add(1246871097, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000006CCText));
            Conditions.Add(-74962727, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002A89Text));
            Conditions.Add(204864136, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002AB2Text));
            Conditions.Add(210405262, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002AB8Text));
            Conditions.Add(389252816, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000766Text));
            Instructions.Add(390176337, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x100001800000767Text));
            Conditions.Add(731879107, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000007B5Text));
            Instructions.Add(732802628, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000007B6Text));
            Conditions.Add(756814174, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000007C1Text));
            Instructions.Add(757737695, new Action<ArticyGlobalVariables, IBaseScriptMethodProvider>(Script_0x1000018000007C2Text));
            Conditions.Add(760292236, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000036AAText));
            Conditions.Add(1819454117, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000078CText));
            Conditions.Add(2060493098, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007A1Text));
            Conditions.Add(2066034224, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007A7Text));
            Conditions.Add(-2145816182, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007D4Text));
            Conditions.Add(-2132886888, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007DBText));
            Conditions.Add(-2114416468, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007E7Text));
            Conditions.Add(-2101487174, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000007EEText));
            Conditions.Add(-241448923, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000E07Text));
            Conditions.Add(-188808226, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000E22Text));
            Conditions.Add(-173108369, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000E2CText));
            Conditions.Add(-157408512, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000E35Text));
            Conditions.Add(332981139, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000ED9Text));
            Conditions.Add(344986912, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000EDFText));
            Conditions.Add(371769021, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000EEDText));
            Conditions.Add(384698315, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000EF3Text));
            Conditions.Add(646054758, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000F07Text));
            Conditions.Add(658060531, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000F0DText));
            Conditions.Add(672836867, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000F15Text));
            Conditions.Add(684842640, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000F1BText));
            Conditions.Add(-459931421, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000193EText));
            Conditions.Add(-447002127, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001944Text));
            Conditions.Add(-434996354, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000194AText));
            Conditions.Add(-422067060, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001950Text));
            Conditions.Add(-416525934, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001956Text));
            Conditions.Add(-404520161, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000195CText));
            Conditions.Add(-391590867, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001962Text));
            Conditions.Add(-386049741, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001968Text));
            Conditions.Add(-375891010, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000196CText));
            Conditions.Add(-363885237, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001971Text));
            Conditions.Add(-359267632, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001976Text));
            Conditions.Add(-348185380, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000197BText));
            Conditions.Add(-332485523, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001984Text));
            Conditions.Add(-327867918, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001989Text));
            Conditions.Add(-316785666, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000198EText));
            Conditions.Add(-304779893, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001993Text));
            Conditions.Add(-290003557, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000199CText));
            Conditions.Add(-77593727, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000019A1Text));
            Conditions.Add(-72976122, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000019A6Text));
            Conditions.Add(-61893870, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000019ABText));
            Conditions.Add(-1128029083, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D08Text));
            Conditions.Add(-1061535571, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D2BText));
            Conditions.Add(-1001506706, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D4EText));
            Conditions.Add(-1193207095, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001892Text));
            Conditions.Add(-1187665969, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001898Text));
            Conditions.Add(-901374459, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000018C8Text));
            Conditions.Add(-876439392, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x1000018000018D4Text));
            Conditions.Add(-1700679060, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000084EText));
            Conditions.Add(-1184430821, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000008FFText));
            Conditions.Add(-942468319, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000905Text));
            Conditions.Add(-926768462, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000090FText));
            Conditions.Add(-859351429, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000932Text));
            Conditions.Add(-843651572, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000093CText));
            Conditions.Add(-783622707, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000095FText));
            Conditions.Add(-766999329, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000969Text));
            Conditions.Add(462792266, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002861Text));
            Conditions.Add(491421417, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002871Text));
            Conditions.Add(496962543, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002877Text));
            Conditions.Add(508968316, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000287DText));
            Conditions.Add(521897610, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002883Text));
            Conditions.Add(1519958040, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800002C20Text));
            Conditions.Add(1182935979, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003269Text));
            Conditions.Add(1194941752, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000326FText));
            // The eight identical FIRSTDEATH-and-not-level-7 conditions; each needs its own
            // distinct key even though the logic is shared.
            Conditions.Add(744655483, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E22Text));
            Conditions.Add(779749281, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E39Text));
            Conditions.Add(808378432, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E49Text));
            Conditions.Add(828695894, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E50Text));
            Conditions.Add(773284634, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E32Text));
            Conditions.Add(848089835, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E5EText));
            Conditions.Add(864713213, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E68Text));
            Conditions.Add(877642507, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800003E6FText));
            Conditions.Add(-1391232568, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000CF2Text));
            Conditions.Add(-1387538484, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000CF6Text));
            Conditions.Add(-1135417251, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D00Text));
            Conditions.Add(-1131723167, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D04Text));
            Conditions.Add(-1102170495, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D15Text));
            Conditions.Add(-1098476411, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D19Text));
            Conditions.Add(-1075388386, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D23Text));
            Conditions.Add(-1071694302, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D27Text));
            Conditions.Add(-1042141630, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D38Text));
            Conditions.Add(-1031982899, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D3CText));
            Conditions.Add(-1015359521, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D46Text));
            Conditions.Add(-1005200790, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800000D4AText));
            Conditions.Add(-562442252, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001903Text));
            Conditions.Add(-557824647, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001908Text));
            Conditions.Add(-546742395, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x10000180000190DText));
            Conditions.Add(-534736622, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001800001912Text));
            Conditions.Add(-1728384690, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000083FText));
            Conditions.Add(-1717302438, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000843Text));
            Conditions.Add(-1687749766, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000854Text));
            Conditions.Add(-697735254, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000098FText));
            Conditions.Add(-684805960, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B00000995Text));
            Conditions.Add(-673723708, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B0000099AText));
            Conditions.Add(-460390357, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009A0Text));
            Conditions.Add(-454849231, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009A6Text));
            Conditions.Add(-443766979, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009ABText));
            Conditions.Add(-427143601, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009B5Text));
            Conditions.Add(-415137828, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009BBText));
            // Final Add; once it has run, every script method in the class can be reached through
            // exactly one key.
            Conditions.Add(-403132055, new Func<ArticyGlobalVariables, IBaseScriptMethodProvider, bool>(Script_0x100001B000009C0Text));
        }

        /// <summary>
        /// Runs the instruction stored under aHash. An unknown key, including every key before
        /// OnAfterDeserialize has run, returns at once without touching the provider, so a missing
        /// registration silently drops the write. A non-null provider first gets IsCalledInForecast
        /// copied from aGlobalVariables.IsInShadowState; the variables are then cast to
        /// ArticyGlobalVariables, which throws InvalidCastException for any other IGlobalVariables
        /// implementation.
        /// </summary>
        public override void CallInstruction(IGlobalVariables aGlobalVariables, int aHash, IBaseScriptMethodProvider aMethodProvider)
        {
            // The key check comes first, so for an unknown key neither aGlobalVariables nor the
            // provider is read, and a null aGlobalVariables does not throw on this path.
            if (!Instructions.ContainsKey(aHash))
            {
                return;
            }
            // With a null provider this step is skipped and the script receives null, which none
            // of the scripts here reads. With a provider, the flag reflects the shadow state at
            // the time of this call and is overwritten on every call.
            if (aMethodProvider != null)
            {
                aMethodProvider.IsCalledInForecast = aGlobalVariables.IsInShadowState;
            }
            // Looks the key up again through the indexer; since ContainsKey has just confirmed it,
            // this lookup does not throw KeyNotFoundException. A null aGlobalVariables passes the
            // cast as null and then throws inside the script.
            Instructions[aHash]((ArticyGlobalVariables)aGlobalVariables, aMethodProvider);
        }

        /// <summary>
        /// Evaluates the condition stored under aHash and returns its result. An unknown key
        /// answers true, so an unregistered key, or any key before OnAfterDeserialize has filled
        /// the table, lets the check pass. Example: with an empty table, key 311803260 returns true
        /// even if YUTANI.DEAD is set, whereas after loading the same call returns false.
        /// </summary>
        public override bool CallCondition(IGlobalVariables aGlobalVariables, int aHash, IBaseScriptMethodProvider aMethodProvider)
        {
            // Returning true here, rather than false, is what makes a missing condition behave
            // like no condition at all; changing it would block every key that is not registered.
            if (!Conditions.ContainsKey(aHash))
            {
                return true;
            }
            // Same provider handling as CallInstruction: the forecast flag is copied from
            // IsInShadowState before the script runs, and the step is skipped when no provider is
            // given.
            if (aMethodProvider != null)
            {
                aMethodProvider.IsCalledInForecast = aGlobalVariables.IsInShadowState;
            }
            // The cast and the call match CallInstruction; the script's bool is returned
            // unchanged, and any exception from the cast or from a null state reaches the caller.
            return Conditions[aHash]((ArticyGlobalVariables)aGlobalVariables, aMethodProvider);
        }

    }
}
