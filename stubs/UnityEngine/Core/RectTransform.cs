// Stand-in for the Unity engine (UnityEngine): RectTransform, the Transform of UI elements.
// Keeps anchors, pivot and sizeDelta; computes rect from sizeDelta plus the anchored share of the
// parent's rect, and anchoredPosition relative to the anchor reference point. Nothing is laid out
// or drawn.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }

        /// <summary>Position of the pivot relative to the anchor reference point in the parent's rect.</summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 r = AnchorReference();
                return new Vector2(m_LocalPosition.x - r.x, m_LocalPosition.y - r.y);
            }
            set
            {
                Vector2 r = AnchorReference();
                m_LocalPosition = new Vector3(r.x + value.x, r.y + value.y, m_LocalPosition.z);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 Size()
        {
            Vector2 parentSize = ParentSize();
            return new Vector2(m_SizeDelta.x + parentSize.x * (m_AnchorMax.x - m_AnchorMin.x),
                               m_SizeDelta.y + parentSize.y * (m_AnchorMax.y - m_AnchorMin.y));
        }

        Vector2 ParentSize()
        {
            if (!(m_Parent is RectTransform p)) return new Vector2(0f, 0f);
            Rect r = p.rect;
            return new Vector2(r.width, r.height);
        }

        Vector2 AnchorReference()
        {
            if (!(m_Parent is RectTransform p)) return new Vector2(0f, 0f);
            Rect r = p.rect;
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
        }

        /// <summary>Copies the rect state (used by Instantiate).</summary>
        internal void CopyRectFrom(RectTransform other)
        {
            m_AnchorMin = other.m_AnchorMin;
            m_AnchorMax = other.m_AnchorMax;
            m_Pivot = other.m_Pivot;
            m_SizeDelta = other.m_SizeDelta;
        }
    }
}
