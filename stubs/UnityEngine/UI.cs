// Stand-in for the Unity engine's UI, written from the calls in src/: an image is its fill and its
// colour, drawn nowhere.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
        public Color color = Color.white;
    }
}
