// Stand-in for the Unity engine (UnityEngine.UI): Text, the legacy UI text element. Keeps its string and size.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string content = string.Empty;

        public virtual string text
        {
            get { return content; }
            set { content = value ?? string.Empty; }
        }
    }
}
