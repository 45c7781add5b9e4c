/*
 * Gives the rest of the game one static place to reach its shared services, storing each in
 * ToolBox under the integer value of a GameTools member. Most getters create their service on
 * first access: they check ToolBox, build the object, register it, then read it back through the
 * same cast. Later calls therefore return the same instance until ClearTools. Components are hung
 * under PersistentGameObject, which lives in a separately created scene, so first touching any of
 * them also creates that scene and object. UIManager and AudioManager are only read here and must
 * be registered elsewhere through RegisterTool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using TalvaTix;
using TalvaTix.UI;
using TalvaTix.Audio;
using TalvaTix.Utilities;
using TalvaTix.Mobile;
using TalvaTix.SaveData;

public static class MendelTools
{
    /// <summary>
    /// Each member's integer value is its ToolBox key, assigned by position from zero
    /// (PersistentGameObject is 0, TouchControls 1, AchievementsTracker 24), so inserting or
    /// reordering members shifts the key of every member after it.
    /// </summary>
    public enum GameTools
    {
        PersistentGameObject,
        TouchControls,
        GameManager,
        SceneLoader,
        PersistentScene,
        UIManager,
        LoadingScreen,
        PowerSystem,
        MonitorSystem,
        GameViewController,
        PlaySession,
        AudioManager,
        ActorTracker,
        DialogPlayer,
        NightFallSystem,
        LockdownSystem,
        GlobalGameSettings,
        LevelObjectiveSystem,
        DebugConsole,
        SaveSystem,
        ExtendedBehaviorRegister,
        PlayerEvents,
        MenuViewController,
        XenoCookies,
        AchievementsTracker
    }

    /// <summary>
    /// Stores the tool under the key's integer value; this is the only route by which the UIManager
    /// and AudioManager getters ever have something to return. What happens when the key is already
    /// taken is left to ToolBox.
    /// </summary>
    public static void RegisterTool(GameTools key, object tool)
    {
        ToolBox.RegisterTool((int)key, tool);
    }

    /// <summary>
    /// Lets callers test for a tool without triggering the lazy creation the getters perform.
    /// </summary>
    public static bool ContainsTool(GameTools key)
    {
        return ToolBox.ContainsTool((int)key);
    }

    /// <summary>
    /// Casts whatever ToolBox holds for the key to T; a stored object of another type throws
    /// InvalidCastException, and Scene, being a struct, comes back as an unboxed copy.
    /// </summary>
    private static T GetTool<T>(GameTools key)
    {
        return (T)ToolBox.GetTool((int)key);
    }

    #region Private Tools
    /// <summary>
    /// Root object under which most services are parented, so destroying it in ClearTools takes all
    /// of those children with it.
    /// </summary>
    public static GameObject PersistentGameObject
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.PersistentGameObject))
            {
                Debug.Log(LogText.System("Creating persistent GameObject"));

                GameObject persistentGameObject = new GameObject("PersistentGameObject");
                // A new GameObject lands in the active scene first; moving it keeps it apart from
                // whichever scene is active. Reading PersistentScene here also creates that scene
                // if it does not exist yet.
                SceneManager.MoveGameObjectToScene(persistentGameObject, PersistentScene);
                RegisterTool(GameTools.PersistentGameObject, persistentGameObject);
            }
            return GetTool<GameObject>(GameTools.PersistentGameObject);
        }
    }

    public static Scene PersistentScene
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.PersistentScene))
            {
                Debug.Log(LogText.System("Creating persistent scene"));

                //find persistent scene if it exists and create a new one if not
                Scene persistentScene = SceneManager.GetSceneByName("PERSISTENT_SCENE");
                // GetSceneByName returns a scene whose isLoaded is false when no loaded scene has
                // that name, so a new empty scene is created only in that case. If one is still
                // loaded after ClearTools dropped the cached handle, it is reused rather than
                // duplicated.
                if (!persistentScene.isLoaded)
                    persistentScene = SceneManager.CreateScene("PERSISTENT_SCENE");

                // The Scene struct is stored boxed; every read through GetTool unboxes a fresh
                // copy.
                RegisterTool(GameTools.PersistentScene, persistentScene);
            }
            return GetTool<Scene>(GameTools.PersistentScene);
        }
    }

    /// <summary>
    /// Lives on its own child object; the service type is MendelControls although the key and
    /// object name are TouchControls.
    /// </summary>
    public static MendelControls TouchControls
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.TouchControls))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("TouchControls");
                // AddComponent runs the new component's Awake before RegisterTool below, so during
                // that Awake this property still finds no tool and would build a second object.
                // The same ordering holds for every getter here that uses AddComponent.
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var cont = go.AddComponent<MendelControls>();
                //Register it as a tool
                RegisterTool(GameTools.TouchControls, cont);
            }
            return GetTool<MendelControls>(GameTools.TouchControls);
        }
    }

    public static SceneLoader SceneLoader
    {
        get
        {
            // Unlike the other components, SceneLoader is added straight onto PersistentGameObject
            // rather than onto a child object of its own.
            if (!ToolBox.ContainsTool((int)GameTools.SceneLoader))
            {
                //Add the component
                var cont = PersistentGameObject.AddComponent<SceneLoader>();
                //Register it as a tool
                RegisterTool(GameTools.SceneLoader, cont);
            }
            return GetTool<SceneLoader>(GameTools.SceneLoader);
        }
    }

    public static SaveSystem SaveSystem
    {
        get
        {
            // Created on its own child object under PersistentGameObject, so it is destroyed
            // together with that root in ClearTools.
            if (!ToolBox.ContainsTool((int)GameTools.SaveSystem))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("SaveSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var cont = go.AddComponent<SaveSystem>();
                //Register it as a tool
                RegisterTool(GameTools.SaveSystem, cont);
            }
            return GetTool<SaveSystem>(GameTools.SaveSystem);
        }
    }

    public static BehaviorRegister BehaviorRegister
    {
        get
        {
            // The property name and the key differ: it reads and writes the
            // ExtendedBehaviorRegister key, and the child object is named after that key.
            if (!ToolBox.ContainsTool((int)GameTools.ExtendedBehaviorRegister))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("ExtendedBehaviorRegister");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var cont = go.AddComponent<BehaviorRegister>();
                //Register it as a tool
                RegisterTool(GameTools.ExtendedBehaviorRegister, cont);
            }
            return GetTool<BehaviorRegister>(GameTools.ExtendedBehaviorRegister);
        }
    }

    public static XenoCookies XenoCookies
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.XenoCookies))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("XenoCookies");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var cont = go.AddComponent<XenoCookies>();
                //Register it as a tool
                RegisterTool(GameTools.XenoCookies, cont);
            }
            return GetTool<XenoCookies>(GameTools.XenoCookies);
        }
    }

    public static AchievementsTracker AchievementsTracker
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.AchievementsTracker))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("AchievementsTracker");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var cont = go.AddComponent<AchievementsTracker>();
                //Register it as a tool
                RegisterTool(GameTools.AchievementsTracker, cont);
            }
            return GetTool<AchievementsTracker>(GameTools.AchievementsTracker);
        }
    }

    /// <summary>
    /// Built from the UI/LoadingScreen prefab in a Resources folder and instantiated as a child of
    /// PersistentGameObject.
    /// </summary>
    public static LoadingScreen LoadingScreen
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.LoadingScreen))
            {
                var prefab = Resources.Load("UI/LoadingScreen") as GameObject;
                // On a missing prefab nothing is registered and null is returned, so each later
                // access logs again and retries the load.
                if (prefab == null)
                {
                    Debug.LogError("Could not find loading screen prefab from resorces");
                    return null;
                }

                var go = GameObject.Instantiate(prefab, PersistentGameObject.transform);
                // Only the instance's root object is searched for LoadingScreen; whatever
                // GetComponent returns is what gets registered.
                var cont = go.GetComponent<LoadingScreen>();
                RegisterTool(GameTools.LoadingScreen, cont);
            }
            return GetTool<LoadingScreen>(GameTools.LoadingScreen);
        }
    }

    /// <summary>
    /// Unlike the rest, this is a loaded asset rather than a scene object, so it is never parented,
    /// and ClearTools removes only its registration.
    /// </summary>
    public static GlobalGameSettings GlobalGameSettings
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.GlobalGameSettings))
            {
                //Load as asset
                var glob = Resources.Load("GlobalGameSettings") as GlobalGameSettings;
                // The as cast also yields null when the resource exists but is not a
                // GlobalGameSettings; either way nothing is registered and the next read retries.
                if (glob == null)
                {
                    Debug.LogError("Could not find GlobalGameSettings from resorces");
                    return null;
                }

                RegisterTool(GameTools.GlobalGameSettings, glob);
            }
            return GetTool<GlobalGameSettings>(GameTools.GlobalGameSettings);
        }
    }

    //Manager objects
    public static UIManager UIManager
    {
        // No lazy creation here: the value is whatever was passed to RegisterTool for this key,
        // and a read before that depends on how ToolBox treats an absent key.
        get { return GetTool<UIManager>(GameTools.UIManager); }
    }

    public static AudioManager AudioManager
    {
        get { return GetTool<AudioManager>(GameTools.AudioManager); }
    }

    /// <summary>
    /// The game and menu view controllers are separate tools, each with its own child object and
    /// key.
    /// </summary>
    public static GameViewController GameViewController
    {
        get
        {
            //Create it
            if (!ToolBox.ContainsTool((int)GameTools.GameViewController))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("GameViewController");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var gameview = go.AddComponent<GameViewController>();
                //Register it as a tool
                RegisterTool(GameTools.GameViewController, gameview);
            }
            return GetTool<GameViewController>(GameTools.GameViewController);
        }
    }

    public static MenuViewController MenuViewController
    {
        get
        {
            //Create it
            if (!ToolBox.ContainsTool((int)GameTools.MenuViewController))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("MenuViewController");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var gameview = go.AddComponent<MenuViewController>();
                //Register it as a tool
                RegisterTool(GameTools.MenuViewController, gameview);
            }
            return GetTool<MenuViewController>(GameTools.MenuViewController);
        }
    }

    public static ActorTracker ActorTracker
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.ActorTracker))
            {
                //Create object and place in persistent one
                GameObject go = new GameObject("ActorTracker");
                go.transform.SetParent(PersistentGameObject.transform);
                //Add the component
                var at = go.AddComponent<ActorTracker>();
                //Register it as a tool
                RegisterTool(GameTools.ActorTracker, at);
            }
            return GetTool<ActorTracker>(GameTools.ActorTracker);
        }
    }

    public static PowerSystem PowerSystem
    {
        get
        {
            // Same lazy pattern as the other systems: one child object named after the system,
            // with the component registered once.
            if (!ToolBox.ContainsTool((int)GameTools.PowerSystem))
            {
                //Create observable
                GameObject go = new GameObject("PowerSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                var ps = go.AddComponent<PowerSystem>();
                RegisterTool(GameTools.PowerSystem, ps);
            }
            return GetTool<PowerSystem>(GameTools.PowerSystem);
        }
    }

    public static DebugConsole DebugConsole
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.DebugConsole))
            {
                // Same prefab pattern as LoadingScreen, loaded from Debug/DebugConsole; a failed
                // load returns null without registering.
                var prefab = Resources.Load("Debug/DebugConsole") as GameObject;
                if (prefab == null)
                {
                    Debug.LogError("Could not find DebugConsole prefab from resorces");
                    return null;
                }

                var go = GameObject.Instantiate(prefab, PersistentGameObject.transform);
                var cont = go.GetComponent<DebugConsole>();
                RegisterTool(GameTools.DebugConsole, cont);
            }
            return GetTool<DebugConsole>(GameTools.DebugConsole);
        }
    }

    public static MonitorSystem MonitorSystem
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.MonitorSystem))
            {
                //Create observable
                GameObject go = new GameObject("MonitorSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                var ms = go.AddComponent<MonitorSystem>();
                RegisterTool(GameTools.MonitorSystem, ms);
            }
            return GetTool<MonitorSystem>(GameTools.MonitorSystem);
        }
    }

    public static PlaySession PlaySession
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.PlaySession))
            {
                GameObject go = new GameObject("PlaySession");
                go.transform.SetParent(PersistentGameObject.transform);
                var session = go.AddComponent<PlaySession>();
                RegisterTool(GameTools.PlaySession, session);
            }
            return GetTool<PlaySession>(GameTools.PlaySession);
        }
    }

    /// <summary>
    /// A plain object rather than a component, so it has no GameObject; ClearTools only drops its
    /// registration, and a new instance is made on the next access.
    /// </summary>
    public static PlayerEvents PlayerEvents
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.PlayerEvents))
            {
                var pEvents = new PlayerEvents();

                RegisterTool(GameTools.PlayerEvents, pEvents);
            }
            return GetTool<PlayerEvents>(GameTools.PlayerEvents);
        }
    }

    public static NightFallSystem NightFallSystem
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.NightFallSystem))
            {
                //Create observable
                GameObject go = new GameObject("NightFallSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                var nfs = go.AddComponent<NightFallSystem>();
                RegisterTool(GameTools.NightFallSystem, nfs);
            }
            return GetTool<NightFallSystem>(GameTools.NightFallSystem);
        }
    }

    public static LockdownSystem LockdownSystem
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.LockdownSystem))
            {
                //Create observable
                GameObject go = new GameObject("LockdownSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                var ls = go.AddComponent<LockdownSystem>();
                RegisterTool(GameTools.LockdownSystem, ls);
            }
            return GetTool<LockdownSystem>(GameTools.LockdownSystem);
        }
    }

    public static LevelObjectiveSystem LevelObjectiveSystem
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.LevelObjectiveSystem))
            {
                //Create observable
                GameObject go = new GameObject("LevelObjectiveSystem");
                go.transform.SetParent(PersistentGameObject.transform);
                var los = go.AddComponent<LevelObjectiveSystem>();
                RegisterTool(GameTools.LevelObjectiveSystem, los);
            }
            return GetTool<LevelObjectiveSystem>(GameTools.LevelObjectiveSystem);
        }
    }

    public static DialogPlayer DialogPlayer
    {
        get
        {
            if (!ToolBox.ContainsTool((int)GameTools.DialogPlayer))
            {
                // Same prefab pattern, loaded from UI/DialogPlayer; a failed load returns null and
                // is retried on each later access.
                var prefab = Resources.Load("UI/DialogPlayer") as GameObject;
                if (prefab == null)
                {
                    Debug.LogError("Could not find Dialog Player prefab from resorces");
                    return null;
                }

                var go = GameObject.Instantiate(prefab, PersistentGameObject.transform);
                var cont = go.GetComponent<DialogPlayer>();
                RegisterTool(GameTools.DialogPlayer, cont);
            }
            return GetTool<DialogPlayer>(GameTools.DialogPlayer);
        }
    }
    #endregion

    /// <summary>
    /// Tears down every tool at once, so that each getter afterwards builds a fresh instance.
    /// </summary>
    public static void ClearTools()
    {
        Debug.Log(LogText.System("Clearing MendelTools!"));
        // Reading PersistentGameObject first creates it, along with the persistent scene, if it
        // was never made, so there is always an object to destroy. DestroyImmediate also destroys
        // every child, taking all parented components and prefab instances with it.
        GameObject.DestroyImmediate(PersistentGameObject.gameObject);
        // Clearing the registry after the destroy lets each getter rebuild its tool on the next
        // access. The persistent scene itself stays loaded and is found again by name.
        ToolBox.ClearTools();
    }
}
