// Stand-in for the Unity engine (UnityEngine): Camera. There is no renderer: Render() draws no
// geometry and leaves its target texture cleared to backgroundColor, which is what a camera with
// nothing in view shows. Field of view, clip planes and culling mask are kept. main is the first
// enabled camera tagged "MainCamera"; ScreenPointToRay and WorldToScreenPoint are the perspective
// projection of the camera's transform (looking along its forward, scale ignored) with a vertical
// fieldOfView over the whole screen (Screen.width x Screen.height, origin bottom-left).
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

        /// <summary>The first enabled camera on an active GameObject tagged "MainCamera", else null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in LiveObjects.FindLive(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        /// <summary>
        /// The screen point (pixels) where the world point shows; z is its distance in front of the
        /// camera along forward (negative behind it).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = local.x / (local.z * tanHalf * ScreenAspect), y = local.y / (local.z * tanHalf);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }

        /// <summary>The ray from the near clip plane through a screen point (pixels; z is not used).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((2f * position.x / Screen.width - 1f) * tanHalf * ScreenAspect,
                (2f * position.y / Screen.height - 1f) * tanHalf, 1f);
            Vector3 direction = t.rotation * local;
            return new Ray(t.position + direction * nearClipPlane, direction);
        }

        static float ScreenAspect => (float)Screen.width / Screen.height;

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
