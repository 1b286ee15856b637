/*
 * Keeps the owner overview panel, the container and its index, and colours the row: the title by
 * check state, the background by hover. Enter and click reach the owner only while both owner and
 * container are set; exit needs only the owner. ReInitNull clears both, so an empty row neither
 * highlights nor reports.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One expectation of a colonist in the overview: its title, green while met and red while not
/// (plain before its first check). Hovering or clicking hands the row to the overview panel, which
/// shows the expectation's details. An empty row (ReInitNull) keeps the list at its least length.
/// </summary>
public class UINpcExpectationValuePanelScript : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private Image imagePanel = null;

    public NpcExpectationInfoContainer NpcExpectationInfoContainer;
    public int Index;

    /// <summary>
    /// Receives the click and hover calls; null on an empty row.
    /// </summary>
    private UICreatureGEOverviewPanelScript owner;
    /// <summary>
    /// Kept so that a refill while the pointer is over the row keeps the highlight.
    /// </summary>
    private bool isPointerIn;

    public void ReInit(UICreatureGEOverviewPanelScript owner, NpcExpectationInfoContainer npcExpectationInfoContainer, int index)
    {
        this.owner = owner;
        NpcExpectationInfoContainer = npcExpectationInfoContainer;
        Index = index;
        if (textTitle != null)
        {
            NpcExpectationInfo info = npcExpectationInfoContainer != null ? npcExpectationInfoContainer.NpcExpectationInfo : null;
            // Without info the title shows "-".
            textTitle.text = info != null ? info.Title : "-";
            // A missing or not yet checked container gets the plain colour; only a checked one
            // turns green or red.
            if (npcExpectationInfoContainer == null || !npcExpectationInfoContainer.IsChecked)
            {
                textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            }
            else
            {
                textTitle.color = npcExpectationInfoContainer.IsMet ? MainManager.Constants.COLOR_TEXT_GENERAL_GREEN : MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            }
        }
        UpdateSelected();
    }

    public void ReInitNull()
    {
        // Clearing the owner stops every pointer event of an empty row from reaching the overview.
        owner = null;
        NpcExpectationInfoContainer = null;
        if (textTitle != null)
        {
            textTitle.text = "-";
            textTitle.color = MainManager.Constants.COLOR_TEXT_GENERAL_EMPTY;
        }
        UpdateSelected();
    }

    private void UpdateSelected()
    {
        if (imagePanel != null)
        {
            // The highlight needs both the pointer over the row and a container; an empty row
            // keeps the default shade.
            imagePanel.color = isPointerIn && NpcExpectationInfoContainer != null ? MainManager.Constants.COLOR_PANEL_DEFAULT_50 : MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (owner != null && NpcExpectationInfoContainer != null)
        {
            owner.ButtonActionExpectationSlot(this);
            AudioKeys.Play("aui_ui_click00");
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
        UpdateSelected();
        if (owner != null && NpcExpectationInfoContainer != null)
        {
            owner.ButtonActionExpectationSlotPointerIn(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        UpdateSelected();
        // Unlike enter and click, exit does not need a container, only an owner.
        if (owner != null)
        {
            owner.ButtonActionExpectationSlotPointerOut();
        }
    }
}
