/*
 * Keeps the top work overview list, with one main row per colonist. Each row is linked to six
 * section panels that were created under their own content transforms. Init must run first: it
 * binds the five switch buttons and syncs each one with its shift panel.
 * InitUITopWorkSlotPanelScript and RemoveNpc add or remove a colonist's panels, then resize the
 * scroll content and the vertical line from the colonist count in NpcManager. The job and schedule
 * handlers take a row index and forward the change to that row's Npc controllers, while LateUpdate
 * keeps the back panel aligned horizontally with its parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITopWorkPanelScript : MonoBehaviour
{
    /// <summary>
    /// These are the heights used by RecalculateScrollRectContentHeight. Each colonist adds
    /// PANELHEIGHT, and the vertical line starts at START_PANEL_HEIGHT. MAX_COLONISTS caps only how
    /// many rows the line counts, not the scroll content.
    /// </summary>
    public static readonly float START_PANEL_HEIGHT = 69f;
    public static readonly float PANELHEIGHT = 53f;
    public static readonly int MAX_COLONISTS = 15;

    [SerializeField] public GameObject PrefabUITopNpcSectionMainPanel;
    [SerializeField] public Transform ContentUITopNpcSectionMainPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionGeneralPanel;
    [SerializeField] public Transform ContentUITopNpcSectionGeneralPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionWeaponsPanel;
    [SerializeField] public Transform ContentUITopNpcSectionWeaponsPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionJobsPanel;
    [SerializeField] public Transform ContentUITopNpcSectionJobsPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionModifiersPanel;
    [SerializeField] public Transform ContentUITopNpcSectionModifiersPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionMoodPanel;
    [SerializeField] public Transform ContentUITopNpcSectionMoodPanel;
    [SerializeField] public GameObject PrefabUITopNpcSectionToolsPanel;
    [SerializeField] public Transform ContentUITopNpcSectionToolsPanel;
    [SerializeField] public UIShiftPanelScript UiShiftPanelScriptNpcWeaponSection;
    [SerializeField] public UIShiftPanelScript UiShiftPanelScriptNpcJobSection;
    [SerializeField] public UIShiftPanelScript UiShiftPanelScriptNpcModifiersSection;
    [SerializeField] public UIShiftPanelScript UiShiftPanelScriptNpcMoodSection;
    [SerializeField] public UIShiftPanelScript UiShiftPanelScriptNpcToolsSection;
    [SerializeField] public UIButtonSwitch UIButtonSwitchTools;
    [SerializeField] public UIButtonSwitch UIButtonSwitchMood;
    [SerializeField] public UIButtonSwitch UIButtonSwitchModifiers;
    [SerializeField] public UIButtonSwitch UIButtonSwitchJobs;
    [SerializeField] public UIButtonSwitch UIButtonSwitchWeapons;
    /// <summary>
    /// Main rows in creation order. A row's index here is the npcIndex the job and schedule
    /// handlers take, and RemoveAt shifts every later row down by one.
    /// </summary>
    public List<UITopNpcSectionMainPanelScript> UITopNpcSectionMainPanelScripts = new List<UITopNpcSectionMainPanelScript>();
    [SerializeField] public RectTransform RectTransformContentScrollRect;
    [SerializeField] public RectTransform RectTransformBackPanel;
    [SerializeField] public RectTransform RectTransformBackPanelParent;

    [SerializeField] private RectTransform rectLineVertical;

    /// <summary>
    /// Each lock flag starts true, and SetModeNull shifts a section in only while its flag is
    /// false.
    /// </summary>
    private bool uiPanelLockedWeapons = true;
    private bool uiPanelLockedJobs = true;
    private bool uiPanelLockedSchedule = true;
    private bool uiPanelLockedMood = true;

    /// <summary>
    /// Added in LateUpdate to the back panel's scaled x position.
    /// </summary>
    [SerializeField] private float XBorderFactor = -2045f;

    public void Init()
    {
        // Four switches react on pointer down, while the tools switch reacts on a full click.
        UIButtonSwitchMood.ActionOnPointerDown = ButtonActionUITopNpcSectionMood;
        UIButtonSwitchModifiers.ActionOnPointerDown = ButtonActionUITopNpcSectionModifiers;
        UIButtonSwitchJobs.ActionOnPointerDown = ButtonActionUITopNpcSectionJobs;
        UIButtonSwitchWeapons.ActionOnPointerDown = ButtonActionUITopNpcSectionWeapons;
        UIButtonSwitchTools.ActionOnPointerClick = ButtonActionUITopNpcSectionTools;

        // A switch shows on exactly when its shift panel is not shifted in, so each button starts
        // out matching whatever state its panel already holds.
        UIButtonSwitchMood.SetOnOff(!UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn);
        UIButtonSwitchModifiers.SetOnOff(!UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn);
        UIButtonSwitchJobs.SetOnOff(!UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn);
        UIButtonSwitchWeapons.SetOnOff(!UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn);
        UIButtonSwitchTools.SetOnOff(!UiShiftPanelScriptNpcToolsSection.UIShiftInfo.IsShiftIn);
    }

    public void DestroyAll()
    {
        // Each row's own DestroyAll runs before its object goes. DestroyImmediate removes the
        // object at once rather than at the end of the frame, and the list is cleared afterwards
        // so it holds no destroyed rows.
        foreach (UITopNpcSectionMainPanelScript uiTopWorkSlotPanelScript in UITopNpcSectionMainPanelScripts)
        {
            uiTopWorkSlotPanelScript.DestroyAll();
            GameObject.DestroyImmediate(uiTopWorkSlotPanelScript.gameObject);
        }
        UITopNpcSectionMainPanelScripts.Clear();
    }

    public UITopNpcSectionMainPanelScript InitUITopWorkSlotPanelScript(Npc npc)
    {
        // Only the main row is handed the list to be added to UITopNpcSectionMainPanelScripts. The
        // section panels get null, so they are reached only through the main row that receives
        // them in ReInit below.
        UITopNpcSectionMainPanelScript uiTopWorkSlotPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionMainPanelScript>(PrefabUITopNpcSectionMainPanel, ContentUITopNpcSectionMainPanel, UITopNpcSectionMainPanelScripts);
        UITopNpcSectionGeneralPanelScript uiTopWorkSlotGeneralPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionGeneralPanelScript>(PrefabUITopNpcSectionGeneralPanel, ContentUITopNpcSectionGeneralPanel, null);
        UITopNpcSectionWeaponPanelScript uiTopWorkSlotWeaponPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionWeaponPanelScript>(PrefabUITopNpcSectionWeaponsPanel, ContentUITopNpcSectionWeaponsPanel, null);
        UITopNpcSectionJobsPanelScript uiTopWorkSlotJobPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionJobsPanelScript>(PrefabUITopNpcSectionJobsPanel, ContentUITopNpcSectionJobsPanel, null);
        UITopNpcSectionMoodPanelScript uiTopWorkSlotMoodPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionMoodPanelScript>(PrefabUITopNpcSectionMoodPanel, ContentUITopNpcSectionMoodPanel, null);
        UITopNpcSectionToolsPanelScript uiTopWorkSlotToolsPanelScript = UITools.CreateAndLinkPanelPrefab<UITopNpcSectionToolsPanelScript>(PrefabUITopNpcSectionToolsPanel, ContentUITopNpcSectionToolsPanel, null);
        // The schedule panel is built from the modifiers prefab into the modifiers content.
        // SetModeNull likewise pairs the schedule lock flag with the modifiers shift panel and
        // switch.
        UITopNpcSectionSchedulePanelScript uiTopWorkSlotSchedulePanelScript = 
            UITools.CreateAndLinkPanelPrefab<UITopNpcSectionSchedulePanelScript>(PrefabUITopNpcSectionModifiersPanel, ContentUITopNpcSectionModifiersPanel, null);
        uiTopWorkSlotGeneralPanelScript.gameObject.SetActive(true);
        uiTopWorkSlotWeaponPanelScript.gameObject.SetActive(true);
        uiTopWorkSlotJobPanelScript.gameObject.SetActive(true);
        uiTopWorkSlotMoodPanelScript.gameObject.SetActive(true);
        uiTopWorkSlotToolsPanelScript.gameObject.SetActive(true);
        uiTopWorkSlotSchedulePanelScript.gameObject.SetActive(true);
        uiTopWorkSlotPanelScript.ReInit(uiTopWorkSlotGeneralPanelScript, uiTopWorkSlotWeaponPanelScript, uiTopWorkSlotJobPanelScript,
            uiTopWorkSlotMoodPanelScript, uiTopWorkSlotSchedulePanelScript, uiTopWorkSlotToolsPanelScript);
        uiTopWorkSlotPanelScript.ReInit(npc);
        // The height is computed from NpcManager.NpcsMainPlayer.Count, not from this list, so the
        // new row is counted only if NpcManager already lists the colonist.
        RecalculateScrollRectContentHeight();
        return uiTopWorkSlotPanelScript;
    }

    public void RemoveNpc(Npc npc)
    {
        // Only the first row whose Npc matches is removed before the loop stops. With no match
        // nothing is removed, but the height is still recalculated.
        for (int i = 0; i < UITopNpcSectionMainPanelScripts.Count; i++)
        {
            if (UITopNpcSectionMainPanelScripts[i].Npc == npc)
            {
                // Destroy takes effect at the end of the frame, so the row is deactivated first to
                // vanish at once. The six section panels are destroyed one by one because they
                // were created under the section content transforms, not under the row.
                UITopNpcSectionMainPanelScripts[i].gameObject.SetActive(false);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionGeneralPanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionWeaponsPanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionJobsPanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionSchedulePanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionMoodPanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].UITopNpcSectionToolsPanelScript.gameObject);
                Destroy(UITopNpcSectionMainPanelScripts[i].gameObject);
                // The break right after this means the loop never visits the shifted indices.
                UITopNpcSectionMainPanelScripts.RemoveAt(i);
                break;
            }
        }
        RecalculateScrollRectContentHeight();
    }

    public void RecalculateScrollRectContentHeight()
    {
        // Content height is PANELHEIGHT per colonist, unclamped: 4 colonists give 53 × 4 = 212.
        // The line adds START_PANEL_HEIGHT and counts at most MAX_COLONISTS rows. So 4 colonists
        // give 69 + 212 = 281, while 20 give 1060 of content but a line of 69 + 53 × 15 = 864.
        Vector2 v2 = this.RectTransformContentScrollRect.sizeDelta;
        v2.y = PANELHEIGHT * NpcManager.NpcsMainPlayer.Count;
        this.RectTransformContentScrollRect.sizeDelta = v2;
        rectLineVertical.sizeDelta = 
            new Vector2(rectLineVertical.sizeDelta.x, START_PANEL_HEIGHT + PANELHEIGHT * Mathf.Clamp(NpcManager.NpcsMainPlayer.Count, 0, MAX_COLONISTS));
    }

    public void SetNpcSelected(Npc npc)
    {
        // Every row is deselected first, so at most one stays selected. A null npc, or one without
        // a row, leaves none selected.
        foreach (UITopNpcSectionMainPanelScript uiTopWorkSlotPanelScript in UITopNpcSectionMainPanelScripts)
        {
            uiTopWorkSlotPanelScript.SetIsSelected(false);
        }
        if (npc != null && npc.UITopNpcSectionMainPanelScript != null)
        {
            npc.UITopNpcSectionMainPanelScript.SetIsSelected(true);
        }
    }

    public void LateUpdate()
    {
        // Nothing is read or moved until MainManager.IS_MAIN_LOADED is true, including
        // UIIconsOverviewPanel.ICON_RECT.
        if (!MainManager.IS_MAIN_LOADED)
        {
            return;
        }
        float xFactor = XBorderFactor;
        Vector2 newAnchored = RectTransformBackPanel.anchoredPosition;
        // Dividing the parent's x position by Screen.width gives a fraction of the screen, which
        // is scaled by ICON_RECT's width. XBorderFactor is then added, minus whatever that width
        // exceeds 1920 by. For example, x 960 on a 1920 screen with a 1920 wide rect gives 0.5 ×
        // 1920 − 2045 = −1085, while a 2400 wide rect gives 1200 − 2045 − 480 = −1325.
        newAnchored.x = RectTransformBackPanelParent.position.x;
        newAnchored.x /= Screen.width;
        newAnchored.x *= UIIconsOverviewPanel.ICON_RECT.rect.width;
        newAnchored.x += xFactor - (UIIconsOverviewPanel.ICON_RECT.rect.width - 1920);
        RectTransformBackPanel.anchoredPosition = newAnchored;
    }

    public void SetModeNull()
    {
        // Four sections are handled here: weapons, jobs, schedule (through the modifiers panel)
        // and mood. Tools has no lock flag and is left alone. Each unlocked section is shifted in
        // and its switch turned off, keeping switch on equal to not shifted in.
        if (!uiPanelLockedWeapons)
        {
            UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn = true;
            UIButtonSwitchWeapons.SetOnOff(false);
        }
        if (!uiPanelLockedJobs)
        {
            UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn = true;
            UIButtonSwitchJobs.SetOnOff(false);
        }
        if (!uiPanelLockedSchedule)
        {
            UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn = true;
            UIButtonSwitchModifiers.SetOnOff(false);
        }
        if (!uiPanelLockedMood)
        {
            UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn = true;
            UIButtonSwitchMood.SetOnOff(false);
        }
    }

    public void ButtonActionUITopNpcSectionWeapons(UIButton uiButton)
    {
        // Flips the shift state, sets the switch to the inverse and plays one sound on leaving the
        // shifted-in state and the other on returning. The jobs, modifiers, mood and tools
        // handlers below repeat this for their own panel and switch, and none reads uiButton.
        UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn = !UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn;
        UIButtonSwitchWeapons.SetOnOff(!UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn);
        if (!UiShiftPanelScriptNpcWeaponSection.UIShiftInfo.IsShiftIn)
        {
            AudioKeys.Play("aui_ingame_com_shiftin");
        }
        else
        {
            AudioKeys.Play("aui_ingame_com_shiftout");
        }
    }

    public void ButtonActionUITopNpcSectionJobs(UIButton uiButton)
    {
        UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn = !UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn;
        UIButtonSwitchJobs.SetOnOff(!UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn);
        if (!UiShiftPanelScriptNpcJobSection.UIShiftInfo.IsShiftIn)
        {
            AudioKeys.Play("aui_ingame_com_shiftin");
        }
        else
        {
            AudioKeys.Play("aui_ingame_com_shiftout");
        }
    }

    public void ButtonActionUITopNpcSectionModifiers(UIButton uiButton)
    {
        UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn = !UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn;
        UIButtonSwitchModifiers.SetOnOff(!UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn);
        if (!UiShiftPanelScriptNpcModifiersSection.UIShiftInfo.IsShiftIn)
        {
            AudioKeys.Play("aui_ingame_com_shiftin");
        }
        else
        {
            AudioKeys.Play("aui_ingame_com_shiftout");
        }
    }

    public void ButtonActionUITopNpcSectionMood(UIButton uiButton)
    {
        UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn = !UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn;
        UIButtonSwitchMood.SetOnOff(!UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn);
        if (!UiShiftPanelScriptNpcMoodSection.UIShiftInfo.IsShiftIn)
        {
            AudioKeys.Play("aui_ingame_com_shiftin");
        }
        else
        {
            AudioKeys.Play("aui_ingame_com_shiftout");
        }
    }

    public void ButtonActionUITopNpcSectionTools(UIButton uiButton)
    {
        UiShiftPanelScriptNpcToolsSection.UIShiftInfo.IsShiftIn = !UiShiftPanelScriptNpcToolsSection.UIShiftInfo.IsShiftIn;
        UIButtonSwitchTools.SetOnOff(!UiShiftPanelScriptNpcToolsSection.UIShiftInfo.IsShiftIn);
        if (!UiShiftPanelScriptNpcToolsSection.UIShiftInfo.IsShiftIn)
        {
            AudioKeys.Play("aui_ingame_com_shiftin");
        }
        else
        {
            AudioKeys.Play("aui_ingame_com_shiftout");
        }
    }

    /// <summary>
    /// A job button in a colonist's row (npcIndex: the row, from 0): one step up or down of the
    /// section's priority.
    /// </summary>
    public void ButtonActionJobSectionPriority(int npcIndex, int sectionIndex, bool isUp)
    {
        // isUp true passes +1 and false passes −1. npcIndex is a position in
        // UITopNpcSectionMainPanelScripts and must be below its Count, or the list indexer throws.
        UITopNpcSectionMainPanelScripts[npcIndex].Npc.NpcJobController.NTChangeJobSectionPriorityAtIndex(sectionIndex, isUp ? 1 : -1);
    }

    /// <summary>
    /// Switches a job section of a colonist's row on or off.
    /// </summary>
    public void ButtonActionJobSectionIsOn(int npcIndex, int sectionIndex)
    {
        UITopNpcSectionMainPanelScripts[npcIndex].Npc.NpcJobController.NTChangeJobSectionIsOnIndex(sectionIndex);
    }

    /// <summary>
    /// One step up or down of a doctor sub section's priority in a colonist's row.
    /// </summary>
    public void ButtonActionJobSubSectionDoctorPriority(int npcIndex, int subSectionIndex, bool isUp)
    {
        // Uses the same ±1 mapping and index rule as the section priority handler.
        UITopNpcSectionMainPanelScripts[npcIndex].Npc.NpcJobController.NTChangeJobSubSectionDoctorPriorityAtIndex(subSectionIndex, isUp ? 1 : -1);
    }

    /// <summary>
    /// Switches how the jobs are chosen (by on/off or by priority), for all colonists of the owner.
    /// </summary>
    public void ButtonActionJobSelectionType(int npcIndex)
    {
        UITopNpcSectionMainPanelScripts[npcIndex].Npc.NpcJobController.NTChangeJobSelectionType();
    }

    /// <summary>
    /// An hour of the schedule section in a colonist's row set to work, free time or sleep.
    /// </summary>
    public void ButtonActionScheduleHour(int npcIndex, int hour, StatusScheduleController.HOUR_TYPE hourType)
    {
        UITopNpcSectionMainPanelScripts[npcIndex].Npc.NpcStatusController.NTChangeScheduleHourType(hour, hourType);
    }
}
