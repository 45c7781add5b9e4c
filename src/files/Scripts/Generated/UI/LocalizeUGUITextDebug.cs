/*
 * Sets a UI Text to the Articy localization for ID at start and again whenever the language
 * changes; the listener is removed on destroy so a destroyed object is not updated.
 */
using UnityEngine;
using Articy.Unity;

public class LocalizeUGUITextDebug : MonoBehaviour
{
    public UnityEngine.UI.Text TextMesh;
    public string ID;

    void Start()
    {
        ArticyDatabase.Localization.OnLanguageChanged.AddListener(OnLanguageChanged);
        UpdateText();
    }

    void OnDestroy()
    {
        ArticyDatabase.Localization.OnLanguageChanged.RemoveListener(OnLanguageChanged);
    }

    private void OnLanguageChanged(string aOldLanguage, string aNewLanguage)
    {
        UpdateText();
    }

    [ContextMenu("UpdateText")]
    void UpdateText()
    {
        TextMesh.text = Localize.FromID(ID);
    }
}
