using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The raid part of the event info panel (attack being prepared, attack under way): who attacks,
/// with how many still standing, the event's description, and how far the raiders got with the
/// destruction they came for. It follows the raid while it is shown.
/// </summary>
public class UIShowAttackComponent : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textAttacker = null;
    [SerializeField] private TextMeshProUGUI textCount = null;
    [SerializeField] private TextMeshProUGUI textDescription = null;
    [SerializeField] private Image imageProgress = null;

    public AIEvent AIEvent;
    public AIControllerNpcAttack AIController;

    public void ReInit(AIEvent aiEvent, AIControllerNpcAttack aiController, string description)
    {
        AIEvent = aiEvent;
        AIController = aiController;
        if (textDescription != null)
        {
            textDescription.text = description ?? string.Empty;
        }
        if (textAttacker != null)
        {
            textAttacker.text = aiController != null && aiController.AIPlayerThis != null ? aiController.AIPlayerThis.GetColonyName() : "-";
        }
        UpdateValues();
    }

    private void Update()
    {
        UpdateValues();
    }

    /// <summary>
    /// Raiders left standing of all that came, and the destruction progress from 0 to 1.
    /// </summary>
    private void UpdateValues()
    {
        if (AIController == null)
        {
            if (textCount != null)
            {
                textCount.text = "-";
            }
            if (imageProgress != null)
            {
                imageProgress.fillAmount = 0f;
            }
            return;
        }
        if (textCount != null)
        {
            int standing = 0;
            foreach (Npc npc in AIController.Npcs)
            {
                if (npc != null && !npc.NpcStatusController.IsDead())
                {
                    standing++;
                }
            }
            textCount.text = standing + " / " + AIController.Npcs.Count;
        }
        if (imageProgress != null)
        {
            imageProgress.fillAmount = AIController.ObjectiveDestructionMaxPoints > 0f ? Mathf.Clamp01(AIController.ObjectiveDestructionPoints / AIController.ObjectiveDestructionMaxPoints) : 0f;
        }
    }
}
