// Stand-in for the Unity engine (UnityEngine.UI): Image, a UI element showing a sprite. Keeps sprite, fill and kind.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        private float fill = 1f;

        public Sprite sprite { get; set; }

        public Type type { get; set; }

        /// <summary>How much of a Filled image shows, kept between 0 and 1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
