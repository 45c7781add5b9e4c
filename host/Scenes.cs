// The scenes and prefabs that the game's start loads by name, built as the designers set them in the editor: the preloader,
// ENTRY_SCENE, UI_SCENE (the UIManager and its views), AUDIO_SCENE, MAIN_MENU, CREDITS, RESULTS_SCENE and the prefabs
// UI/LoadingScreen, Debug/DebugConsole and UI/DialogPlayer. The gameplay levels come from RegisterLevels (Level.cs).
using System.Collections.Generic;
using Articy.Unity;
using TalvaTix;
using TalvaTix.Audio;
using TalvaTix.Localisation;
using TalvaTix.UI;
using TalvaTix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Program.Boot loads this scene by name. It is registered first, which makes it build
        /// index 0.
        /// </summary>
        public const string First = "PRELOADER";

        /// <summary>Registers the scenes (in build order: the first scene is build index 0) and the prefabs.</summary>
        public static void Register()
        {
            // Registration order is the build order. The menu scenes come first, then the levels
            // from RegisterLevels, then the prefabs and the menu texts.
            Engine.RegisterScene(First, BuildPreloader);
            Engine.RegisterScene("ENTRY_SCENE", BuildEntry);
            Engine.RegisterScene("UI_SCENE", BuildUI);
            Engine.RegisterScene("AUDIO_SCENE", BuildAudio);
            Engine.RegisterScene("MAIN_MENU", BuildMainMenu);
            Engine.RegisterScene("CREDITS", BuildCredits);
            Engine.RegisterScene("RESULTS_SCENE", BuildResults);
            RegisterLevels();
            Engine.RegisterPrefab("UI/LoadingScreen", BuildLoadingScreen);
            Engine.RegisterPrefab("Debug/DebugConsole", BuildDebugConsole);
            Engine.RegisterPrefab("UI/DialogPlayer", BuildDialogPlayer);
            RegisterMenuTexts();
        }

        // The menus' and the HUD's texts of the articy export's string tables: key, English, French.
        static void RegisterMenuTexts()
        {
            // The array holds triples of key, English and French. Its length must stay a multiple
            // of three, because the loop reads i+1 and i+2.
            string[] texts =
            {
                "MenuLabel.Yes", "YES", "OUI",
                "MenuLabel.No", "NO", "NON",
                "MenuLabel.Back", "BACK", "RETOUR",
                "MenuLabel.Continue", "CONTINUE", "CONTINUER",
                "MenuLabel.Next", "NEXT", "SUIVANT",
                "MenuLabel.NewGame", "NEW GAME", "NOUVELLE PARTIE",
                "MenuLabel.Settings", "SETTINGS", "PARAMÈTRES",
                "MenuLabel.Hardcore", "HARDCORE", "HARDCORE",
                "MenuLabel.Quit", "QUIT", "QUITTER",
                "MenuLabel.SelectProfile", "SELECT PROFILE", "CHOISIR UN PROFIL",
                "MenuLabel.Audio", "AUDIO", "AUDIO",
                "MenuLabel.Language", "LANGUAGE", "LANGUE",
                "MenuLabel.Game", "GAME", "JEU",
                "MenuLabel.Music", "MUSIC", "MUSIQUE",
                "MenuLabel.Dialogue", "DIALOGUE", "DIALOGUES",
                "MenuLabel.SoundEffects", "SOUND EFFECTS", "EFFETS SONORES",
                "MenuLabel.QuitGame", "Quit the game?", "Quitter le jeu ?",
                "MenuLabel.ConfirmNewGame", "Start a new game? The progress of this profile will be lost.", "Commencer une nouvelle partie ? La progression de ce profil sera perdue.",
                "MenuLabel.ConfirmHardcore", "Start a hardcore game? There are no checkpoints.", "Commencer une partie hardcore ? Il n'y a pas de points de contrôle.",
                "MenuLabel.GoogleLicenseCheckResultProbablyNoLicense", "This copy of the game is not licensed. Please get the game from Google Play.", "Cette copie du jeu n'a pas de licence. Veuillez obtenir le jeu sur Google Play.",
                "MenuLabel.GoogleLicenseCheckResultCheckConnection", "The license could not be checked. Please check your internet connection.", "La licence n'a pas pu être vérifiée. Veuillez vérifier votre connexion internet.",
                "MenuLabel.iOSGenuineCheckFail", "This copy of the game could not be verified.", "Cette copie du jeu n'a pas pu être vérifiée.",
                "Level.LEVEL_01", "LEVEL 1: THE LAB", "NIVEAU 1 : LE LABO",
                "Level.RESULTS_SCENE", "RESULTS", "RÉSULTATS",
                "LevelCompleteScoreView.LevelResultsHeader", "LEVEL {0} RESULTS", "RÉSULTATS DU NIVEAU {0}",
                "LevelCompleteScoreView.Rank", "RANK {0}", "RANG {0}",
                "Command.Stop", "STOP", "STOP",
                "Command.Go", "GO", "EN AVANT",
                "Command.HurryUp", "HURRY UP", "VITE",
                "Command.Sneak", "SNEAK", "EN DOUCE",
                "Command.Hide", "HIDE", "CACHE-TOI",
                "Command.DontHide", "DON'T HIDE", "NE TE CACHE PAS",
                "Command.ComeOut", "COME OUT", "SORS"
            };
            // With i=0, "MenuLabel.Yes" gets "YES" for "en" and "OUI" for "fr". i then moves to 3,
            // the next key.
            for (int i = 0; i < texts.Length; i += 3)
            {
                ArticyDatabase.Localization.Add("en", texts[i], texts[i + 1]);
                ArticyDatabase.Localization.Add("fr", texts[i], texts[i + 2]);
            }
        }

        // The gameplay levels of DefaultLevelFlow (LEVEL_01), registered after the menu scenes.
        static partial void RegisterLevels();

        #region Scenes

        /// <summary>
        /// The preloader gets its own camera, event system and canvas. The loader's bar starts
        /// empty, and the error and restart panels carry buttons that call the loader's own retry
        /// and restart handlers.
        /// </summary>
        static void BuildPreloader()
        {
            Cam("Main Camera");
            Events();
            Transform canvas = MakeCanvas();
            OBBAndEntryScenePreLoader loader = Make("PreLoader", null).AddComponent<OBBAndEntryScenePreLoader>();
            loader.ignoreRef = Resources.Load<GlobalGameSettings>("GlobalGameSettings");
            loader.loaderBar = Ui<Image>("LoaderBar", canvas);
            loader.loaderBar.fillAmount = 0f;
            loader.errorPanel = Make("ErrorPanel", canvas, true);
            Label(loader.errorPanel.transform, "ErrorText", "DOWNLOAD FAILED");
            Btn(loader.errorPanel.transform, "RetryButton", "RETRY", loader.RetryPressed);
            loader.needToRestartPanel = Make("RestartPanel", canvas, true);
            Label(loader.needToRestartPanel.transform, "RestartText", "PLEASE RESTART THE GAME");
            Btn(loader.needToRestartPanel.transform, "RestartButton", "RESTART", loader.RestartPressed);
        }

        static void BuildEntry()
        {
            // With a null level, the GameInstance's CurrentLevel is null.
            Instance(null);
            Cam("Main Camera");
            // This object chains into the main menu: LevelInitializedTrigger fires its Triggerable
            // when GameInstance raises onLevelInitialized, and the LoadLevelAction that Loader
            // adds loads MAIN_MENU.
            GameObject next = Make("LoadMainMenu", null);
            next.AddComponent<LevelInitializedTrigger>();
            next.AddComponent<Triggerable>();
            Loader(next, "Levels/MAIN_MENU");
        }

        static void BuildAudio()
        {
            AudioManager audio = Make("AudioManager", null).AddComponent<AudioManager>();
            audio.Banks = new List<string> { "Master Bank", "Master Bank.strings" };
        }

        static void BuildUI()
        {
            Events();
            Make("PlayThroughTracker", null).AddComponent<MendelPlayThroughTracker>();
            // The handler's object is made with a RectTransform, but it has no parent, so it sits
            // outside the canvas built below.
            MendelLeaderBoardHandler boards = Make("LeaderBoards", null, true).AddComponent<MendelLeaderBoardHandler>();
            boards.overrideBoardIDField = Ui<InputField>("OverrideBoardIDField", boards.transform);
            boards.postButton = Btn(boards.transform, "PostButton", "POST", boards.PostScoreWithCurrVars);

            Transform canvas = MakeCanvas();
            // The UIManager lives on the canvas. Every view below is a child of this canvas and is
            // assigned to one of its fields.
            UIManager ui = canvas.gameObject.AddComponent<UIManager>();

            // the game views' HUDs: active as laid out, UIManager.HideAllViews hides them once it has set them up
            ui.AmandaMenu = View<AmandaMenuView>(canvas, "AmandaMenu");
            ui.AmandaMenu.Pointer = Ui<Image>("Pointer", ui.AmandaMenu.transform).gameObject;
            Btn(ui.AmandaMenu.transform, "PauseButton", "PAUSE", ui.PauseGame);

            ui.SurveilanceMenu = View<SurveilanceMenuView>(canvas, "SurveilanceMenu");
            MonitorMenuView monitors = View<MonitorMenuView>(ui.SurveilanceMenu.transform, "MonitorMenu");
            ui.SurveilanceMenu.MonitorMenu = monitors;
            monitors.MonitorButtonsParent = Make("MonitorButtons", monitors.transform, true);
            // Six monitor buttons, named "Monitor1Button" through "Monitor6Button". They get no
            // click listener here. Each MonitorButton receives the button and the label that
            // LabelOf takes from the button's first child.
            for (int i = 1; i <= 6; i++)
            {
                Button button = Btn(monitors.MonitorButtonsParent.transform, "Monitor" + i + "Button", "MONITOR " + i, null);
                MonitorButton monitor = button.gameObject.AddComponent<MonitorButton>();
                monitor.Button = button;
                monitor.Label = LabelOf(button);
            }
            ui.SurveilanceMenu.Minimap = Ui<Image>("Minimap", ui.SurveilanceMenu.transform).gameObject;
            Btn(ui.SurveilanceMenu.transform, "PauseButton", "PAUSE", ui.PauseGame);

            MapMenuView map = View<MapMenuView>(canvas, "MapMenu");
            ui.MapMenu = map;
            map.PowerMenu = View<PowerMenuView>(map.transform, "Power");
            map.PowerMenu.PowerText = Label(map.PowerMenu.transform, "PowerText", "");
            map.EclipseMenu = View<EclipseMenuView>(map.transform, "Eclipse");
            map.EclipseMenu.TimeText = Label(map.EclipseMenu.transform, "TimeText", "");
            map.PDTMenu = View<PDTMenuView>(map.transform, "Crew");
            map.PDTMenu.PDTSlotsParent = Make("Slots", map.PDTMenu.transform, true);
            // Four crew slots, "Slot1" to "Slot4", under the Crew view's slot parent.
            for (int i = 1; i <= 4; i++)
            {
                CrewSlot(map.PDTMenu.PDTSlotsParent.transform, "Slot" + i);
            }
            map.DevicesMenu = View<DevicesMenuView>(map.transform, "Devices");
            map.DevicesMenu.DevicesText = Label(map.DevicesMenu.transform, "DevicesText", "");
            // The button gets no click listener here. It is handed to the AmandaViewMenuButton
            // added to it.
            Button amandaButton = Btn(map.transform, "AmandaButton", "BACK", null);
            map.AmandaMenuButton = amandaButton.gameObject.AddComponent<AmandaViewMenuButton>();
            map.AmandaMenuButton.Button = amandaButton;
            Btn(map.transform, "PauseButton", "PAUSE", ui.PauseGame);

            ui.SubtitleView = View<SubtitleView>(canvas, "Subtitles");
            ui.SubtitleView.SubtitleText = Label(ui.SubtitleView.transform, "SubtitleText", "");

            GameOverView gameOver = View<GameOverView>(canvas, "GameOver");
            ui.GameOverView = gameOver;
            gameOver.TitleText = Label(gameOver.transform, "TitleText", "");
            gameOver.ReasonText = Label(gameOver.transform, "ReasonText", "");
            // These two buttons get no listener here. They are only handed to GameOverView.
            gameOver.CheckpointButton = Btn(gameOver.transform, "CheckpointButton", "LOAD CHECKPOINT", null);
            gameOver.RestartButton = Btn(gameOver.transform, "RestartButton", "RESTART LEVEL", null);

            ui.LevelCompleteView = View<LevelCompleteView>(canvas, "LevelComplete");
            ui.LevelCompleteView.TitleText = Label(ui.LevelCompleteView.transform, "TitleText", "");
            ui.LevelCompleteView.ScoreView = ScoreView(ui.LevelCompleteView.transform, boards);

            // the menus: hidden until shown through the MenuViewController
            PauseMenuView pause = View<PauseMenuView>(canvas, "Pause", false);
            ui.PauseMenu = pause;
            Label(pause.transform, "TitleText", "PAUSED");
            Btn(pause.transform, "ResumeButton", "RESUME", pause.ResumeGamePressed);
            Btn(pause.transform, "CheckpointButton", "LOAD CHECKPOINT", pause.LoadCheckpointPressed);
            pause.RestartLevelButton = Btn(pause.transform, "RestartButton", "RESTART LEVEL", pause.RestartLevelPressed);

            ConfirmMainMenuView confirmMainMenu = View<ConfirmMainMenuView>(canvas, "ConfirmMainMenu", false);
            confirmMainMenu.MainMenu = Resources.Load<LevelInfo>("Levels/MAIN_MENU");
            Label(confirmMainMenu.transform, "MessageText", "RETURN TO MAIN MENU?");
            Btn(confirmMainMenu.transform, "YesButton", "YES", confirmMainMenu.MainMenuPressed);
            Btn(confirmMainMenu.transform, "NoButton", "NO", confirmMainMenu.ShowPreviousView);

            SettingsMenuView settings = View<SettingsMenuView>(canvas, "Settings", false);
            ui.SettingsMenu = settings;
            // These two pause buttons are added only now because their handlers are methods of the
            // settings and confirm views, which did not exist when the pause menu was built.
            Btn(pause.transform, "SettingsButton", "SETTINGS", settings.ShowMenuView);
            Btn(pause.transform, "MainMenuButton", "MAIN MENU", confirmMainMenu.ShowMenuView);
            // Loc adds a string-table ID to a label, or to a button's label. "SETTINGS" is only
            // the text set at build time.
            Loc(Label(settings.transform, "TitleText", "SETTINGS"), "MenuLabel.Settings");
            Loc(Btn(settings.transform, "AudioButton", "AUDIO", settings.ShowAudioSettings), "MenuLabel.Audio");
            Loc(Btn(settings.transform, "LanguageButton", "LANGUAGE", settings.ShowLanguageSettings), "MenuLabel.Language");
            Loc(Btn(settings.transform, "GameButton", "GAME", settings.ShowGameSettings), "MenuLabel.Game");
            Loc(Btn(settings.transform, "BackButton", "BACK", settings.ShowPreviousView), "MenuLabel.Back");

            AudioSettingsMenuView audio = View<AudioSettingsMenuView>(canvas, "AudioSettings", false);
            settings.AudioSettingsMenu = audio;
            Loc(Label(audio.transform, "TitleText", "AUDIO"), "MenuLabel.Audio");
            audio.MusicSlider = Slide(audio.transform, "MusicSlider", "MUSIC", "MenuLabel.Music", audio.SetMusicVolume);
            audio.DialogSlider = Slide(audio.transform, "DialogSlider", "DIALOGUE", "MenuLabel.Dialogue", audio.SetDialogueVolume);
            audio.SFXSlider = Slide(audio.transform, "SFXSlider", "SOUND EFFECTS", "MenuLabel.SoundEffects", audio.SetSFXVolume);
            GameObject mute = Make("MuteToggle", audio.transform, true);
            audio.MuteToggle = mute.AddComponent<MendelToggle>();
            audio.MuteToggle.OnGraphic = Label(mute.transform, "SoundOnText", "SOUND ON").gameObject;
            audio.MuteToggle.OffGraphic = Label(mute.transform, "SoundOffText", "SOUND OFF").gameObject;
            // The toggle gets a fresh event, and the mute handler is added to it as a listener.
            audio.MuteToggle.OnChanged = new MendelToggle.OnValueChanged();
            audio.MuteToggle.OnChanged.AddListener(audio.MuteGeneral);
            Loc(Btn(audio.transform, "BackButton", "BACK", audio.ShowPreviousView), "MenuLabel.Back");

            LanguageSettingsMenuView language = View<LanguageSettingsMenuView>(canvas, "LanguageSettings", false);
            settings.LanguageSettingsMenu = language;
            Loc(Label(language.transform, "TitleText", "LANGUAGE"), "MenuLabel.Language");
            Btn(language.transform, "EnglishButton", "ENGLISH", language.SetEnglish);
            Btn(language.transform, "FrenchButton", "FRANÇAIS", language.SetFrench);
            Btn(language.transform, "SpanishButton", "ESPAÑOL", language.SetSpanish);
            Btn(language.transform, "GermanButton", "DEUTSCH", language.SetGerman);
            Btn(language.transform, "ItalianButton", "ITALIANO", language.SetItalian);
            Btn(language.transform, "PortugueseButton", "PORTUGUÊS", language.SetPortuguese);
            Btn(language.transform, "RussianButton", "РУССКИЙ", language.SetRussian);
            Btn(language.transform, "JapaneseButton", "日本語", language.SetJapanese);
            Btn(language.transform, "KoreanButton", "한국어", language.SetKorean);
            // Only the back button's object is kept, not the Button component.
            language.BackButton = Loc(Btn(language.transform, "BackButton", "BACK", language.ShowPreviousView), "MenuLabel.Back").gameObject;

            GameSettingsMenuView game = View<GameSettingsMenuView>(canvas, "GameSettings", false);
            settings.GameSettingsMenu = game;
            Label(game.transform, "TitleText", "GAME");
            game.LowQualityToggle = Check(game.transform, "LowQualityToggle", "LOW QUALITY", game.LowQualityToggled);
            game.LeaderboardsAndAchievementsButton = Btn(game.transform, "LeaderboardsButton", "LEADERBOARDS", boards.PressedOpenLeaderBoardButton).gameObject;
            Btn(game.transform, "BackButton", "BACK", game.ShowPreviousView);

            PrivacyPolicyMenuView privacy = View<PrivacyPolicyMenuView>(canvas, "PrivacyPolicy", false);
            ui.PrivacyPolicy = privacy;
            Label(privacy.transform, "TitleText", "PRIVACY POLICY");
            Label(privacy.transform, "BodyText", "PLEASE READ AND ACCEPT THE PRIVACY POLICY AND THE END USER LICENSE AGREEMENT.");
            Btn(privacy.transform, "PrivacyPolicyButton", "PRIVACY POLICY", privacy.OnPrivacyPolicyButtonPressed);
            Btn(privacy.transform, "EULAButton", "EULA", privacy.OnPrivacyEULAButtonPressed);
            Check(privacy.transform, "AcceptPolicyToggle", "I ACCEPT", privacy.AcceptStateChanged);
            Button accept = Btn(privacy.transform, "AcceptButton", "CONTINUE", privacy.AcceptButtonPressed);
            // The accept button starts non-interactable and at half alpha through its own
            // CanvasGroup.
            privacy.AcceptButtonCG = accept.gameObject.AddComponent<CanvasGroup>();
            privacy.AcceptButtonCG.interactable = false;
            privacy.AcceptButtonCG.alpha = 0.5f;

            ui.ConfirmDialog = Confirm(canvas);

            Image black = Ui<Image>("Fade", canvas);
            // The fade image is black with zero alpha, so it starts fully transparent.
            black.color = new Color(0f, 0f, 0f, 0f);
            ui.Fade = black.gameObject.AddComponent<FadeToBlack>();
        }

        static void BuildMainMenu()
        {
            Instance("Levels/MAIN_MENU");
            Camera camera = Cam("MenuCamera");
            // The main menu's GameView is the start view and uses this scene's MenuCamera.
            GameView menuView = Make("MenuView", null).AddComponent<GameView>();
            menuView.Type = GameViewTypes.MainMenu;
            menuView.StartView = true;
            menuView.GameViewCamera = camera;

            Transform canvas = MakeCanvas();
            MainMenu menu = canvas.gameObject.AddComponent<MainMenu>();
            menu.GameView = menuView;
            MainMenuView main = View<MainMenuView>(canvas, "MainMenu");
            SelectProfileMenuView select = View<SelectProfileMenuView>(canvas, "SelectProfile", false);
            ProfileMenuView profile = View<ProfileMenuView>(canvas, "Profile", false);
            // One confirm dialog is shared by the main menu, the main view and the profile view.
            ConfirmDialog confirm = Confirm(canvas);
            menu.EntryView = main;
            menu.SelectProfileMenu = select;
            menu.ProfileMenu = profile;
            menu.ConfirmDialog = confirm;

            main.ConfirmDialog = confirm;
            main.ProfileMenuView = profile;
            // "New game" does not start a game directly. It opens the profile selection.
            main.NeGameButton = Loc(Btn(main.transform, "NewGameButton", "NEW GAME", select.ShowMenuView), "MenuLabel.NewGame");
            main.SettingsButton = Loc(Btn(main.transform, "SettingsButton", "SETTINGS", main.ShowSettingsMenu), "MenuLabel.Settings");
            main.HardcoreButton = Loc(Btn(main.transform, "HardcoreButton", "HARDCORE", main.PlayHardcorePressed), "MenuLabel.Hardcore");
            Loc(Btn(main.transform, "QuitButton", "QUIT", main.BackButtonPressed), "MenuLabel.Quit");
            GameObject blocker = Make("GameServicesBlocker", main.transform, true);
            main.gameServicesBlocker = blocker.AddComponent<CanvasGroup>();
            Label(blocker.transform, "GameServicesText", "SIGNING IN");
            // The sign-in blocker is built with its label and then deactivated, so it starts
            // hidden.
            blocker.SetActive(false);

            Loc(Label(select.transform, "TitleText", "SELECT PROFILE"), "MenuLabel.SelectProfile");
            select.ProfilesText = Label(select.transform, "ProfilesText", "");
            select.ProfileMenu = profile;
            for (int i = 0; i < 3; i++)
            {
                // Each lambda needs its own copy of the index. A C# for-loop variable is shared by
                // all iterations, so capturing i directly would give all three buttons the value
                // 3.
                int index = i;
                Btn(select.transform, "Profile" + (i + 1) + "Button", "PROFILE " + (i + 1), () => select.SelectProfile(index));
            }
            Loc(Btn(select.transform, "BackButton", "BACK", select.ShowPreviousView), "MenuLabel.Back");

            profile.ConfirmDialog = confirm;
            profile.LevelNameLabel = Label(profile.transform, "LevelNameText", "");
            profile.ContinueButton = Loc(Btn(profile.transform, "ContinueButton", "CONTINUE", profile.ContinuePressed), "MenuLabel.Continue");
            Loc(Btn(profile.transform, "NewGameButton", "NEW GAME", profile.NewGamePressed), "MenuLabel.NewGame");
            Loc(Btn(profile.transform, "BackButton", "BACK", profile.ShowPreviousView), "MenuLabel.Back");
            // the opening cinematic's timeline ends with a signal that starts the new game
            profile.NewGameCinematic = Cinematic("OpeningCinematic", 3f, false);
            // Cinematic wires a listener that triggers this object's Triggerable when the 3-second
            // timeline finishes. This action then calls StartNewGame.
            profile.NewGameCinematic.gameObject.AddComponent<UnityEventAction>().Calls.AddListener(profile.StartNewGame);

            GameObject panel = Make("LicensePanel", canvas, true);
            Label(panel.transform, "LicenseTitle", "LICENSE CHECK");
            Text message = Label(panel.transform, "LicenseMessage", "");
            // The license panel is filled with its title and message text, then starts inactive.
            panel.SetActive(false);
            GameObject checkerObject = Make("LicenseChecker", null);
            // The checker and both of its parts live on one object outside the canvas. Only the
            // panel and its message belong to the UI.
            MendelLicenseChecker checker = checkerObject.AddComponent<MendelLicenseChecker>();
            checker.lvlChecker = checkerObject.AddComponent<CheckLVLButton>();
            checker.uiPart = checkerObject.AddComponent<MendelLicenseCheckUI>();
            checker.uiPart.Panel = panel;
            checker.uiPart.MessageText = message;
        }

        static void BuildCredits()
        {
            Instance("Levels/CREDITS");
            Camera camera = Cam("Main Camera");
            GameView view = Make("CreditsView", null).AddComponent<GameView>();
            view.Type = GameViewTypes.Cinematic;
            view.StartView = true;
            view.GameViewCamera = camera;
            // The credits roll plays on awake for 20 seconds. Its Triggerable fires on finishing,
            // and the LoadLevelAction on the same object then returns to MAIN_MENU. The SKIP
            // button below calls the roll's Skip.
            CinematicPlayer roll = Cinematic("CreditsRoll", 20f, true);
            Loader(roll.gameObject, "Levels/MAIN_MENU");
            Transform canvas = MakeCanvas();
            Label(canvas, "TitleText", "CREDITS");
            Label(canvas, "CreditsText", "A GAME BY TALVATIX\nTHANK YOU FOR PLAYING");
            Btn(canvas, "SkipButton", "SKIP", roll.Skip);
        }

        static void BuildResults()
        {
            Instance("Levels/RESULTS_SCENE");
            Cam("Main Camera");
            GameObject completed = Make("GameCompleted", null);
            // The object sends the game-completed event at start. Its listener waits for a
            // StateChanged play-session event and then triggers this object's Triggerable, which
            // runs GameCompletedAction.
            completed.AddComponent<SendGameCompletedEventOnStart>();
            PlaySessionEventsListener listener = completed.AddComponent<PlaySessionEventsListener>();
            listener.RequireEvent = PlaySessionEventArgs.EventType.StateChanged;
            listener.NotifyTriggerable = completed.AddComponent<Triggerable>();
            completed.AddComponent<GameCompletedAction>();
            GameObject loadCredits = Make("LoadCredits", null);
            Triggerable toCredits = loadCredits.AddComponent<Triggerable>();
            Loader(loadCredits, "Levels/CREDITS");
            Transform canvas = MakeCanvas();
            Label(canvas, "TitleText", "THE STATION IS SAFE");
            // The lambda captures toCredits, so CONTINUE triggers LoadCredits directly, and its
            // LoadLevelAction loads CREDITS.
            Btn(canvas, "ContinueButton", "CONTINUE", () => toCredits.Trigger());
        }

        #endregion

        #region Prefabs

        static GameObject BuildLoadingScreen()
        {
            GameObject root = Make("LoadingScreen", null, true);
            // Sort order 100 draws the loading screen above canvases with a lower order.
            root.AddComponent<Canvas>().sortingOrder = 100;
            LoadingScreen screen = root.AddComponent<LoadingScreen>();
            screen.ViewCanvasGroup = root.AddComponent<CanvasGroup>();
            screen.ProgressText = Label(root.transform, "ProgressText", "LOADING");
            // The loading camera is "Untagged", so Camera.main, which Program.ScreenPoint uses,
            // never picks it. Depth 50 renders it after lower-depth cameras.
            Cam("LoadingCamera", root.transform, "Untagged").depth = 50f;
            return root;
        }

        static GameObject BuildDebugConsole()
        {
            GameObject root = Make("DebugConsole", null, true);
            // The console is built inactive. Components on an inactive object do not run Awake
            // until it is first activated, so DebugConsoleCalls wires the field when a copy wakes.
            root.SetActive(false);
            root.tag = "DontDisable";
            root.AddComponent<Camera>();
            // Sort order 200 puts the console above the loading screen's 100.
            root.AddComponent<Canvas>().sortingOrder = 200;
            DebugConsole console = root.AddComponent<DebugConsole>();
            console.commandField = Ui<InputField>("CommandField", root.transform);
            console.resultText = Label(root.transform, "ResultText", "");
            root.AddComponent<DebugConsoleCalls>();
            return root;
        }

        static GameObject BuildDialogPlayer()
        {
            GameObject root = Make("DialogPlayer", null);
            root.AddComponent<ArticyFlowPlayer>();
            root.AddComponent<VOAudioPlayer>();
            DialogPlayer player = root.AddComponent<DialogPlayer>();
            // The debug camera is untagged and starts inactive, so it is neither Camera.main nor
            // rendering.
            player.DebugCamera = Cam("DebugCamera", root.transform, "Untagged").gameObject;
            player.DebugCamera.SetActive(false);
            return root;
        }

        #endregion

        #region Pieces

        static GameObject Make(string name, Transform parent, bool ui = false)
        {
            // UI objects get a RectTransform from the start, so layout components can use it.
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (parent != null)
            {
                // worldPositionStays is false, so the new object keeps its zero local position,
                // rotation and unit scale relative to its parent.
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        static T Ui<T>(string name, Transform parent) where T : Component
        {
            return Make(name, parent, true).AddComponent<T>();
        }

        static Transform MakeCanvas()
        {
            // Every canvas is a root named "Canvas", which is why paths such as
            // "UI_SCENE/Canvas/Pause" resolve through Program.Find.
            return Ui<Canvas>("Canvas", null).transform;
        }

        static void Events()
        {
            GameObject go = Make("EventSystem", null);
            go.AddComponent<EventSystem>();
            go.AddComponent<StandaloneInputModule>();
        }

        /// <summary>
        /// Cameras are tagged "MainCamera" unless the caller says otherwise, so each scene's camera
        /// can be found as Camera.main.
        /// </summary>
        static Camera Cam(string name, Transform parent = null, string tag = "MainCamera")
        {
            GameObject go = Make(name, parent);
            go.tag = tag;
            return go.AddComponent<Camera>();
        }

        static void Instance(string level)
        {
            GameInstance instance = Make("GameInstance", null).AddComponent<GameInstance>();
            // A null level leaves CurrentLevel null. Otherwise the LevelInfo is loaded from
            // Resources at that path.
            instance.CurrentLevel = level == null ? null : Resources.Load<LevelInfo>(level);
        }

        static Text Label(Transform parent, string name, string text)
        {
            Text label = Ui<Text>(name, parent);
            label.text = text;
            return label;
        }

        // A button with its label as first child, named after it ("NewGameButton" -> "NewGameText").
        static Button Btn(Transform parent, string name, string label, UnityAction onClick)
        {
            // The Image is added before the Button, giving the button a graphic. The label is
            // created right after, so it is child 0, which LabelOf relies on. "NewGameButton"
            // becomes "NewGameText".
            Button button = Ui<Image>(name, parent).gameObject.AddComponent<Button>();
            Label(button.transform, name.Replace("Button", "") + "Text", label);
            // With a null handler, the button is built without a listener, and its owner component
            // wires it.
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        // A text of the string table: it follows the language (the designer's LocalizeUGUIText component).
        static Text Loc(Text text, string id)
        {
            // The Text is handed to LocalizeUGUITextDebug along with the string-table ID. The text
            // passed in is what shows until that component changes it.
            LocalizeUGUITextDebug localize = text.gameObject.AddComponent<LocalizeUGUITextDebug>();
            localize.TextMesh = text;
            localize.ID = id;
            return text;
        }

        static Button Loc(Button button, string id)
        {
            Loc(LabelOf(button), id);
            return button;
        }

        static Text LabelOf(Button button)
        {
            // The label must stay the first child. Adding any child before it would make LabelOf
            // return another object's Text, or null.
            return button.transform.GetChild(0).GetComponent<Text>();
        }

        static Slider Slide(Transform parent, string name, string label, string id, UnityAction<float> onChanged)
        {
            // The slider's label is a sibling created just before the slider, so "MusicSlider"
            // gets "MusicText" next to it rather than inside it.
            Loc(Label(parent, name.Replace("Slider", "") + "Text", label), id);
            Slider slider = Ui<Slider>(name, parent);
            slider.onValueChanged.AddListener(onChanged);
            return slider;
        }

        static Toggle Check(Transform parent, string name, string label, UnityAction<bool> onChanged)
        {
            Toggle toggle = Ui<Toggle>(name, parent);
            Label(toggle.transform, name.Replace("Toggle", "") + "Text", label);
            toggle.onValueChanged.AddListener(onChanged);
            return toggle;
        }

        // A menu view; an animated one gets its Animator, CanvasGroup and show/hide clips.
        static T View<T>(Transform parent, string name, bool active = true) where T : MenuView
        {
            // The active flag is set before AddComponent. On an active object, Awake runs inside
            // AddComponent. On an inactive one, Awake waits until the view is activated.
            GameObject go = Make(name, parent, true);
            go.SetActive(active);
            T view = go.AddComponent<T>();
            if (view is AnimatedMenuView animated)
            {
                animated.ViewAnimator = go.AddComponent<Animator>();
                animated.ViewCanvasGroup = go.AddComponent<CanvasGroup>();
                // MenuViewClips is added last because its Awake reads the view's CanvasGroup. On
                // an active view, Awake runs at once, so adding it before ViewCanvasGroup was set
                // would leave the fade without a group.
                go.AddComponent<MenuViewClips>();
            }
            return view;
        }

        static ConfirmDialog Confirm(Transform parent)
        {
            ConfirmDialog dialog = View<ConfirmDialog>(parent, "ConfirmDialog", false);
            dialog.bgFader = Ui<Image>("BackgroundFader", dialog.transform).gameObject;
            dialog.MessageText = Label(dialog.transform, "MessageText", "");
            // The dialog keeps only the two buttons' labels. Their clicks call the dialog's
            // confirm and cancel handlers.
            dialog.ConfirmText = LabelOf(Btn(dialog.transform, "ConfirmButton", "CONFIRM", dialog.OnConfirmPressed));
            dialog.CancelText = LabelOf(Btn(dialog.transform, "CancelButton", "CANCEL", dialog.OnCancelPressed));
            return dialog;
        }

        // The action of the object's Triggerable that loads a level.
        static void Loader(GameObject go, string level)
        {
            // The level is loaded from Resources by path, for example "Levels/MAIN_MENU", and set
            // on a LoadLevelAction on the same object.
            go.AddComponent<LoadLevelAction>().levelToLoad = Resources.Load<LevelInfo>(level);
        }

        // A timeline of that length with its CinematicPlayer; its Triggerable fires when it has finished playing.
        static CinematicPlayer Cinematic(string name, float seconds, bool playOnAwake)
        {
            GameObject go = Make(name, null);
            PlayableDirector director = go.AddComponent<PlayableDirector>();
            // The timeline is created in memory with no tracks, and fixedDuration sets its length.
            // A 3-second cinematic therefore only waits 3 seconds before it finishes.
            TimelineAsset timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            timeline.name = name;
            timeline.fixedDuration = seconds;
            director.playableAsset = timeline;
            director.playOnAwake = playOnAwake;
            CinematicPlayer player = go.AddComponent<CinematicPlayer>();
            player.TargetPlayable = director;
            PlayableDirectorEventsListener listener = go.AddComponent<PlayableDirectorEventsListener>();
            listener.RequireEvent = PlayableDirectorEventArgs.EventType.FinishedPlaying;
            listener.Player = player;
            // The listener and the Triggerable share the cinematic's object, so actions that
            // callers add there, such as Loader or UnityEventAction, run when playback finishes.
            listener.NotifyTriggerable = go.AddComponent<Triggerable>();
            return player;
        }

        static Sprite Icon(string name)
        {
            return new Sprite { name = name };
        }

        // A crew member's slot on the map: name, status icon, and the commands when selected.
        static void CrewSlot(Transform parent, string name)
        {
            GameObject go = Make(name, parent, true);
            go.AddComponent<Image>();
            Button select = go.AddComponent<Button>();
            PDTMenuViewSlot slot = go.AddComponent<PDTMenuViewSlot>();
            // Clicking anywhere on the slot selects its character.
            select.onClick.AddListener(slot.SelectCharacter);
            slot.NameText = Label(go.transform, "NameText", "");
            slot.border = Ui<Image>("Border", go.transform);
            slot.Fill = Ui<Image>("Fill", go.transform);
            slot.StatusIcon = Ui<Image>("StatusIcon", go.transform);
            // The blinking status icon gets its own CanvasGroup as its single blinker.
            slot.statusIconBlinkers = new[] { slot.StatusIcon.gameObject.AddComponent<CanvasGroup>() };
            slot.specialIconsGOS = new[] { Make("NoIcon", go.transform, true), Ui<Image>("WorkingIcon", go.transform).gameObject, Ui<Image>("DeadIcon", go.transform).gameObject };
            slot.StateIcons = new PDTMenuViewSlot.NPCStateIcons
            {
                Stop = Icon("Stop"), Hurry = Icon("Hurry"), Normal = Icon("Normal"), Hide = Icon("Hide"), Scared = Icon("Scared"),
                Deceased = Icon("Deceased"), NeedDirections = Icon("NeedDirections"), Working = Icon("Working"), Nothing = Icon("Nothing"),
                ActuallyNothing = Icon("ActuallyNothing")
            };
            // The blink alpha eases from 0.2 at time 0 to 1 at 0.5. The highlight eases from 0.5
            // at time 0 to 1 at 1.
            slot.iconAlphaBlinkCurve = AnimationCurve.EaseInOut(0f, 0.2f, 0.5f, 1f);
            slot.iconHighLightCurve = AnimationCurve.EaseInOut(0f, 0.5f, 1f, 1f);
            slot.greyColorForNotPlayerCommanded = Color.grey;
            slot.UnselectedMode = Make("Unselected", go.transform, true);
            slot.SelectedMode = Make("Selected", go.transform, true);
            slot.StopGoCommandButton = Command(slot.SelectedMode.transform, "StopGoButton", "STOP", slot.GiveMoveStopCommand);
            slot.RunCommandButton = Command(slot.SelectedMode.transform, "RunButton", "HURRY UP", slot.GiveRunCommand);
            slot.HideCommandButton = Command(slot.SelectedMode.transform, "HideButton", "HIDE", slot.GiveHideCommand);
            // The command buttons live in the Selected group, which starts inactive.
            slot.SelectedMode.SetActive(false);
        }

        static CommandButton Command(Transform parent, string name, string label, UnityAction onClick)
        {
            Button button = Btn(parent, name, label, onClick);
            // The CommandButton gets the button's label, taken as its first child.
            CommandButton command = button.gameObject.AddComponent<CommandButton>();
            command.Label = LabelOf(button);
            return command;
        }

        // The level-complete debrief: the level's and the playthrough's times and ranks, sharing, and the high scores' placement rows at the end.
        static LevelCompleteScoreView ScoreView(Transform parent, MendelLeaderBoardHandler boards)
        {
            // The score view starts hidden and holds two panels: the debrief, and the high scores,
            // which start inactive.
            LevelCompleteScoreView score = View<LevelCompleteScoreView>(parent, "Score", false);
            Transform debrief = Make("Debrief", score.transform, true).transform;
            score.debriefPanel = debrief.gameObject;
            score.levelResultsHeaderText = Label(debrief, "HeaderText", "");
            score.levelTimeText = Label(debrief, "LevelTimeText", "");
            score.levelRankText = Label(debrief, "LevelRankText", "");
            score.singleLevelRankRoller = Ui<Image>("LevelRankRoller", debrief).transform;
            score.levelTimeBoardOpenButton = Btn(debrief, "LevelBoardButton", "LEADERBOARD", score.PressedShowLevelBoardButton);
            Transform total = Make("Total", debrief, true).transform;
            score.totalTimeParent = total.gameObject;
            score.totalTimeText = Label(total, "TotalTimeText", "");
            score.totalRankText = Label(total, "TotalRankText", "");
            score.cumulativeRoller = Ui<Image>("TotalRankRoller", total).transform;
            score.totalTImeBoardOpenButton = Btn(total, "TotalBoardButton", "LEADERBOARD", score.PressedShowTotalBoardButton);
            score.fourNpcMarker = Label(debrief, "AllCrewAliveText", "ALL CREW ALIVE").gameObject;
            score.continueButton = Btn(debrief, "ContinueButton", "CONTINUE", score.PressedContinue);
            score.continueOrNextButtonText = LabelOf(score.continueButton);
            // Sharing: the buttons leave the screenshot, the game's name comes on it.
            LevelCompleteSocialStuffHandler social = debrief.gameObject.AddComponent<LevelCompleteSocialStuffHandler>();
            Button share = Btn(debrief, "ShareButton", "SHARE", social.PressedTakeScreenAndShare);
            // During a screenshot, the share and continue buttons are switched off and the title
            // label carrying Application.productName is switched on.
            social.stuffTOToggleOffForScreenShot = new List<GameObject> { share.gameObject, score.continueButton.gameObject };
            social.stuffTOToggleOnOnlyForScreenShot = new List<GameObject> { Label(debrief, "ShareTitleText", Application.productName).gameObject };

            GameObject high = Make("HighScores", score.transform, true);
            high.AddComponent<CanvasGroup>();
            GameCompleteHighScoresBoard board = high.AddComponent<GameCompleteHighScoresBoard>();
            board.TitleText = Label(high.transform, "TitleText", "HIGH SCORES");
            // The board has three placement rows, "Row1" to "Row3", each with rank, name and score
            // texts.
            board.Rows = new ScorePlacingUIItem[3];
            for (int i = 0; i < board.Rows.Length; i++)
            {
                ScorePlacingUIItem row = board.Rows[i] = Make("Row" + (i + 1), high.transform, true).AddComponent<ScorePlacingUIItem>();
                row.rankText = Label(row.transform, "RankText", "");
                row.nameText = Label(row.transform, "NameText", "");
                row.scoreText = Label(row.transform, "ScoreText", "");
            }
            Btn(high.transform, "ContinueButton", "CONTINUE", score.PressedContinueFromHighScoresScreen);
            // The high-scores panel is deactivated after it is built and is handed to the score
            // view as its highScoresPanel.
            high.SetActive(false);
            score.highScoresPanel = high;
            return score;
        }

        #endregion
    }

    // The show and hide clips of an AnimatedMenuView's Animator as made in the editor: a change of its "Visible" parameter plays
    // a clip that fades the view's CanvasGroup, and the clip's animation events call MenuViewShow/HideEvent at its start and
    // MenuViewShow/HideDoneEvent at its end. A view starts in the hidden state.
    public class MenuViewClips : MonoBehaviour
    {
        /// <summary>
        /// The length of each fade in seconds. A full show or hide takes this long, using unscaled
        /// time.
        /// </summary>
        public float Length = 0.25f;

        AnimatedMenuView view;
        bool shown;
        /// <summary>
        /// The time into the current fade, or -1 when no fade is running.
        /// </summary>
        float played = -1f;

        void Awake()
        {
            // The view starts invisible: alpha 0 and no interaction or raycasts, matching the
            // hidden state.
            view = GetComponent<AnimatedMenuView>();
            if (view.ViewCanvasGroup != null)
            {
                view.ViewCanvasGroup.alpha = 0f;
            }
            view.SetGroupToIgnoreInteractionAndRaycast();
        }

        void Update()
        {
            bool visible = view.ViewAnimator.GetBool("Visible");
            // A fade starts when the Animator's "Visible" changes. It also starts when "Visible"
            // is set and no fade is running but the view still reports itself not visible, which
            // replays the show.
            if (visible != shown || (visible && played < 0f && !view.Visible))
            {
                // A reversal during a fade starts the new fade where the old one left the alpha.
                // With Length 0.25, a show at 0.1 has alpha 0.4. Hiding then sets played to 0.15,
                // and 1 - 0.15/0.25 = 0.4. A reversal after a fade has finished, or a replayed
                // show, starts from 0.
                played = visible != shown && played >= 0f ? Length - played : 0f;
                shown = visible;
                if (shown)
                {
                    view.MenuViewShowEvent();
                }
                else
                {
                    view.MenuViewHideEvent();
                }
            }
            if (played < 0f)
            {
                return;
            }
            // Unscaled time keeps menus fading while the game is paused with timeScale 0. The
            // clamp makes the last step land exactly on Length.
            played = Mathf.Min(played + Time.unscaledDeltaTime, Length);
            if (view.ViewCanvasGroup != null)
            {
                view.ViewCanvasGroup.alpha = shown ? played / Length : 1f - played / Length;
            }
            if (played >= Length)
            {
                // Setting played to -1 ends the fade before the done event is raised, so a change
                // in the handler starts a new fade on the next Update.
                played = -1f;
                if (shown)
                {
                    view.MenuViewShowDoneEvent();
                }
                else
                {
                    view.MenuViewHideDoneEvent();
                }
            }
        }
    }

    // A TriggerableAction that calls what the designer set in its UnityEvent (e.g. the opening cinematic's end signal).
    public class UnityEventAction : TriggerableAction
    {
        public UnityEvent Calls = new UnityEvent();

        public override void TriggerAction(ActorController triggerer = null)
        {
            // The base action runs first, then the listeners in the order they were added.
            base.TriggerAction(triggerer);
            Calls.Invoke();
        }
    }

    // The entry scene's start: triggers the Triggerable on its object once the GameInstance has initialized the scene.
    public class LevelInitializedTrigger : MonoBehaviour
    {
        void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
            // calling a disabled or destroyed trigger.
            GameInstance.onLevelInitialized += Fire;
        }

        void OnDisable()
        {
            GameInstance.onLevelInitialized -= Fire;
        }

        void Fire()
        {
            // A Triggerable must be on the same object. BuildEntry adds one next to this
            // component.
            GetComponent<Triggerable>().Trigger();
        }
    }

    // The console field's On End Edit event as set in the prefab, wired when the copy wakes so that it calls its own console.
    public class DebugConsoleCalls : MonoBehaviour
    {
        void Awake()
        {
            DebugConsole console = GetComponent<DebugConsole>();
            // By Awake, BuildDebugConsole has already set commandField. Program.ConsoleCommand's
            // onEndEdit call therefore reaches SubmitCommand.
            console.commandField.onEndEdit.AddListener(console.SubmitCommand);
        }
    }
}
