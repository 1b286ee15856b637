using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Jobs section of a colonist's top row: one button per job section of the colonist, showing the
/// section's priority, or nothing while the section is off.
/// </summary>
public class UITopNpcSectionJobsPanelScript : MonoBehaviour
{
    /// <summary>
    /// In the order of NpcJobController.NpcJobSections.
    /// </summary>
    [SerializeField] private List<TextMeshProUGUI> textsPriority = new List<TextMeshProUGUI>();

    public void RecheckJobButtons(Npc npc)
    {
        List<NpcJobManager.NpcJobSection> sections = npc.NpcJobController.NpcJobSections;
        for (int i = 0; i < textsPriority.Count; i++)
        {
            if (textsPriority[i] == null)
            {
                continue;
            }
            bool isShown = i < sections.Count && sections[i].IsOn;
            textsPriority[i].text = isShown ? sections[i].Priority.ToString() : string.Empty;
        }
    }
}
