// Stand-in for the Unity engine (UnityEngine): Sprite, a rectangle of a texture. Create keeps the
// texture, rect, pivot and pixels-per-unit; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }

        /// <summary>The part of the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        /// <summary>The pivot in pixels from the rect's bottom-left corner (Create takes it normalized).</summary>
        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; }

        /// <summary>A sprite of the given rect; pivot is normalized (0.5, 0.5 is the centre).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : string.Empty,
            };
        }
    }
}
