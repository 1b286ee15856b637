// Stand-in for the Unity engine (UnityEngine.UI): Graphic, the base of every UI element that would be drawn.
// Nothing is drawn here; colour, material and raycast setting are kept for whoever reads them back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        private Color graphicColor = Color.white;
        private bool isRaycastTarget = true;
        private Material graphicMaterial;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        /// <summary>Whether the element catches the pointer (and so blocks clicks to what lies behind it).</summary>
        public virtual bool raycastTarget
        {
            get { return isRaycastTarget; }
            set { isRaycastTarget = value; }
        }

        public virtual Material material
        {
            get { return graphicMaterial; }
            set { graphicMaterial = value; }
        }

        /// <summary>A UI element's transform is its RectTransform.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
