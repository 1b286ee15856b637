using UnityEngine;

/// <summary>
/// The icon over a build component (BCM.UIIconFuelRequiredPanelScript): the fuel request sign, and
/// the move sign while the component is marked to be moved to another place (BuildMoveManager
/// sets it).
/// </summary>
public class UIIconFuelRequiredPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goMoveFurniture = null;

    public bool IsMoveFurniture;

    public void SetIsMoveFurniture(bool isMoveFurniture)
    {
        IsMoveFurniture = isMoveFurniture;
        if (goMoveFurniture != null)
        {
            goMoveFurniture.SetActive(isMoveFurniture);
        }
    }
}
