// The licence check's screen: shown while the check runs and when it fails, with the checker's message.
using UnityEngine;
using UnityEngine.UI;

public class MendelLicenseCheckUI : MonoBehaviour
{
    public GameObject Panel;
    public Text MessageText;

    GameObject Root { get { return Panel != null ? Panel : gameObject; } }

    public void SetVisible()
    {
        Root.SetActive(true);
    }

    public void SetInVisible()
    {
        Root.SetActive(false);
    }

    public void SetText(string text)
    {
        if (MessageText != null)
            MessageText.text = text;
    }
}
