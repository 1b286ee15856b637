using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Details of one colonist trait: title, description and its effects.
/// </summary>
public class UINpcTraitInfoPanelScript : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform = null;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textDescription = null;
    [SerializeField] private TextMeshProUGUI textEffectPoints = null;

    public NpcTraitInfo NpcTraitInfo;
    public bool IsActive;

    /// <summary>
    /// An empty effects text hides that line.
    /// </summary>
    public void ReInit(string description, string effectPoints, NpcTraitInfo npcTraitInfo)
    {
        NpcTraitInfo = npcTraitInfo;
        IsActive = true;
        gameObject.SetActive(true);

        if (textTitle != null)
        {
            textTitle.text = npcTraitInfo != null ? npcTraitInfo.Title : string.Empty;
        }
        if (textDescription != null)
        {
            textDescription.text = description;
        }
        if (textEffectPoints != null)
        {
            textEffectPoints.enabled = !string.IsNullOrEmpty(effectPoints);
            textEffectPoints.text = effectPoints ?? string.Empty;
        }
        if (rectTransform != null)
        {
            // The box grows with the texts, so it is measured again in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }

    public void SetNull()
    {
        NpcTraitInfo = null;
        IsActive = false;
        gameObject.SetActive(false);
    }
}
