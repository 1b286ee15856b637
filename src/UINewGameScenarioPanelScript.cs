/*
 * Keeps three preset lists, each with a current index, and links them to three drop-down menus
 * whose entries are the preset titles in list order, so a menu position is also the list index.
 * Each menu gets the matching Select method as its callback. That method checks and stores the
 * index, passes the chosen preset to NpcMainManager and rewrites all three description texts from
 * the current indices.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The scenario part of the new-game menu: three presets, read from the main-menu data by the
/// ItemLoader, for the start colonists, the start items and the start technologies. Picking a
/// preset hands it to NpcMainManager, which sets up the new game from it.
/// </summary>
public class UINewGameScenarioPanelScript : MonoBehaviour
{
    /// <summary>
    /// One start-colonist preset; the whole object, with its Colonists count and MaxSkillLevel,
    /// goes to NpcMainManager.ReInitStartColonists when picked, while Title fills the menu entry
    /// and Description the text below it.
    /// </summary>
    public class UIItemScenarioColonist
    {
        public string Title;
        public string Description;
        public int Colonists;
        public int MaxSkillLevel;
        public string TitleKey;
        public string DescriptionKey;
    }

    /// <summary>
    /// One start-item preset; MaxStartItemsValue and ItemUnits go with the object to
    /// NpcMainManager.ReInitItemsStartValue, and ItemUnits starts as an empty list rather than
    /// null.
    /// </summary>
    public class UIItemScenarioItem
    {
        public string Title;
        public string Description;
        public float MaxStartItemsValue;
        public List<ItemUnitResource> ItemUnits = new List<ItemUnitResource>();
        public string TitleKey;
        public string DescriptionKey;
    }

    /// <summary>
    /// One start-technology preset; ScienceFields goes with the object to
    /// NpcMainManager.ReInitStartTechnologies and starts empty rather than null.
    /// </summary>
    public class UIItemScenarioTechnology
    {
        public string Title;
        public string Description;
        public List<int> ScienceFields = new List<int>();
        public string TitleKey;
        public string DescriptionKey;
    }

    /// <summary>
    /// The order of each list is the order of its menu entries, so one index is valid for both.
    /// </summary>
    public List<UIItemScenarioColonist> UIItemScenarioColonists = new List<UIItemScenarioColonist>();
    public List<UIItemScenarioItem> UIItemScenarioItems = new List<UIItemScenarioItem>();
    public List<UIItemScenarioTechnology> UIItemScenarioTechnologies = new List<UIItemScenarioTechnology>();

    [SerializeField] private UIDropDownMenu dropDownColonists = null;
    [SerializeField] private UIDropDownMenu dropDownItems = null;
    [SerializeField] private UIDropDownMenu dropDownTechnologies = null;
    [SerializeField] private TextMeshProUGUI textDescriptionColonists = null;
    [SerializeField] private TextMeshProUGUI textDescriptionItems = null;
    [SerializeField] private TextMeshProUGUI textDescriptionTechnologies = null;

    /// <summary>
    /// ReInit hands these to the menus as their starting entry, so the last pick is the one shown
    /// again.
    /// </summary>
    public int CurrentIndexColonists = 0;
    public int CurrentIndexItems = 0;
    public int CurrentIndexTechnologies = 0;

    /// <summary>
    /// Fills the three selectors from the loaded presets and shows the current choices.
    /// </summary>
    public void ReInit()
    {
        List<string> titles = new List<string>();
        foreach (UIItemScenarioColonist u in UIItemScenarioColonists) { titles.Add(u.Title); }
        // A missing menu is skipped, but the description texts are still written at the end.
        if (dropDownColonists != null) { dropDownColonists.ReInit(CurrentIndexColonists, SelectColonists, titles); }

        titles = new List<string>();
        foreach (UIItemScenarioItem u in UIItemScenarioItems) { titles.Add(u.Title); }
        if (dropDownItems != null) { dropDownItems.ReInit(CurrentIndexItems, SelectItems, titles); }

        titles = new List<string>();
        foreach (UIItemScenarioTechnology u in UIItemScenarioTechnologies) { titles.Add(u.Title); }
        if (dropDownTechnologies != null) { dropDownTechnologies.ReInit(CurrentIndexTechnologies, SelectTechnologies, titles); }

        UpdateDescriptions();
    }

    /// <summary>
    /// Indices outside the presets are ignored.
    /// </summary>
    public void SelectColonists(int index)
    {
        // Rejects indices outside the list, e.g. index 3 with three presets, so the stored index
        // and NpcMainManager keep the last valid preset; an empty list rejects every index.
        if (index < 0 || index >= UIItemScenarioColonists.Count) { return; }
        CurrentIndexColonists = index;
        NpcMainManager.ReInitStartColonists(UIItemScenarioColonists[index]);
        UpdateDescriptions();
    }

    public void SelectItems(int index)
    {
        if (index < 0 || index >= UIItemScenarioItems.Count) { return; }
        CurrentIndexItems = index;
        NpcMainManager.ReInitItemsStartValue(UIItemScenarioItems[index]);
        UpdateDescriptions();
    }

    public void SelectTechnologies(int index)
    {
        if (index < 0 || index >= UIItemScenarioTechnologies.Count) { return; }
        CurrentIndexTechnologies = index;
        NpcMainManager.ReInitStartTechnologies(UIItemScenarioTechnologies[index]);
        UpdateDescriptions();
    }

    /// <summary>
    /// Rewrites all three texts even when only one pick changed; an index at or past the end of its
    /// list, as with an empty list and index 0, gives an empty text instead of a lookup.
    /// </summary>
    private void UpdateDescriptions()
    {
        if (textDescriptionColonists != null)
        {
            textDescriptionColonists.text = CurrentIndexColonists < UIItemScenarioColonists.Count ? UIItemScenarioColonists[CurrentIndexColonists].Description : string.Empty;
        }
        if (textDescriptionItems != null)
        {
            textDescriptionItems.text = CurrentIndexItems < UIItemScenarioItems.Count ? UIItemScenarioItems[CurrentIndexItems].Description : string.Empty;
        }
        if (textDescriptionTechnologies != null)
        {
            textDescriptionTechnologies.text = CurrentIndexTechnologies < UIItemScenarioTechnologies.Count ? UIItemScenarioTechnologies[CurrentIndexTechnologies].Description : string.Empty;
        }
    }
}
