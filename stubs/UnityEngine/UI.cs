// Stand-in for Unity's UI package (not rebuilt): each element keeps what the scripts set, and adding
// one gives its object a RectTransform.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}
