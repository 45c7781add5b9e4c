// The settings menu: opens its audio, language and game settings pages through the menu view controller.
namespace TalvaTix.UI
{
    public class SettingsMenuView : AnimatedMenuView
    {
        public AudioSettingsMenuView AudioSettingsMenu;
        public LanguageSettingsMenuView LanguageSettingsMenu;
        public GameSettingsMenuView GameSettingsMenu;

        /// <summary>
        /// Initializes the language and game pages once each, skipping any that are null or already
        /// initialized. It then sets its own flag without calling base.Initialize.
        /// </summary>
        public override void Initialize()
        {
            InitializeIfNotInitialized(LanguageSettingsMenu);
            InitializeIfNotInitialized(GameSettingsMenu);
            Initialized = true;
        }

        public void ShowAudioSettings()
        {
            // Each Show method hands the page to MenuViewController.ChangeView, even if its field
            // is unassigned.
            MenuViewController.ChangeView(AudioSettingsMenu);
        }

        public void ShowLanguageSettings()
        {
            MenuViewController.ChangeView(LanguageSettingsMenu);
        }

        public void ShowGameSettings()
        {
            MenuViewController.ChangeView(GameSettingsMenu);
        }
    }
}
