using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The work icon of a creature's plate: the job's icon in its "invalid" (grey) look behind, and the
/// "valid" look in front, filled as far as the work has progressed. The job sets the icon when it
/// starts, shows the bar with ReInitTrue, moves it with SetFillAmount and hides it with
/// ReInitFalse when the work stops.
/// </summary>
public class UIIconWorkProgressPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goContent = null;
    [SerializeField] private Image imageIconInvalid = null;
    [SerializeField] private Image imageIconValid = null;

    public bool IsActive;
    public float FillAmount;
    public Sprite SpriteValid;
    public Sprite SpriteInvalid;

    /// <summary>
    /// Shows the progress icon, starting at fillAmount (0 to 1; a new piece of work starts empty).
    /// </summary>
    public void ReInitTrue(float fillAmount = 0f)
    {
        IsActive = true;
        SetContentActive(true);
        SetFillAmount(fillAmount);
    }

    /// <summary>
    /// Hides the progress icon; the icon sprites stay for the next work of the same job.
    /// </summary>
    public void ReInitFalse()
    {
        IsActive = false;
        SetContentActive(false);
        SetFillAmount(0f);
    }

    public void SetFillAmount(float fillAmount)
    {
        FillAmount = Mathf.Clamp01(fillAmount);
        if (imageIconValid != null)
        {
            imageIconValid.fillAmount = FillAmount;
        }
    }

    /// <summary>
    /// The invalid sprite is the background, the valid one the part that fills up.
    /// </summary>
    public void SetIcon(Sprite spriteValid, Sprite spriteInvalid)
    {
        SpriteValid = spriteValid;
        SpriteInvalid = spriteInvalid;
        if (imageIconValid != null)
        {
            imageIconValid.sprite = spriteValid;
        }
        if (imageIconInvalid != null)
        {
            imageIconInvalid.sprite = spriteInvalid;
        }
    }

    private void SetContentActive(bool isActive)
    {
        if (goContent != null)
        {
            goContent.SetActive(isActive);
        }
        else
        {
            gameObject.SetActive(isActive);
        }
    }
}
