// The MonoBehaviour base of the game's components: initialization, a GUID the BehaviorRegister and save system find it by, the MendelTools tools by name.
using UnityEngine;
using TalvaTix.UI;
using TalvaTix.Audio;
using TalvaTix.Utilities;
using TalvaTix.SaveData;

namespace TalvaTix
{
    /// <summary>
    /// Registration follows the component's lifetime. OnEnable adds it both as a behavior and as an
    /// enabled one, OnDisable removes only the enabled entry, and OnDestroy removes the behavior.
    /// Overrides must call base to keep this.
    /// </summary>
    public class ExtendedBehavior : MonoBehaviour
    {
        /// <summary>
        /// Serialized so the value is saved with the scene or prefab; nothing here creates it, and
        /// the setter only stores what it is given.
        /// </summary>
        [SerializeField]
        private string guid;

        /// <summary>
        /// Static and shared by every component. While it is true, the register calls are skipped,
        /// as are subclass handlers that check it.
        /// </summary>
        public static bool ApplicationQuitting { get; set; }

        public bool Initialized { get; protected set; }

        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        #region Initialization
        /// <summary>
        /// The base version only sets the flag. Overrides that do the work must set Initialized
        /// themselves, as SettingsMenuView and SurveilanceMenuView do.
        /// </summary>
        public virtual void Initialize()
        {
            Initialized = true;
        }

        /// <summary>
        /// Null and already-initialized behaviors are skipped, so repeated calls or unassigned
        /// fields have no effect. The flag is left to the behavior's own Initialize.
        /// </summary>
        public static void InitializeIfNotInitialized(ExtendedBehavior behavior)
        {
            if (behavior != null && !behavior.Initialized)
            {
                Debug.Log(LogText.System("Initializing " + behavior.GetType().Name));
                behavior.Initialize();
            }
        }
        #endregion

        #region Unity messages
        protected virtual void OnEnable()
        {
            // Skipped while quitting, and for the register component itself, so it does not
            // register with itself.
            if (ApplicationQuitting || this is BehaviorRegister)
                return;

            MendelTools.BehaviorRegister.RegisterBehavior(this);
            MendelTools.BehaviorRegister.RegisterEnabledBehavior(this);
        }

        protected virtual void OnDisable()
        {
            // Checks ContainsTool first, so a component disabled or destroyed after the register
            // tool is gone does not call into it.
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.ExtendedBehaviorRegister))
                MendelTools.BehaviorRegister.DeregisterEnabledBehavior(this);
        }

        protected virtual void OnDestroy()
        {
            if (!ApplicationQuitting && MendelTools.ContainsTool(MendelTools.GameTools.ExtendedBehaviorRegister))
                MendelTools.BehaviorRegister.DeregisterBehavior(this);
        }
        #endregion

        #region Component helpers
        // GetComponent on this object (or on target), with a warning when the component is missing
        public T FetchComponent<T>(GameObject target = null)
        {
            // A null target means this component's own GameObject, for all three fetchers.
            GameObject from = target != null ? target : gameObject;
            return Fetched(from.GetComponent<T>(), from, "");
        }

        public T FetchComponentInChildren<T>(GameObject target = null)
        {
            GameObject from = target != null ? target : gameObject;
            // Passes true, so components on inactive children are found as well.
            return Fetched(from.GetComponentInChildren<T>(true), from, " in children");
        }

        public T FetchComponentInParent<T>(GameObject target = null)
        {
            GameObject from = target != null ? target : gameObject;
            return Fetched(from.GetComponentInParent<T>(), from, " in parents");
        }

        /// <summary>
        /// Shared by the three fetchers. It warns with the GameObject's name, the type and where it
        /// looked, using this component as context, and returns the result unchanged, so callers
        /// still get null when nothing is found. Example: an object "Door01" with no Rigidbody in
        /// its children gives the text "Door01 has no Rigidbody in children".
        /// </summary>
        private T Fetched<T>(T component, GameObject from, string where)
        {
            if (component == null)
                Debug.LogWarning(LogText.System(from.name + " has no " + typeof(T).Name + where), this);
            return component;
        }
        #endregion

        #region Tools
        /// <summary>
        /// Static shortcuts so subclasses can write SceneLoader instead of MendelTools.SceneLoader.
        /// Each one reads MendelTools on every access, and nothing is cached here.
        /// </summary>
        protected static SceneLoader SceneLoader { get { return MendelTools.SceneLoader; } }
        protected static SaveSystem SaveSystem { get { return MendelTools.SaveSystem; } }
        protected static BehaviorRegister BehaviorRegister { get { return MendelTools.BehaviorRegister; } }
        protected static XenoCookies XenoCookies { get { return MendelTools.XenoCookies; } }
        protected static AchievementsTracker AchievementsTracker { get { return MendelTools.AchievementsTracker; } }
        protected static LoadingScreen LoadingScreen { get { return MendelTools.LoadingScreen; } }
        protected static GlobalGameSettings GlobalGameSettings { get { return MendelTools.GlobalGameSettings; } }
        protected static UIManager UIManager { get { return MendelTools.UIManager; } }
        protected static AudioManager AudioManager { get { return MendelTools.AudioManager; } }
        protected static GameViewController GameViewController { get { return MendelTools.GameViewController; } }
        protected static MenuViewController MenuViewController { get { return MendelTools.MenuViewController; } }
        protected static ActorTracker ActorTracker { get { return MendelTools.ActorTracker; } }
        protected static PowerSystem PowerSystem { get { return MendelTools.PowerSystem; } }
        protected static DebugConsole DebugConsole { get { return MendelTools.DebugConsole; } }
        protected static MonitorSystem MonitorSystem { get { return MendelTools.MonitorSystem; } }
        protected static PlaySession PlaySession { get { return MendelTools.PlaySession; } }
        protected static PlayerEvents PlayerEvents { get { return MendelTools.PlayerEvents; } }
        protected static NightFallSystem NightFallSystem { get { return MendelTools.NightFallSystem; } }
        protected static LockdownSystem LockdownSystem { get { return MendelTools.LockdownSystem; } }
        protected static LevelObjectiveSystem LevelObjectiveSystem { get { return MendelTools.LevelObjectiveSystem; } }
        protected static DialogPlayer DialogPlayer { get { return MendelTools.DialogPlayer; } }
        #endregion
    }
}
