/*
 * Connects the game's menu views to the rest of the game and drives pausing. On enable the manager
 * registers itself with MendelTools; Initialize then sets up each view, hides the menus and
 * attaches them as observers of the game view controller or the play session. PauseGame checks
 * state and a cooldown, then briefly shows the last rendered frame through a temporary camera
 * while the pause fade runs. HandleEvent receives view-change events and switches the map monitor
 * effects on or off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
namespace TalvaTix.UI
{
    public class UIManager : ExtendedBehavior, IObserver<GameViewControllerEventArgs>
    {
        public AmandaMenuView AmandaMenu;
        public SurveilanceMenuView SurveilanceMenu;
        public MapMenuView MapMenu;
        public ConfirmDialog ConfirmDialog;
        public SubtitleView SubtitleView;
        public GameOverView GameOverView;
        public LevelCompleteView LevelCompleteView;
        public SettingsMenuView SettingsMenu;
        public PauseMenuView PauseMenu;
        public PrivacyPolicyMenuView PrivacyPolicy;
        public FadeToBlack Fade;
        public AUXCamera AUX;
        /// <summary>
        /// Behaviours enabled while the map or monitor view is active and disabled for any other
        /// view; null entries are skipped.
        /// </summary>
        public MonoBehaviour[] MapMonitorEffects;
        protected override void OnEnable()
        {
            base.OnEnable();

            // tell our friendly static Tools class where it can find the UIManager.
            MendelTools.RegisterTool(MendelTools.GameTools.UIManager, this);
        }

        #region public override void Initialize ()

        /// <summary>
        /// Order matters: each view is initialized before HideAllViews deactivates it and before it
        /// is attached as an observer, and Initialized is set only after all wiring is done.
        /// </summary>
        public override void Initialize()
        {
            //ensure each view controller is begin listened to, and that we can listen to each view controller - observer.attach

            InitializeIfNotInitialized(AmandaMenu);

            // hud
            InitializeIfNotInitialized(SubtitleView);

            InitializeIfNotInitialized(MapMenu);

            // surveilance
            InitializeIfNotInitialized(SurveilanceMenu);

            // game over
            InitializeIfNotInitialized(GameOverView);

            // level complete
            InitializeIfNotInitialized(LevelCompleteView);

            // fade to black
            InitializeIfNotInitialized(Fade);

            // first stone camera for tv screens
            InitializeIfNotInitialized(AUX);

            // initialize settings menu
            InitializeIfNotInitialized(SettingsMenu);

            #region hide all

            // SubtitleView is the one view this call leaves active; the other views start hidden.
            HideAllViews();
            #endregion
            // attach each of our views to each of our view controllers

            MendelTools.GameViewController
                .Attach((AmandaMenu as IObserver<GameViewControllerEventArgs>));

            MendelTools.GameViewController
                .Attach((IObserver<GameViewControllerEventArgs>)MapMenu);

            MendelTools.GameViewController
                .Attach((IObserver<GameViewControllerEventArgs>)SurveilanceMenu);
            #region play session event listeners
            // GameOverView and LevelCompleteView follow play session events, while the three menus
            // above follow view changes.
            MendelTools.PlaySession
                .Attach(GameOverView);

            MendelTools.PlaySession
                .Attach(LevelCompleteView);
            #endregion
            // we are initialized
            Initialized = true;
        }
        #endregion

        /// <summary>
        /// Re-enables the minimap first, then lets each assigned menu reset itself; menus left
        /// unassigned are skipped.
        /// </summary>
        public void ResetToDefaults()
        {
            if(SurveilanceMenu!=null)
            {
                SurveilanceMenu.SetMinimapDisabled(false);
            }

            if (AmandaMenu != null)
                AmandaMenu.OnReset();
            if (MapMenu != null)
                MapMenu.OnReset();
            if (SurveilanceMenu != null)
                SurveilanceMenu.OnReset();
        }
        public void FetchMarkedUIElements()
        {
            // register all my marked objects
            var markedObjects = GetComponentsInChildren<MarkedObject>(true);
            // The search includes inactive children, so marked objects inside hidden views are
            // registered too.
            for (int i = 0; i < markedObjects.Length; i++)
            {
                markedObjects[i].RegisterMarkedObject();
            }
        }

        /// <summary>
        /// Only the assigned views are touched; the pause, settings and confirm views are not
        /// changed here.
        /// </summary>
        public void HideAllViews()
        {
            if (this.SubtitleView != null)
                SubtitleView.gameObject.SetActive(true);

            if (this.MapMenu != null)
                MapMenu.gameObject.SetActive(false);

            if (this.AmandaMenu != null)
                AmandaMenu.gameObject.SetActive(false);

            if (this.SurveilanceMenu != null)
                SurveilanceMenu.gameObject.SetActive(false);

            if (this.GameOverView != null)
                this.GameOverView.gameObject.SetActive(false);

            if (this.LevelCompleteView != null)
                this.LevelCompleteView.gameObject.SetActive(false);
        }

        /// <summary>
        /// The pause goes ahead only if PauseMenu is assigned, the session is in progress and the
        /// cooldown has passed.
        /// </summary>
        public void PauseGame()
        {
            if (PauseMenu == null)
            {
                Debug.LogError(LogText.System("Missing reference to PauseMenu!"));
                return;
            }

            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
            {
                return;
            }
            // Real time is used because it keeps advancing while the game is paused. Example: if
            // the game was unpaused at 100.0 s, pause requests before 101.5 s are ignored.
            if (Time.realtimeSinceStartup - PauseMenuView.realTimeLastUnPaused < 1.5f)
            {
                Debug.Log("Not re-pausing yet - cooldown");
                return;
            }


            // The overlay coroutine starts before PauseMenu.PauseGame, so the last frame is
            // already queued for display when the pause fade begins.
            this.TryKeepLastRenderedOnScreenForShortFadeTime();
            PauseMenu.PauseGame();
        }

        /// <summary>
        /// Shows or hides the view according to value; a null view only logs an error.
        /// </summary>
        private void ShowMenuView(MenuView view, bool value)
        {
            if (view != null)
            {
                if (value)
                {
                    view.Show();
                }
                else
                {
                    view.Hide();
                }
            }
            else
            {
                Debug.LogError(LogText.SystemError(this.GetType().Name + " : Given View was null."));
                return;
            }
        }
        private void TryKeepLastRenderedOnScreenForShortFadeTime () {
            DrarenixMendelUtils.DebugRunCorout(TryingToKeepLastRenderedOnScreenForShortFadeTime());
        }

        /// <summary>
        /// The coroutine gives up early if there is no rendering camera or that camera has no
        /// DirectRenderCameraToRenderTexConvertor.
        /// </summary>
        IEnumerator TryingToKeepLastRenderedOnScreenForShortFadeTime() {
            var cam = MendelTools.GameViewController.GetRenderingMainCamera();
            if (cam == null) {
                yield break;
            }


            var drct = cam.GetComponent<DirectRenderCameraToRenderTexConvertor>();
            if (drct == null) {
                yield break;
            }
            if(DirectRendRTBlitter.lastBlitterUsed!=null) {
                drct = DirectRendRTBlitter.lastBlitterUsed.drctrtc;
            }


            // A culling mask of 0 draws no scene objects. The temporary camera shares the main
            // camera's depth, so its RTtoScreenBlitter puts the last blitted render texture on
            // screen.
            var tempcam = new GameObject("TEMPCAM").AddComponent<Camera>();
            tempcam.cullingMask = 0;
            tempcam.depth = cam.depth;
            var blitt = tempcam.gameObject.AddComponent<RTtoScreenBlitter>();
            blitt.rt = DirectRendRTBlitter.lastBlittedToRT;

            // Two frames pass before the coroutine looks up the fade image.
            yield return null;

            yield return null;

            var skrippt = FindObjectOfType<FadeToBlack>();

            var img = skrippt.GetComponent<UnityEngine.UI.Image>();

            var startTime = Time.realtimeSinceStartup;

            // The coroutine waits until the fade image is almost fully opaque, for at most 2 s of
            // real time. Example: if alpha stays at 0.5, the loop breaks on the first frame after
            // 2 s have passed.
            while(img.color.a<0.999f) {
                if(TalvaTix.Utilities.MendelDebug.DoHeavyLogging) {
                    print(img.color);
                }
                yield return null;
                if(Time.realtimeSinceStartup-startTime>2.0f) {
                    break;
                }
            }

            yield return null;
            yield return null;
            // Two more frames pass before the temporary camera is destroyed, so the screen is
            // already covered by the fade when the overlay goes away.
            Destroy(tempcam.gameObject);
        }

        //
        // Events
        //

        public void HandleEvent(System.Object sender, GameViewControllerEventArgs args)
        {
            //this scripts switches on the map effects when in map state,
            //off when not

            if (MapMonitorEffects != null)
            {
                // MapView and MonitorView both enable the effects; every other view type disables
                // them.
                switch (args.GameViewType)
                {
                    case GameViewTypes.MapView:
                        for (int i = 0; i < MapMonitorEffects.Length; i++)
                        {
                            if (MapMonitorEffects[i] != null)
                            {
                                MapMonitorEffects[i].enabled = true;
                            }
                        }
                        break;
                    case GameViewTypes.MonitorView:
                        for (int i = 0; i < MapMonitorEffects.Length; i++)
                        {
                            if (MapMonitorEffects[i] != null)
                            {
                                MapMonitorEffects[i].enabled = true;
                            }
                        }
                        break;
                    default:
                        for (int i = 0; i < MapMonitorEffects.Length; i++)
                        {
                            if (MapMonitorEffects[i] != null)
                            {
                                MapMonitorEffects[i].enabled = false;
                            }
                        }
                        break;
                }
            }
        }
    }
}
