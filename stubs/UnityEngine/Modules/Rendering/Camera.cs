// Stand-in for the Unity engine (UnityEngine): Camera. There is no renderer: Render() draws no
// geometry and leaves its target texture cleared to backgroundColor, which is what a camera with
// nothing in view shows. Field of view, clip planes and culling mask are kept.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.30f, 0.47f, 0f);

        /// <summary>Layers drawn (bit n = layer n); all by default.</summary>
        public int cullingMask { get; set; } = -1;

        /// <summary>Where Render draws; null is the screen.</summary>
        public RenderTexture targetTexture { get; set; }

        /// <summary>Renders one frame into targetTexture now (the screen has no pixels here).</summary>
        public void Render()
        {
            if (targetTexture != null)
            {
                targetTexture.Fill(backgroundColor);
            }
        }
    }
}
