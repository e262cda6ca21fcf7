// Stand-in for TextMeshPro (TMPro): the text label and its font asset. Nothing is drawn; the start
// prints the text.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : UnityEngine.Object { }

    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, UpperCase = 16 }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public TMP_FontAsset font;
        public FontStyles fontStyle;
        public float fontSize = 36, characterSpacing;
        public Color color = new Color(1, 1, 1, 1);
        public bool isRightToLeftText;
    }
}
