// Stand-in for the Unity engine (UnityEngine): Cursor, the mouse cursor image. There is no screen:
// SetCursor keeps the texture and hot spot it was given (null texture = the system cursor).
namespace UnityEngine
{
    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1,
    }

    public static class Cursor
    {
        /// <summary>The cursor image set last; null is the system cursor.</summary>
        public static Texture2D CurrentTexture { get; private set; }

        /// <summary>The click point within CurrentTexture, in pixels from its top-left corner.</summary>
        public static Vector2 CurrentHotSpot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            CurrentTexture = texture;
            CurrentHotSpot = texture != null ? hotspot : new Vector2(0f, 0f);
        }
    }
}
