/*
 * Holds its owner overview panel, the trait and its index; clicks and hovering go to the owner
 * only while both owner and trait are set, while leaving the row reports to any owner. The
 * background shade follows the pointer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One trait of a colonist in the overview. Hovering or clicking hands the row to the overview
/// panel, which shows the trait's details.
/// </summary>
public class UINpcTraitValuePanelScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private Image imagePanel = null;

    public NpcTraitInfo NpcTraitInfo;
    public int Index;

    private UICreatureGEOverviewPanelScript owner;
    private bool isPointerIn;

    public void ReInitInGame(UICreatureGEOverviewPanelScript owner, NpcTraitInfo npcTraitInfo, int index)
    {
        this.owner = owner;
        NpcTraitInfo = npcTraitInfo;
        Index = index;
        if (textTitle != null)
        {
            // The title is read without a null check, so npcTraitInfo must not be null here,
            // although the pointer handlers check for it.
            textTitle.text = npcTraitInfo.Title;
        }
        UpdateSelected();
    }

    private void UpdateSelected()
    {
        if (imagePanel != null)
        {
            // Unlike expectation rows, the highlight needs only the pointer over the row, not a
            // trait.
            imagePanel.color = isPointerIn ? MainManager.Constants.COLOR_PANEL_DEFAULT_50 : MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (owner != null && NpcTraitInfo != null)
        {
            owner.ButtonActionTraitSlot(this);
            AudioKeys.Play("aui_ui_click00");
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
        UpdateSelected();
        if (owner != null && NpcTraitInfo != null)
        {
            owner.ButtonActionTraitSlotPointerIn(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        UpdateSelected();
        // Exit needs no trait, so the owner hears it even for a row whose trait is unset.
        if (owner != null)
        {
            owner.ButtonActionTraitSlotPointerOut();
        }
    }
}
