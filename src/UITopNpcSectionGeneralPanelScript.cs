using TMPro;
using UnityEngine;

/// <summary>
/// General section of a colonist's top row: the colonist's name, highlighted while the colonist is
/// selected.
/// </summary>
public class UITopNpcSectionGeneralPanelScript : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textName = null;
    [SerializeField] private GameObject goSelected = null;

    public Npc Npc;

    public void ReInit(Npc npc)
    {
        Npc = npc;
        if (textName != null && npc != null)
        {
            textName.text = npc.CreatureControlInfo.GetFullName();
        }
    }

    public void SetIsSelected(bool isSelected)
    {
        if (goSelected != null)
        {
            goSelected.SetActive(isSelected);
        }
    }
}
