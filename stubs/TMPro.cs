// Stand-in for TextMesh Pro (TMPro): the text and input components the scripts call.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct VertexGradient
    {
        public Color topLeft, topRight, bottomLeft, bottomRight;
        public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
        {
            this.topLeft = topLeft; this.topRight = topRight; this.bottomLeft = bottomLeft; this.bottomRight = bottomRight;
        }
    }

    public class TextMeshProUGUI : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 25;
        public VertexGradient colorGradient;
        public void SetText(string text) { this.text = text; }
        /// <summary>
        /// arg0 is dropped and the text is kept as given; TextMesh Pro writes the number into the
        /// text's {0} placeholder.
        /// </summary>
        public void SetText(string text, float arg0) { this.text = text; }
        public void ForceMeshUpdate() { }
        public float preferredHeight { get { return Layout.height(text, rectTransform.sizeDelta.x, fontSize); } }
        public float preferredWidth { get { return Layout.width(text, fontSize); } }
    }

    public class TMP_InputField : InputBase { }
}
