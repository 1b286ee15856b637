using TMPro;
using UnityEngine;

/// <summary>
/// Dialog shown over the game while the players of a network game wait for each other to be ready
/// (the network load closes it with SetNull when everyone is ready or the connection ends).
/// </summary>
public class UINetworkReadyInfoPanelScript : MonoBehaviour
{
    [SerializeField] private UIShiftHider uiShiftHider = null;
    [SerializeField] private TextMeshProUGUI textMsg = null;

    public bool IsActive;

    public void SetNull()
    {
        IsActive = false;
        if (textMsg != null)
        {
            textMsg.text = string.Empty;
        }
        uiShiftHider.SetActive(false);
    }
}
