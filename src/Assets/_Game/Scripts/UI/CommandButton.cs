// A crew command button of the PDT slot (stop/go, run, hide): its Button, and its label that the slot changes to the localized command.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.Localisation
{
    public class CommandButton : MonoBehaviour
    {
        public Text Label;

        Button _button;

        public Button Button
        {
            get
            {
                if (_button == null)
                    _button = GetComponent<Button>();
                return _button;
            }
        }

        public void ChangeText(string text)
        {
            if (Label == null)
                Label = GetComponentInChildren<Text>(true);
            if (Label != null)
                Label.text = text;
        }
    }
}
