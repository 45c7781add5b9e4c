// One button of the monitor menu: stands for a monitor camera, shows its name and selects it when pressed.
using UnityEngine.UI;

namespace TalvaTix.UI
{
    /// <summary>
    /// Pressing does nothing until SetCamera has given the button a target that is not disabled.
    /// </summary>
    public class MonitorButton : ExtendedBehavior
    {
        public Text Label;
        public Button Button;

        public MonitorCamera Target { get; private set; }

        /// <summary>
        /// Uses the Button on this GameObject when none is assigned in the inspector, then hooks
        /// OnPressed to its click. With neither, the button never reacts.
        /// </summary>
        void Awake()
        {
            if (Button == null)
                Button = GetComponent<Button>();
            if (Button != null)
                Button.onClick.AddListener(OnPressed);
        }

        public void SetCamera(MonitorCamera monitorCamera)
        {
            Target = monitorCamera;
            // A null camera hides the whole button and leaves Target null; the early return then
            // skips the label and interactable updates.
            gameObject.SetActive(monitorCamera != null);
            if (monitorCamera == null)
                return;
            if (Label != null)
                Label.text = monitorCamera.name;
            if (Button != null)
                Button.interactable = !monitorCamera.Disabled;
        }

        public void OnPressed()
        {
            if (Target != null && !Target.Disabled)
                Target.SelectCamera();
        }
    }
}
