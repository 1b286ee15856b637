// Stand-in for the Unity engine (UnityEngine): CanvasRenderer, which would draw a UI element. Keeps colour, alpha and cull.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        private Color rendererColor = Color.white;

        public void SetColor(Color color)
        {
            rendererColor = color;
        }
    }
}
