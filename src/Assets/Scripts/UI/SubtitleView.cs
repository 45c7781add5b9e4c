// The subtitle line at the bottom of the screen: the dialog player puts the current line of dialogue into it.
using UnityEngine;
using UnityEngine.UI;

namespace TalvaTix.UI
{
    public class SubtitleView : MenuView
    {
        public Text SubtitleText;

        public void ShowText(string text)
        {
            Show();
            if (SubtitleText != null)
            {
                SubtitleText.text = text;
                SubtitleText.gameObject.SetActive(true);
            }
        }

        public void HideText()
        {
            if (SubtitleText != null)
            {
                SubtitleText.text = string.Empty;
                SubtitleText.gameObject.SetActive(false);
            }
        }

        public override void Hide()
        {
            HideText();
            base.Hide();
        }
    }
}
