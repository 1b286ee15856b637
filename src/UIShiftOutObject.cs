/*
 * Places a RectTransform at PositionIn or PositionOut instantly, according to IS_ACTIVE, with no
 * animation.
 */
using UnityEngine;

public partial class UIShiftOutObject : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTransform;
    private bool first = true;
    [SerializeField] public Vector2 PositionIn;
    [SerializeField] public Vector2 PositionOut;

    public bool IS_ACTIVE
    {
        get;
        private set;
    }

    public virtual void SetActive(bool isActive)
    {
        // Repeated calls with the same state are ignored. The exception is the first call, which
        // always applies a position, even when false matches the default IS_ACTIVE.
        if (isActive == IS_ACTIVE && !first)
        {
            return;
        }
        first = false;
        IS_ACTIVE = isActive;
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        if (IS_ACTIVE)
        {
            rectTransform.anchoredPosition = PositionIn;
        }
        else
        {
            rectTransform.anchoredPosition = PositionOut;
        }
    }
}
