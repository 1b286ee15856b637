using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar over an animal (made by UIIconsOverviewPanel.CreateUIIconHealthPanelScript): its health,
/// coloured by its owner, the aiming bar of a ranged attacker, and the progress icon of the work
/// it does. The icon sits in world space at the animal's position plus the offset of its item.
/// </summary>
public class UIIconHealthPanelScript : MonoBehaviour
{
    [SerializeField] public UIIconWorkProgressPanelScript UIIconWorkProgressPanelScript;
    [SerializeField] private GameObject goContent = null;
    [SerializeField] private Image imageHealth = null;
    [SerializeField] private GameObject goAiming = null;
    [SerializeField] private Image imageAiming = null;

    public AnimalStatusController AnimalStatusController;
    public Vector3 PositionOffset;
    public int OwnerID;
    public float Health01;
    public bool IsAiming;

    private bool isVisible = true;

    /// <summary>
    /// Hidden together with the animal (e.g. under a roof or in the dark).
    /// </summary>
    public bool IsVisible
    {
        get { return isVisible; }
        set
        {
            isVisible = value;
            if (goContent != null)
            {
                goContent.SetActive(value);
            }
        }
    }

    public void Init(AnimalStatusController animalStatusController, Vector3 positionOffset)
    {
        AnimalStatusController = animalStatusController;
        PositionOffset = positionOffset;
        SetAimingActive(false);
        UIIconWorkProgressPanelScript.ReInitFalse();
        ReInitStatusChange();
    }

    /// <summary>
    /// The health bar takes the owner's colour.
    /// </summary>
    public void ReInitFromOwner(int ownerID)
    {
        OwnerID = ownerID;
        if (imageHealth != null)
        {
            imageHealth.color = AIPlayerManager.GetGeneralMaterials(ownerID).MCs.ColorMenuNamePanels;
        }
    }

    /// <summary>
    /// Reads the health again from the animal's status.
    /// </summary>
    public void ReInitStatusChange()
    {
        if (AnimalStatusController != null)
        {
            SetHealth(AnimalStatusController.GetHealthValue01());
        }
    }

    public void SetHealth(float health01)
    {
        Health01 = Mathf.Clamp01(health01);
        if (imageHealth != null)
        {
            imageHealth.fillAmount = Health01;
        }
    }

    public void SetAimingActive(bool isAiming)
    {
        IsAiming = isAiming;
        if (goAiming != null)
        {
            goAiming.SetActive(isAiming);
        }
        if (!isAiming)
        {
            SetAimingValue(0f);
        }
    }

    /// <summary>
    /// How far the aim has come, 0 to 1.
    /// </summary>
    public void SetAimingValue(float aimingFactor)
    {
        if (imageAiming != null)
        {
            imageAiming.fillAmount = Mathf.Clamp01(aimingFactor);
        }
    }

    private void LateUpdate()
    {
        if (AnimalStatusController != null && AnimalStatusController.Animal != null)
        {
            transform.position = AnimalStatusController.Animal.transform.position + PositionOffset;
        }
    }
}
