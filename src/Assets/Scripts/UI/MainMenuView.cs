/*
 * Main menu view that handles Escape as back, shows the quit and hardcore confirmations, and tries
 * a one-time game services sign-in when it is enabled as the controller's target view. The
 * onHidden field links the steps: BackButtonPressed or a passed license check requests Hide, then
 * queues the follow-up dialog, which BecameHidden runs once and clears. Sign-in is guarded by a
 * flag file that is written just before Authenticate and deleted one real-time second later. If
 * that file is still there at startup, the previous run ended before the deletion, so sign-in is
 * skipped.
 */
using Articy.Unity;
using System.Collections;
using System.IO;
using LannovanRandomUtils;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using System;
using static MendelTools;


namespace TalvaTix.UI
{
	public class MainMenuView : AnimatedMenuView
	{
		public Button NeGameButton;
		public Button SettingsButton;
		public Button HardcoreButton;
		public ConfirmDialog ConfirmDialog;
		public ProfileMenuView ProfileMenuView;
		
		/// <summary>
		/// Set to ConfirmExitGame or ConfirmHardcore right after Hide is requested. BecameHidden
		/// invokes it and then clears it.
		/// </summary>
		private Action onHidden = null;
		public CanvasGroup gameServicesBlocker;
		/// <summary>
		/// This is static, so it outlives disabling and re-enabling this view. A failed
		/// authentication sets it, and later enables in the same run then skip the prompt.
		/// </summary>
		static public bool gameServicesOnceCancelled;
		static public bool doBlockingWithGameServicesCanvas = false;

        public void ShowSettingsMenu()
        {
            if (UIManager != null)
            {
                if (UIManager.SettingsMenu != null)
                {
                    SettingsMenuView settingsView = UIManager.SettingsMenu;
                    MenuViewController.ChangeView(settingsView);
                }
                else
                    Debug.LogError(LogText.UIEvent(GetType().Name + "UIManager is missing reference to settings menu!"), this);
            }
            else
                Debug.LogError(LogText.UIEvent(GetType().Name + "UIManager is missing from MendelTools!"), this);
        }

        void Update()
        {
            // Escape is ignored until the UI manager exists and is initialized, and it only acts
            // while this menu is visible.
            if (UIManager == null || !UIManager.Initialized)
                return;
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (Visible)
                    BackButtonPressed();
            }
        }

		override protected void OnEnable() 
		{ 
			base.OnEnable();

			Debug.Log (LogText.UIEvent( "MAIN MENU ENABLED"), this);
			// Sign-in is attempted only when this menu is the controller's target view, not on
			// every enable.
			if (MenuViewController.TargetView == this)
			{
				HandleLogInToGameServicesIfNeeded ();
			}

		}

		public string GameServicesFlagFilePath
		{
			get
			{ 
				return Path.Combine (Application.persistentDataPath , "gameServicesInitTempFlag.txt");
			}
		}
		void HandleLogInToGameServicesIfNeeded()
		{
			Debug.Log ("HandleLogInToGameServicesIfNeeded");

			// The blocker is reset to hidden on each attempt, so the early returns below leave it
			// off.
			gameServicesBlocker.alpha = 0f;
			gameServicesBlocker.gameObject.SetActive (false);

			// do not do a log in if they are trying to access debug info!
			if (!GlobalGameSettings.disableAllDebugs && Input.touchCount > 2) 
			{
				return;//debug touch count
			}

			if (File.Exists (GameServicesFlagFilePath)) // because game services might cause crash.
			{
				// so will not try to use game services anymore.
				// could be that it just caused us to crash, so exit.
				// further attempts might cause crash again.

                Debug.Log("GAME SERVICES FLAG EXISTS - probably crashed last time? Not trying to initialize now");

				return ;
			}



			if (gameServicesOnceCancelled)
				return;

			bool isAvailable = NPBinding.GameServices.IsAvailable ();

			if (!isAvailable)
			{
				return;
			}

			if (GlobalGameSettings.Resource.isAmazonBuild)
			{
				return;
			}



			// A stored 1 under this key turns sign-in off. Any other value, including the default
			// of 0 for a missing key, allows it.
			if (PlayerPrefs.GetInt ("GAMESERVICES_INTENTIONALLY_DISABLED")==1)
			{
				return;
			}

			// user might have logged in previously, if so, don't bug them again.
			bool isAuthenticated = NPBinding.GameServices.LocalUser.IsAuthenticated;
				
			if (isAuthenticated)
			{
				return;
			}

			if (doBlockingWithGameServicesCanvas)
				DrarenixMendelUtils.ToggleAndFadeTo (gameServicesBlocker, 1.0f, 0.5f);

			// Written before Authenticate so that if the app dies during the call, the file
			// remains and the check above skips sign-in on the next launch.
			File.WriteAllText (GameServicesFlagFilePath, "if this file exists when the app is not running, game services possibly caused application crash so will not run them next time");

			NPBinding.GameServices.LocalUser.Authenticate (OnGameServicesAuthenticationCompletion);

			// If the app is still running one second later, the flag is removed and the next
			// launch will try again.
			StartCoroutine (DelFlagAfterAWhile ());
		}

		IEnumerator DelFlagAfterAWhile()
		{
			// A real-time wait, so a timeScale of zero cannot hold back the deletion.
			yield return new WaitForSecondsRealtime (1f);
						
			File.Delete (GameServicesFlagFilePath);
		}

		void OnGameServicesAuthenticationCompletion(bool _success, string _error)
		{
			Debug.Log ("OnGameServicesAuthenticationCompletion success:" + _success + " err:" + _error);

			// Fades out on both success and failure, undoing the optional fade-in.
			DrarenixMendelUtils.ToggleAndFadeTo (gameServicesBlocker, 0f, 0.5f);

			if (!_success)
			{
				gameServicesOnceCancelled = true;
			}

		}
	

		override protected void OnDisable() 
		{   
			base.OnDisable();

			Debug.Log (LogText.UIEvent( "MAIN MENU DISABLED"), this);
		}



		public override void Show()
		{
            // The hardcore button's visibility is refreshed from the feature flag every time the
            // menu is shown.
            if (GlobalGameSettings.HardcoreMode_Feature_Enabled)
			{
				HardcoreButton.gameObject.SetActive(true);
			}
			else
			{
				HardcoreButton.gameObject.SetActive(false);
			}
			base.Show();
		}

		public override void BecameHidden()
		{
			base.BecameHidden();
			if (onHidden != null)
			{
				onHidden();
				onHidden = null;
			}
		}

		public void BackButtonPressed()
		{
            // Ignored until the game instance is initialized and while a scene is loading, so no
            // quit prompt opens mid-load.
            if (GameInstance.Current == null || !GameInstance.Current.Initialized || MendelTools.SceneLoader.State == SceneLoader.SceneLoaderState.Loading)
                return;
			Hide ();
			// Queued after Hide so that BecameHidden opens the quit prompt.
			onHidden = ConfirmExitGame;
		}

		void ConfirmExitGame()
		{
			if (ConfirmDialog != null)
			{
				string message = ArticyDatabase.Localization.Localize ("MenuLabel.QuitGame");
				string option1 = ArticyDatabase.Localization.Localize ("MenuLabel.Yes");
				string option2 = ArticyDatabase.Localization.Localize ("MenuLabel.No");

				// Yes quits the app, while No calls Show to return to this menu.
				ConfirmDialog.ShowDialog (message.ToUpper(), ExitGame, Show, option1, option2);
			}
			else 
			{
				Debug.LogError (LogText.SystemError("Missing ConfirmDialog"), this);
			}
		}


		public void PlayHardcorePressed()
		{

			// Hiding and queuing the confirmation happen only in the success callback of the
			// license check.
			MendelLicenseChecker.instance.CheckLicenseAndDoShitOnSuccess (() => {
				Hide();
				onHidden = ConfirmHardcore;
			});
		}
		public void ConfirmHardcore()
		{
			if (ProfileMenuView == null)
			{
				Debug.LogError(LogText.SystemError("Reference to ProfileMenuView missing"));
				return;
			}
			string message = ArticyDatabase.Localization.Localize ("MenuLabel.ConfirmHardcore");
			string option1 = ArticyDatabase.Localization.Localize ("MenuLabel.Continue");
			string option2 = ArticyDatabase.Localization.Localize ("MenuLabel.Back");
			// Falls back to the UI manager's dialog when this view has none assigned.
			if (ConfirmDialog != null)
				ConfirmDialog.ShowDialog (message.ToUpper(), StartNewHardcoreGame, Show, option1, option2);
			else
				UIManager.ConfirmDialog.ShowDialog (message.ToUpper(), StartNewHardcoreGame, Show, option1, option2);
		}
		public void StartNewHardcoreGame()
		{
			// An empty profile is loaded first, then hardcore mode is switched on for the session,
			// and then the opening cinematic plays.
			SaveSystem.LoadEmptyProfile();
			PlaySession.SetHardcoreModeEnabled(true);
			ProfileMenuView.PlayOpeningCinematic();
		}

		public void ExitGame()
		{
			Debug.Log (LogText.UIEvent ("Exitting the Game"), this);
			Application.Quit ();
		}

		static public string overrideGoogleIdThing = string.Empty;

	


	}	
}
