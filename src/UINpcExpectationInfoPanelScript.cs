/*
 * Fills the detail box from a container: the expectation's texts come from its NpcExpectationInfo,
 * while the wanted item and the checked and met flags come from the container itself. ReInit opens
 * the panel and keeps the container; SetNull closes it and drops the container, and IsActive
 * follows both.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Details of one colonist expectation: title, description, effects, whether it is met, and for a
/// furniture expectation the item the colonist wants.
/// </summary>
public class UINpcExpectationInfoPanelScript : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textDescription = null;
    [SerializeField] private TextMeshProUGUI textEffectPoints = null;
    [SerializeField] private TextMeshProUGUI textState = null;

    public NpcExpectationInfoContainer NpcExpectationInfoContainer;
    public bool IsActive;

    /// <summary>
    /// A container without expectation closes the panel.
    /// </summary>
    public void ReInit(NpcExpectationInfoContainer npcExpectationInfoContainer)
    {
        // A null container and one without info both close the panel, so nothing below reads a
        // missing info.
        if (npcExpectationInfoContainer == null || npcExpectationInfoContainer.NpcExpectationInfo == null)
        {
            SetNull();
            return;
        }
        NpcExpectationInfoContainer = npcExpectationInfoContainer;
        IsActive = true;
        gameObject.SetActive(true);

        NpcExpectationInfo info = npcExpectationInfoContainer.NpcExpectationInfo;
        if (textTitle != null)
        {
            textTitle.text = info.Title;
        }
        if (textDescription != null)
        {
            string description = info.Description;
            // A negative WantedItemID means no wanted item; e.g. ID 5 adds that item's name on a
            // new line under the description.
            if (npcExpectationInfoContainer.WantedItemID >= 0)
            {
                description += "\n" + ItemDataBase.TryGetName(npcExpectationInfoContainer.WantedItemID);
            }
            textDescription.text = description;
        }
        if (textEffectPoints != null)
        {
            // A null or empty effects text hides the line, and null is written as an empty string.
            textEffectPoints.enabled = !string.IsNullOrEmpty(info.EffectPoints);
            textEffectPoints.text = info.EffectPoints ?? string.Empty;
        }
        if (textState != null)
        {
            // The mark shows only once the expectation was checked: "+" in green when met, "-" in
            // red when not.
            textState.enabled = npcExpectationInfoContainer.IsChecked;
            textState.text = npcExpectationInfoContainer.IsMet ? "+" : "-";
            textState.color = npcExpectationInfoContainer.IsMet ? MainManager.Constants.COLOR_TEXT_GENERAL_GREEN : MainManager.Constants.COLOR_TEXT_GENERAL_RED;
        }
        if (rectTransform != null)
        {
            // The box grows with the texts, so it is measured again in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }

    public void SetNull()
    {
        NpcExpectationInfoContainer = null;
        IsActive = false;
        gameObject.SetActive(false);
    }
}
