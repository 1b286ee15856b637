using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mood section of a colonist's top row: a bar filled with the colonist's mood.
/// </summary>
public class UITopNpcSectionMoodPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageMoodFill = null;

    public Npc Npc;

    public void ReInit(Npc npc)
    {
        Npc = npc;
        UpdateMood();
    }

    private void Update()
    {
        UpdateMood();
    }

    private void UpdateMood()
    {
        if (Npc != null && imageMoodFill != null)
        {
            imageMoodFill.fillAmount = Npc.NpcStatusController.StatusMoodController.GetValue01();
        }
    }
}
