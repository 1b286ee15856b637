using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on a colonist row of the trade menu: while the pointer is over it, the trade menu's
/// colonist info shows Npc.
/// </summary>
public class UITradeNpcInfoListenerPanelScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Npc Npc;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Npc == null)
        {
            return;
        }
        MainManager.UIManager.UITradeMainPanelScript.UITradeNpcInfoPanelScript.ReInit(Npc);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MainManager.UIManager.UITradeMainPanelScript.UITradeNpcInfoPanelScript.SetNull();
    }
}
