/*
 * Keeps a TextMeshPro text in step with the Articy localization for ID, refreshing it on start and
 * on every language change until destroyed.
 */
using UnityEngine;
using Articy.Unity;
using TMPro;

public class LocalizeTextMeshPro : MonoBehaviour
{
    public TextMeshPro TextMesh;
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
        var loc = Localize.FromID(ID);

        var old = TextMesh.text;

        // Toggling the object off and on around the change runs its components' disable and enable
        // callbacks with the new text in place.
        gameObject.SetActive(false);
        TextMesh.text = loc;
        gameObject.SetActive(true);

        Debug.Log(LogText.System(GetType().Name + " : Langugage changed - " + old + " => " + loc));

    }
}
