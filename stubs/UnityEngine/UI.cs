// Stand-in for the engine's UI module (UnityEngine.UI): a text's string and an image's fill and
// colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = Color.white;

        // Clamped to 0..1, as in the engine.
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
    }
}
