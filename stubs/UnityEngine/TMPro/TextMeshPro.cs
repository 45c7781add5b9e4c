// Stand-in for TextMesh Pro (Unity package): text components that hold their text.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text = "";
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
