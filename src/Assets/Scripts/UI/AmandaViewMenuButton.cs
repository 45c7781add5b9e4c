// The map menu's button back to Amanda's own view.
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class AmandaViewMenuButton : ExtendedBehavior
    {
        public Button Button;

        /// <summary>
        /// Falls back to a Button on the same object when none is assigned; with neither, the
        /// component still counts as initialized but does nothing.
        /// </summary>
        public override void Initialize()
        {
            if (Button == null)
                Button = GetComponent<Button>();
            if (Button != null)
                Button.onClick.AddListener(OnPressed);
            Initialized = true;
        }

        public void OnPressed()
        {
            // Presses outside an in-progress session are ignored.
            if (MendelTools.PlaySession.CurrentState != PlaySessionState.InProgress)
                return;
            MendelTools.GameViewController.FindAndSetAmandaView();
        }
    }
}
