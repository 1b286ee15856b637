using UnityEngine;

/// <summary>
/// Slides a panel between a hidden (out) and a shown (in) anchored position. Panels stay active
/// while hidden; only the position changes, so SetActive(false) moves the panel out of view.
/// </summary>
public class UIShiftHider : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Vector2 positionIn = Vector2.zero;
    [SerializeField]
    private Vector2 positionOut = new Vector2(0f, -2000f);
    /// <summary>
    /// Share of the travel covered per second; 10 moves the panel fully in about 0.1 s. Zero or
    /// less snaps at once.
    /// </summary>
    [SerializeField]
    private float shiftSpeed = 10.0f;

    private float currentTime;

    public bool IS_ACTIVE
    {
        get;
        private set;
    }

    /// <summary>
    /// Moves the in position, e.g. to open a menu next to the clicked object. An active panel jumps
    /// to the new position at once.
    /// </summary>
    public void SetPosIn(Vector2 posIn)
    {
        positionIn = posIn;
        if (IS_ACTIVE && currentTime >= 1f)
        {
            ApplyPosition();
        }
    }

    public void SetActive(bool isActive)
    {
        IS_ACTIVE = isActive;
        if (shiftSpeed <= 0f)
        {
            currentTime = isActive ? 1f : 0f;
        }
        ApplyPosition();
    }

    private void Update()
    {
        float target = IS_ACTIVE ? 1f : 0f;
        if (currentTime == target)
        {
            return;
        }
        currentTime = IS_ACTIVE
            ? Mathf.Clamp01(currentTime + Time.deltaTime * shiftSpeed)
            : Mathf.Clamp01(currentTime - Time.deltaTime * shiftSpeed);
        ApplyPosition();
    }

    private void ApplyPosition()
    {
        RectTransform rt = rectTransform != null ? rectTransform : transform as RectTransform;
        if (rt == null)
        {
            return;
        }
        rt.anchoredPosition = Vector2.Lerp(positionOut, positionIn, currentTime);
    }
}
