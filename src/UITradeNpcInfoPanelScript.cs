using TMPro;
using UnityEngine;

/// <summary>
/// Info box of the trade menu about the colonist under the pointer: face and full name.
/// </summary>
public class UITradeNpcInfoPanelScript : MonoBehaviour
{
    [SerializeField] private UINpcFaceSetPanelScript uiNpcFaceSetPanelScript = null;
    [SerializeField] private TextMeshProUGUI textName = null;

    public Npc Npc;

    public void ReInit(Npc npc)
    {
        Npc = npc;
        if (npc == null)
        {
            SetNull();
            return;
        }
        gameObject.SetActive(true);
        if (uiNpcFaceSetPanelScript != null)
        {
            uiNpcFaceSetPanelScript.ReInitFromCreature(npc, false);
        }
        if (textName != null)
        {
            textName.text = npc.CreatureControlInfo.GetFullName();
        }
    }

    public void SetNull()
    {
        Npc = null;
        gameObject.SetActive(false);
    }
}
