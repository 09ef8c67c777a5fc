// Stand-in for Unity's UI module (UnityEngine.UI) and TextMeshPro (TMPro): the graphics the HUD is
// made of, holding their colours, fill and text.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public enum FillMethod { Horizontal, Vertical }
        public enum Type { Simple, Filled }

        public float fillAmount = 1f;
        public FillMethod fillMethod;
        public Type type;
    }

    public class RawImage : Graphic
    {
    }
}

namespace TMPro
{
    public struct VertexGradient
    {
        public Color topLeft, topRight, bottomLeft, bottomRight;

        public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
        {
            this.topLeft = topLeft;
            this.topRight = topRight;
            this.bottomLeft = bottomLeft;
            this.bottomRight = bottomRight;
        }
    }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public Color faceColor = Color.white;
        public VertexGradient colorGradient;
    }
}
