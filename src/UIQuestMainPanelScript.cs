using TMPro;
using UnityEngine;

/// <summary>
/// Main panel of a quest event: the quest's title and description and the tasks to accept. While
/// it is open (uiShiftHider active) the event info panel counts its quest event as selected.
/// </summary>
public class UIQuestMainPanelScript : MonoBehaviour
{
    [SerializeField] public UIShiftHider uiShiftHider;
    [SerializeField] private TextMeshProUGUI textTitle = null;
    [SerializeField] private TextMeshProUGUI textDescription = null;
    [SerializeField] private TextMeshProUGUI textAcceptTasks = null;

    public AIEvent AIEvent;

    /// <summary>
    /// Refills the texts of the shown quest, e.g. after the difficulty changed what its tasks ask
    /// for. Does nothing while the panel is closed.
    /// </summary>
    public void ReInitAcceptTasks()
    {
        if (AIEvent == null || !uiShiftHider.IS_ACTIVE)
        {
            return;
        }
        if (textTitle != null)
        {
            textTitle.text = AIEvent.ItemAIEvent.Title;
        }
        if (textDescription != null)
        {
            textDescription.text = AIEvent.ItemAIEvent.Description;
        }
        if (textAcceptTasks != null)
        {
            textAcceptTasks.text = AIEvent.ItemAIEvent.Description2;
        }
    }

    /// <summary>
    /// Closes the panel and drops the event.
    /// </summary>
    public void SetNull()
    {
        AIEvent = null;
        uiShiftHider.SetActive(false);
    }
}
