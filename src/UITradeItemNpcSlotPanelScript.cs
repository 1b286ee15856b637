using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Has no fields or logic of its own.
/// </summary>
public class UITradeItemNpcSlotPanelScript : MonoBehaviour
{
    public UITradeItemNpcSlotPanelScript()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
