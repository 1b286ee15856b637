using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One colonist's row in the top work overview (built by UITopWorkPanelScript). The row itself
/// sits in the main column; its section panels (general, weapons, jobs, schedule, mood, tools)
/// sit under the columns of their own sections and are reached only through this row, which
/// fills them from the colonist and passes every refresh on to the section it concerns.
/// </summary>
public class UITopNpcSectionMainPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageSelected = null;

    public Npc Npc;
    public bool IsSelected;

    public UITopNpcSectionGeneralPanelScript UITopNpcSectionGeneralPanelScript;
    public UITopNpcSectionWeaponPanelScript UITopNpcSectionWeaponsPanelScript;
    public UITopNpcSectionJobsPanelScript UITopNpcSectionJobsPanelScript;
    public UITopNpcSectionMoodPanelScript UITopNpcSectionMoodPanelScript;
    public UITopNpcSectionSchedulePanelScript UITopNpcSectionSchedulePanelScript;
    public UITopNpcSectionToolsPanelScript UITopNpcSectionToolsPanelScript;

    /// <summary>
    /// Attaches the section panels of this row; must come before ReInit(Npc).
    /// </summary>
    public void ReInit(UITopNpcSectionGeneralPanelScript general, UITopNpcSectionWeaponPanelScript weapons, UITopNpcSectionJobsPanelScript jobs,
        UITopNpcSectionMoodPanelScript mood, UITopNpcSectionSchedulePanelScript schedule, UITopNpcSectionToolsPanelScript tools)
    {
        UITopNpcSectionGeneralPanelScript = general;
        UITopNpcSectionWeaponsPanelScript = weapons;
        UITopNpcSectionJobsPanelScript = jobs;
        UITopNpcSectionMoodPanelScript = mood;
        UITopNpcSectionSchedulePanelScript = schedule;
        UITopNpcSectionToolsPanelScript = tools;
    }

    /// <summary>
    /// Fills the row and all its sections from the colonist.
    /// </summary>
    public void ReInit(Npc npc)
    {
        Npc = npc;
        if (npc == null)
        {
            return;
        }
        if (UITopNpcSectionGeneralPanelScript != null)
        {
            UITopNpcSectionGeneralPanelScript.ReInit(npc);
        }
        if (UITopNpcSectionMoodPanelScript != null)
        {
            UITopNpcSectionMoodPanelScript.ReInit(npc);
        }
        if (UITopNpcSectionSchedulePanelScript != null)
        {
            UITopNpcSectionSchedulePanelScript.ReInit(npc);
        }
        ReCheckCombatState();
        RecheckWeapons();
        RecheckJobButtons();
        SetIsSelected(IsSelected);
    }

    public void ReCheckCombatState()
    {
        if (Npc != null && UITopNpcSectionWeaponsPanelScript != null)
        {
            UITopNpcSectionWeaponsPanelScript.ReCheckCombatState(Npc);
        }
    }

    /// <summary>
    /// Refreshes the weapon of the weapons section and the tool of the tools section.
    /// </summary>
    public void RecheckWeapons()
    {
        if (Npc == null)
        {
            return;
        }
        if (UITopNpcSectionWeaponsPanelScript != null)
        {
            UITopNpcSectionWeaponsPanelScript.RecheckWeapons(Npc);
        }
        if (UITopNpcSectionToolsPanelScript != null)
        {
            UITopNpcSectionToolsPanelScript.ReInit(Npc);
        }
    }

    public void RecheckJobButtons()
    {
        if (Npc != null && UITopNpcSectionJobsPanelScript != null)
        {
            UITopNpcSectionJobsPanelScript.RecheckJobButtons(Npc);
        }
    }

    public void SetIsSelected(bool isSelected)
    {
        IsSelected = isSelected;
        if (imageSelected != null)
        {
            imageSelected.gameObject.SetActive(isSelected);
        }
        if (UITopNpcSectionGeneralPanelScript != null)
        {
            UITopNpcSectionGeneralPanelScript.SetIsSelected(isSelected);
        }
    }

    /// <summary>
    /// Removes the section panels, which live under other parents and would outlive the row.
    /// </summary>
    public void DestroyAll()
    {
        DestroySection(UITopNpcSectionGeneralPanelScript);
        DestroySection(UITopNpcSectionWeaponsPanelScript);
        DestroySection(UITopNpcSectionJobsPanelScript);
        DestroySection(UITopNpcSectionMoodPanelScript);
        DestroySection(UITopNpcSectionSchedulePanelScript);
        DestroySection(UITopNpcSectionToolsPanelScript);
        UITopNpcSectionGeneralPanelScript = null;
        UITopNpcSectionWeaponsPanelScript = null;
        UITopNpcSectionJobsPanelScript = null;
        UITopNpcSectionMoodPanelScript = null;
        UITopNpcSectionSchedulePanelScript = null;
        UITopNpcSectionToolsPanelScript = null;
        Npc = null;
    }

    private static void DestroySection(MonoBehaviour section)
    {
        if (section != null)
        {
            GameObject.DestroyImmediate(section.gameObject);
        }
    }
}
