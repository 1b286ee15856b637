/*
 * Runs a save/load dialog for named patterns of two kinds, colonists or start items. The pattern
 * lists and the current selection (name and index) are static state on SaveAndLoadManager.
 * ReInit(mode, type) is the entry point: it sets the labels and clears that shared selection and
 * the input, then rebuilds the slot rows and the button states. Clicking a slot or typing a name
 * writes into the shared selection and re-checks which buttons are enabled. The save/load and
 * delete buttons then call the matching SaveAndLoadManager operation for the current Type, and
 * uiShiftHider shows or hides the whole panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIMainSavePatternPanelScript : MonoBehaviour
{
    /// <summary>
    /// MODE decides whether the confirm button saves under a typed name or loads a picked slot.
    /// TYPE decides which pattern list and which SaveAndLoadManager calls are used.
    /// </summary>
    public enum MODE { SAVE, LOAD }
    public enum TYPE { COLONISTS, STARTITEMS }

    [SerializeField] private UIShiftHider uiShiftHider = null;
    [SerializeField] private RectTransform rectTransform = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSelectSaveLoad = null;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSelectDelete = null;
    [SerializeField] private UILanguageText textTitle = null;
    [SerializeField] private UIInputField inputFieldMsg = null;
    [SerializeField] private TextMeshProUGUI textInvalidFileName = null;
    [SerializeField] private GameObject prefabUIMainSavePatternSlotPanel = null;
    [SerializeField] private Transform parentUIMainSavePatternSlotPanels = null;
    [SerializeField] private RectTransform rectTransformSlots = null; //Used for content size fitter
    /// <summary>
    /// Its height is overwritten in ReInitSaveSlots with the fitted height of rectTransformSlots.
    /// </summary>
    [SerializeField] private RectTransform rectTransformSlotsContent = null;

    public MODE Mode = MODE.SAVE;
    public TYPE Type = TYPE.COLONISTS;
    private bool isActive = false;
    private bool isOverwrite = false;
    /// <summary>
    /// Pool of slot rows that only grows, to the largest pattern count seen so far. Nothing here
    /// removes rows; rows beyond the current list are just hidden.
    /// </summary>
    private List<UIMainSavePatternSlotPanelScript> uiMainSavePatternSlotPanelScripts = new List<UIMainSavePatternSlotPanelScript>();

    // -------------------------------------
    // Init / ReInit
    // -------------------------------------
    public void Init()
    {
        gameObject.SetActive(true);
        // The template row stays inactive, so it never shows up as an extra row in the list.
        prefabUIMainSavePatternSlotPanel.gameObject.SetActive(false);
        SetNull();
    }

    /// <summary>
    /// Sizes the pool to the list for the current Type, hides every row, then shows and labels the
    /// first Count rows in list order. Example: 5 pooled rows and 3 colonist patterns leaves rows
    /// 0-2 shown and rows 3-4 hidden.
    /// </summary>
    public void ReInitSaveSlots()
    {
        if(Type == TYPE.COLONISTS) // Colonist Patterns
        {
            while(uiMainSavePatternSlotPanelScripts.Count < SaveAndLoadManager.SavePatternsColonists.Count)
            {
                UITools.CreateAndLinkPanelPrefab(prefabUIMainSavePatternSlotPanel, parentUIMainSavePatternSlotPanels, uiMainSavePatternSlotPanelScripts);
            }
            // All rows are hidden before re-showing, so rows left from a longer list or from the
            // other Type don't stay visible.
            SetAllSavePatternSlotsActiveFalse();

            for(int i = 0; i < SaveAndLoadManager.SavePatternsColonists.Count; i++)
            {
                uiMainSavePatternSlotPanelScripts[i].gameObject.SetActive(true);
                // Row i always stands for pattern i. ButtonActionSelectPattern relies on this when
                // it stores the row's pool position as CurrentSavePatternIndex.
                uiMainSavePatternSlotPanelScripts[i].ReInit(SaveAndLoadManager.SavePatternsColonists[i].Name);
            }
        }
        if(Type == TYPE.STARTITEMS) // StartItems Patterns
        {
            while(uiMainSavePatternSlotPanelScripts.Count < SaveAndLoadManager.SavePatternsStartItems.Count)
            {
                UITools.CreateAndLinkPanelPrefab(prefabUIMainSavePatternSlotPanel, parentUIMainSavePatternSlotPanels, uiMainSavePatternSlotPanelScripts);
            }
            SetAllSavePatternSlotsActiveFalse();

            for(int i = 0; i < SaveAndLoadManager.SavePatternsStartItems.Count; i++)
            {
                uiMainSavePatternSlotPanelScripts[i].gameObject.SetActive(true);
                uiMainSavePatternSlotPanelScripts[i].ReInit(SaveAndLoadManager.SavePatternsStartItems[i].Name);
            }
        }

        uiShiftHider.SetActive(true);
        // The layout is rebuilt now so rectTransformSlots has its fitted height this frame. That
        // height is then copied into the scroll content, which keeps its width.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformSlots);
        rectTransformSlotsContent.sizeDelta = new Vector2(rectTransformSlotsContent.sizeDelta.x, rectTransformSlots.sizeDelta.y);
    }

    private void SetAllSavePatternSlotsActiveFalse()
    {
        foreach(UIMainSavePatternSlotPanelScript uiMainSavePatternSlotPanelScript in uiMainSavePatternSlotPanelScripts)
        {
            uiMainSavePatternSlotPanelScript.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The selection is cleared before ReInitButtonsSave runs, so load and delete start disabled.
    /// In Save mode, the button key set by the first switch can then be replaced with the overwrite
    /// key.
    /// </summary>
    public void ReInit(MODE mode, TYPE type)
    {
        Mode = mode;
        Type = type;
        switch(mode)
        {
            case MODE.SAVE: uiButtonSelectSaveLoad.SetKey("ui_save_pattern_menu_buttonsave_title"); inputFieldMsg.SetEnabled(true); break;
            case MODE.LOAD: uiButtonSelectSaveLoad.SetKey("ui_save_pattern_menu_buttonload_title"); inputFieldMsg.SetEnabled(false); break;
        }
        switch(type)
        {
            case TYPE.COLONISTS: textTitle.SetKey(mode==MODE.LOAD?"ui_save_pattern_menu_title_colonists_load":"ui_save_pattern_menu_title_colonists_save"); break;
            case TYPE.STARTITEMS: textTitle.SetKey(mode==MODE.LOAD ?"ui_save_pattern_menu_title_items_load":"ui_save_pattern_menu_title_items_save"); break;
        }
        
        // -1 means no slot is selected. ReInitButtonsSave compares against -1 to enable load and
        // delete.
        SaveAndLoadManager.CurrentSavePatternIndex = -1;
        SaveAndLoadManager.CurrentSavePatternName = string.Empty;
        inputFieldMsg.InputField.text = string.Empty;
        uiShiftHider.SetActive(true);
        // Clears the highlight on pooled rows, so a row picked in an earlier opening doesn't come
        // back looking selected.
        SetAllSavePatternSlotsSelectedFalse();
        ReInitSaveSlots();
        ReInitButtonsSave();
    }


    // -------------------------------------
    // Actions
    // -------------------------------------
    public void ButtonActionSelectPattern(UIMainSavePatternSlotPanelScript uiMainSavePatternSlotPanelScript)
    {
        // The row's pool position matches its pattern list position, because ReInitSaveSlots fills
        // rows in list order. The name is also copied into the input field, so in Save mode the
        // existence check in ReInitButtonsSave runs against the picked pattern's name.
        int index = uiMainSavePatternSlotPanelScripts.IndexOf(uiMainSavePatternSlotPanelScript);
        SetAllSavePatternSlotsSelectedFalse();
        uiMainSavePatternSlotPanelScript.SetSelected(true);
        SaveAndLoadManager.CurrentSavePatternName = uiMainSavePatternSlotPanelScript.Name;
        SaveAndLoadManager.CurrentSavePatternIndex = index;
        inputFieldMsg.InputField.text = uiMainSavePatternSlotPanelScript.Name;
        ReInitButtonsSave();
        AudioKeys.Play("aui_ui_click00");
    }

    public void InputFieldActionNewChar()
    {
        // Only the name is updated here, not CurrentSavePatternIndex. Delete therefore stays tied
        // to the last clicked slot while the name is edited.
        SaveAndLoadManager.CurrentSavePatternName = inputFieldMsg.InputField.text;
        ReInitButtonsSave();
    }

    public void InputFieldSet()
    {
        // Same effect as InputFieldActionNewChar: copies the field text into the shared name and
        // refreshes the buttons.
        SaveAndLoadManager.CurrentSavePatternName = inputFieldMsg.InputField.text;
        ReInitButtonsSave();
    }

    // -------------------------------------
    // ReInitButtonsSaveLoad() -- onChanged  
    // -------------------------------------
    private void ReInitButtonsSave()
    {
        // In Save mode, the confirm button and the invalid-name note follow SaveAndLoadManager's
        // check of the current name. In Load mode, the button needs only a selected slot and the
        // note stays hidden. In both modes delete needs a selected slot.
        if(Mode == MODE.SAVE)
        {
            bool isValid = SaveAndLoadManager.IsCurrentSavePatternNameValid();
            textInvalidFileName.enabled = !isValid;
            uiButtonSelectSaveLoad.SetEnabled(isValid);

            // Title to overwrite if exists
            bool isOverwrite = false;
            switch(Type)
            {
                // A non-null result means a pattern with the current name already exists, so the
                // label switches to overwrite. Whether the button is enabled still depends only on
                // the name check.
                case TYPE.COLONISTS: isOverwrite = SaveAndLoadManager.CheckSavePatternColonistsExists() != null; break;
                case TYPE.STARTITEMS: isOverwrite = SaveAndLoadManager.CheckSavePatternStartItemsExists() != null; break;
            }
            uiButtonSelectSaveLoad.SetKey(isOverwrite ? "ui_save_pattern_menu_buttonoverwrite_title" : "ui_save_pattern_menu_buttonsave_title");
        }
        else
        {
            uiButtonSelectSaveLoad.SetEnabled(SaveAndLoadManager.CurrentSavePatternIndex != -1);
            textInvalidFileName.enabled = false;
        }

        uiButtonSelectDelete.SetEnabled(SaveAndLoadManager.CurrentSavePatternIndex != -1);
    }
    
    private void SetAllSavePatternSlotsSelectedFalse()
    {
        foreach(UIMainSavePatternSlotPanelScript uiMainSavePatternSlotPanelScript in uiMainSavePatternSlotPanelScripts)
        {
            uiMainSavePatternSlotPanelScript.SetSelected(false);
        }
    }


    public void ButtonActionSaveLoad()
    {
        // Picks one of four SaveAndLoadManager calls from Type and Mode. The calls take no
        // arguments; the selection made in this panel lives in SaveAndLoadManager's current name
        // and index. The panel is then hidden through SetNull.
        switch(Type)
        {
            case TYPE.COLONISTS: if(Mode == MODE.SAVE) { SaveAndLoadManager.SaveSavePatternColonists(); } else { SaveAndLoadManager.LoadSavePatternColonists(); }; break;
            case TYPE.STARTITEMS: if(Mode == MODE.SAVE) { SaveAndLoadManager.SaveSavePatternStartItems(); } else { SaveAndLoadManager.LoadSavePatternStartItems(); }; break;
        }

        SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionDelete()
    {
        // Unlike save/load, delete leaves the panel open.
        switch(Type)
        {
            case TYPE.COLONISTS: SaveAndLoadManager.DeleteSavePatternColonists(); break;
            case TYPE.STARTITEMS: SaveAndLoadManager.DeleteSavePatternStartItems(); break;
        }

        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionClose()
    {
        SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetNull()
    {
        // Hides the panel through uiShiftHider. Init, save/load and close all end here.
        isActive = false;
        uiShiftHider.SetActive(false);
    }
}
