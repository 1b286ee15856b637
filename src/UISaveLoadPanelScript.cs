/*
 * Runs the save/load menu: a scrollable list of slot panels for SaveAndLoadManager.SaveFileInfos,
 * a details pane for the selected save, and Save, Delete and Ready/Load buttons. Button state
 * depends on menu mode, network role and whether a save is running. ReInitFromMode is the entry
 * point when the menu opens: it selects the first save, fills the details through ReInit and
 * switches between the saving and loading sub-panels. When a host loads a save whose player count
 * matches the connected clients, drop-downs map each saved player to a client through
 * NTSettings.LoadOwnerIDMapperController. Init must run once first to create the slot panels.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISaveLoadPanelScript : MonoBehaviour
{
    [SerializeField]
    private UIShiftHider uiShiftHider;

    [SerializeField]
    public UISaveLoadSavingPanelScript UISaveLoadSavingPanelScript;

    [SerializeField]
    public UISaveLoadLoadingPanelScript UISaveLoadLoadingPanelScript;

    [SerializeField]
    public UINetworkReadyPanelScript UISaveLoadReadyPanelScript;

    [SerializeField]
    public Texture2D[] TESTTEX;

    [SerializeField]
    private GameObject prefabUISaveLoadSlotPanel;

    [SerializeField]
    private Transform parentUISaveLoadSlotPanels;

    [SerializeField]
    private RectTransform rectTransformSlots;

    [SerializeField]
    private RectTransform rectTransformSlotsContent;

    [SerializeField]
    private UILanguageText textTitla;

    [SerializeField]
    private Image imageSave;

    [SerializeField]
    private TextMeshProUGUI textDate;

    [SerializeField]
    private TextMeshProUGUI textVersion;

    [SerializeField]
    private TextMeshProUGUI textWorldName;

    [SerializeField]
    private TextMeshProUGUI textDays;

    [SerializeField]
    private TextMeshProUGUI textPlayTime;

    [SerializeField]
    private TextMeshProUGUI textMapSize;

    [SerializeField]
    private TextMeshProUGUI textFileSizeC;

    [SerializeField]
    private TextMeshProUGUI textFileSizeD;

    [SerializeField]
    private TextMeshProUGUI textNTIdentity;

    [SerializeField]
    private TextMeshProUGUI textPlayers;

    [SerializeField]
    public UIInputField InputFieldSaveName;

    [SerializeField]
    private UIMainSelectButtonPanelScript uiMainSelectButtonDelete;

    [SerializeField]
    private UIMainSelectButtonPanelScript uiMainSelectButtonSave;

    [SerializeField]
    private TextMeshProUGUI textInfo;

    [SerializeField]
    private Image imageSaveRotation;

    [SerializeField]
    private TextMeshProUGUI textInvalidFileName;

    /// <summary>
    /// Indexed by saved-player position, so it needs at least as many entries as any save has
    /// players.
    /// </summary>
    [SerializeField]
    private List<TextMeshProUGUI> textsPlayerSelect = new List<TextMeshProUGUI>();

    /// <summary>
    /// ReInitDropDownsMenus attaches callbacks only to indices 0 to 3.
    /// </summary>
    [SerializeField]
    private List<UIDropDownMenu> uiDropDownMenusPlayerSelect = new List<UIDropDownMenu>();

    /// <summary>
    /// Grows to fit the save list but never shrinks; Init creates 50 panels.
    /// </summary>
    private List<UISaveLoadSlotPanelScript> uiSaveLoadSlotPanels = new List<UISaveLoadSlotPanelScript>();
    /// <summary>
    /// Save shown in the details pane, or null when none. The Delete-button checks and drop-down
    /// rebuilds read it.
    /// </summary>
    private SaveFileInfo SaveFileInfo;

    /// <summary>
    /// Creates 50 slot panels, clears them, shows empty details, then initializes the ready panel.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 50; i++)
        {
            UISaveLoadSlotPanelScript uiSaveLoadSlotPanelScript = UITools.CreateAndLinkPanelPrefab<UISaveLoadSlotPanelScript>(prefabUISaveLoadSlotPanel, parentUISaveLoadSlotPanels, uiSaveLoadSlotPanels);
            uiSaveLoadSlotPanelScript.gameObject.SetActive(true);
        }

        SetAllSaveLoadSlotPanelsEmpty();
        ReInit(null);
        UISaveLoadReadyPanelScript.Init();
    }

    /// <summary>
    /// Turns the indicator 100 degrees per second (negative z) while a save is running, and hides
    /// it otherwise.
    /// </summary>
    private void Update()
    {
        if (SaveAndLoadManager.IsSaving)
        {
            imageSaveRotation.enabled = true;
            imageSaveRotation.transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime * -100.0f);
        }
        else
        {
            imageSaveRotation.enabled = false;
        }
    }

    /// <summary>
    /// Adds panels only when there are more saves than panels. It then clears every panel and fills
    /// the first SaveFileInfos.Count; the remaining panels stay empty.
    /// </summary>
    public void ReInitSaveLoadSlots()
    {
        while (uiSaveLoadSlotPanels.Count < SaveAndLoadManager.SaveFileInfos.Count)
        {
            UISaveLoadSlotPanelScript uiSaveLoadSlotPanelScript = UITools.CreateAndLinkPanelPrefab<UISaveLoadSlotPanelScript>(prefabUISaveLoadSlotPanel, parentUISaveLoadSlotPanels, uiSaveLoadSlotPanels);
            uiSaveLoadSlotPanelScript.gameObject.SetActive(true);
        }

        SetAllSaveLoadSlotPanelsEmpty();

        for (int i = 0; i < SaveAndLoadManager.SaveFileInfos.Count && i < uiSaveLoadSlotPanels.Count; i++)
        {
            uiSaveLoadSlotPanels[i].ReInit(SaveAndLoadManager.SaveFileInfos[i]);
        }

        // The panel is activated for the layout rebuild and then restored to its previous state.
        // The content height is copied from the rebuilt slot list so the scroll area fits every
        // slot.
        bool isActive = gameObject.activeSelf;
        gameObject.SetActive(true);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformSlots);

        rectTransformSlotsContent.sizeDelta = new Vector2(rectTransformSlotsContent.sizeDelta.x, rectTransformSlots.sizeDelta.y);

        gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Fills the details pane from saveInfo, or resets it to dashes when null. Button states are
    /// refreshed for whichever menu mode is active.
    /// </summary>
    public void ReInit(SaveFileInfo saveInfo)
    {
        ResetButtonsSaveMode();

        SaveFileInfo = saveInfo;

        textInfo.SetText(string.Empty);

        if (saveInfo != null)
        {
            imageSave.sprite = saveInfo.SpriteSave;
            imageSave.enabled = true;

            textDate.text = saveInfo.SaveHead.Date;
            textVersion.text = saveInfo.SaveHead.Version;
            textDays.text = saveInfo.SaveHead.Days;
            textPlayTime.text = NTTimeManager.ConvertToDoublePointMappedValue(saveInfo.SaveHead.PlayTime);
            textWorldName.text = saveInfo.SaveHead.WorldName;
            // Shows the map size as a square, e.g. 1024 becomes "1024 x 1024".
            textMapSize.text = ((int)saveInfo.SaveHead.MapSize) + " x " + ((int)saveInfo.SaveHead.MapSize);

            // Integer thousands plus one digit from the remainder divided by 100; e.g. 12345 gives
            // 12 and 3, shown as "12.3 kb".
            long fileSize0 = (int)(saveInfo.SaveHead.FileSizeC / 1000L);
            long fileSize1 = ((int)(saveInfo.SaveHead.FileSizeC - (fileSize0 * 1000L))) / 100;
            textFileSizeC.text = fileSize0 + "." + fileSize1 + " kb";

            fileSize0 = (int)(saveInfo.SaveHead.FileSizeD / 1000L);
            fileSize1 = ((int)(saveInfo.SaveHead.FileSizeD - (fileSize0 * 1000L))) / 100;
            textFileSizeD.text = fileSize0 + "." + fileSize1 + " kb";

            textNTIdentity.text = saveInfo.SaveHead.SaveNTSettings.NTIdentityID + string.Empty;

            // The player-count warning appears only in load mode. Single player needs exactly one
            // saved player; otherwise the count must equal the connected clients.
            if (MainManager.UIManager.UIMainPanelScript.MainMenuMode == UIMainPanelScript.MAIN_MENU_MODE.LOAD_GAME)
            {
                if (NTSettings.IsSinglePlayer())
                {
                    if (saveInfo.SaveHead.SaveNTPlayers.Length != 1)
                    {
                        textInfo.SetText(LanguageManager.GetEntry("ui_load_menu_info_wrong_player_count_msg"));
                    }
                }
                else if (saveInfo.SaveHead.SaveNTPlayers.Length != MainManager.NetworkMainManager.NetworkMainClient.NTClientPool.NTClients.Count)
                {
                    textInfo.SetText(LanguageManager.GetEntry("ui_load_menu_info_wrong_player_count_msg"));
                }
            }

            textPlayers.text = saveInfo.SaveHead.SaveNTPlayers.Length + string.Empty;

            foreach (TextMeshProUGUI text in textsPlayerSelect)
            {
                text.text = string.Empty;
            }

            // Lines beyond the save's player count stay blank because all texts were cleared
            // above.
            for (int i = 0; i < saveInfo.SaveHead.SaveNTPlayers.Length; i++)
            {
                textsPlayerSelect[i].text = "[" + saveInfo.SaveHead.SaveNTPlayers[i].Name + "] [" + saveInfo.SaveHead.SaveNTPlayers[i].OwnerID + "]";
            }

            uiMainSelectButtonDelete.SetEnabled(true);

            ReInitDropDowns(saveInfo);
        }
        else
        {
            // With nothing selected, clients also see the host-only notice, every field shows "-",
            // and all player drop-downs are hidden.
            if (NTSettings.IsClient())
            {
                textInfo.SetText(LanguageManager.GetEntry("ui_load_menu_info_only_host_can_load_msg"));
            }

            imageSave.enabled = false;
            textDate.text = "-";
            textVersion.text = "-";
            textDays.text = "-";
            textWorldName.text = "-";
            textMapSize.text = "-";
            InputFieldSaveName.InputField.text = string.Empty;
            textFileSizeC.text = "-";
            textFileSizeD.text = "-";
            textNTIdentity.text = "-";
            textPlayers.text = "-";
            textPlayTime.text = "-";
            UISaveLoadReadyPanelScript.UpdatePanelEnabled();

            foreach (UIDropDownMenu uIDropDownMenu in uiDropDownMenusPlayerSelect)
            {
                uIDropDownMenu.gameObject.SetActive(false);
            }

            foreach (TextMeshProUGUI text in textsPlayerSelect)
            {
                text.text = string.Empty;
            }
        }

        ResetButtonsSaveMode();
        ResetButtonsLoadMode();
    }

    /// <summary>
    /// Drop-downs are hidden, then rebuilt only on a non-client whose saved player count equals the
    /// server pool's client count.
    /// </summary>
    private void ReInitDropDowns(SaveFileInfo saveInfo)
    {
        foreach (UIDropDownMenu uIDropDownMenu in uiDropDownMenusPlayerSelect)
        {
            uIDropDownMenu.gameObject.SetActive(false);
        }

        if (NTSettings.IsClient())
        {
            return;
        }

        if (saveInfo.SaveHead.SaveNTPlayers.Length != MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients.Count)
        {
            return;
        }

        // The mapper is reset from the save before the menus read its LoadNetworkOwnerMappers.
        NTSettings.LoadOwnerIDMapperController.ReInit(saveInfo);

        ReInitDropDownsMenus(saveInfo);
    }

    /// <summary>
    /// For each saved player, the options list every server client as "[ID] Name" in dictionary
    /// enumeration order. The preselected index is the client currently mapped to that player, or 0
    /// if none matches.
    /// </summary>
    private void ReInitDropDownsMenus(SaveFileInfo saveInfo)
    {
        for (int i = 0; i < saveInfo.SaveHead.SaveNTPlayers.Length; i++)
        {
            uiDropDownMenusPlayerSelect[i].gameObject.SetActive(true);
            int mappedOwnerID = NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers[i].MappedOwnerID;

            NTClient ntClient = MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.GetClientByID(mappedOwnerID);
            int j = 0;
            int current = 0;
            List<string> texts = new List<string>();
            foreach (KeyValuePair<int, NTClient> client in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
            {
                texts.Add("[" + client.Value.ID + "] " + client.Value.Name);

                if (ntClient == client.Value)
                {
                    current = j;
                }

                j++;
            }

            // Each index gets its own callback so a choice can be tied back to its saved-player
            // slot.
            if (i == 0)
            {
                uiDropDownMenusPlayerSelect[i].ReInit(current, DropDownAction0, UIDropDownMenu.CreateList(texts.ToArray()));
            }

            if (i == 1)
            {
                uiDropDownMenusPlayerSelect[i].ReInit(current, DropDownAction1, UIDropDownMenu.CreateList(texts.ToArray()));
            }

            if (i == 2)
            {
                uiDropDownMenusPlayerSelect[i].ReInit(current, DropDownAction2, UIDropDownMenu.CreateList(texts.ToArray()));
            }

            if (i == 3)
            {
                uiDropDownMenusPlayerSelect[i].ReInit(current, DropDownAction3, UIDropDownMenu.CreateList(texts.ToArray()));
            }
        }
    }

    /// <summary>
    /// Fixed-index wrappers route each drop-down's choice to DropDownActionFinal with its player
    /// slot.
    /// </summary>
    private void DropDownAction0(int i)
    {
        DropDownActionFinal(0, i);
    }

    private void DropDownAction1(int i)
    {
        DropDownActionFinal(1, i);
    }

    private void DropDownAction2(int i)
    {
        DropDownActionFinal(2, i);
    }

    private void DropDownAction3(int i)
    {
        DropDownActionFinal(3, i);
    }

    /// <summary>
    /// Converts the chosen option index back to a client ID by walking NTClients in the order used
    /// to build the list. An index with no match leaves -1. Afterwards every menu is rebuilt so all
    /// of them reflect the mapper's current state.
    /// </summary>
    private void DropDownActionFinal(int index, int value)
    {
        int loadOwnerID = NTSettings.LoadOwnerIDMapperController.LoadNetworkOwnerMappers[index].LoadOwnerID;
        int mappedOwnerID = -1;
        int j = 0;
        foreach (KeyValuePair<int, NTClient> client in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
        {
            if (j == value)
            {
                mappedOwnerID = client.Value.ID;
            }
            j++;
        }

        NTSettings.LoadOwnerIDMapperController.ReSetOwner(loadOwnerID, mappedOwnerID);

        ReInitDropDownsMenus(SaveFileInfo);
    }

    /// <summary>
    /// Passing null to each slot shows it as empty.
    /// </summary>
    private void SetAllSaveLoadSlotPanelsEmpty()
    {
        foreach (UISaveLoadSlotPanelScript uiSaveLoadSlotPanelScript in uiSaveLoadSlotPanels)
        {
            uiSaveLoadSlotPanelScript.ReInit(null);
        }
    }

    /// <summary>
    /// Only LOAD_GAME and SAVE_GAME change the panel; the ready panel refresh at the end runs for
    /// every mode.
    /// </summary>
    public void ReInitFromMode(UIMainPanelScript.MAIN_MENU_MODE mode)
    {
        switch (mode)
        {
            case UIMainPanelScript.MAIN_MENU_MODE.LOAD_GAME:
                // Selects the first save, or null when the list is empty, then shows whatever
                // SaveAndLoadManager reports as current.
                SaveAndLoadManager.SelectSaveFile(SaveAndLoadManager.SaveFileInfos.Count == 0 ? null : SaveAndLoadManager.SaveFileInfos[0]);
                ReInit(SaveAndLoadManager.CurrentSaveFileInfo);

                textTitla.SetKey("ui_load_menu_load_title");
                // Clients get a Ready label, while hosts and single players get a Load label.
                UISaveLoadReadyPanelScript.uiSelectButtonReady.SetKey(NTSettings.IsClient() ? "ui_general_ready_title" : "ui_load_menu_loadbutton_load_title");
                UISaveLoadSavingPanelScript.gameObject.SetActive(false);
                UISaveLoadLoadingPanelScript.gameObject.SetActive(true);
                InputFieldSaveName.gameObject.SetActive(false);

                ReInitNetwork(mode);

                // A client's details are cleared after ReInitNetwork, and Delete is turned off
                // along with the host-only notice.
                if (NTSettings.IsClient())
                {
                    ReInit(null);
                    UISaveLoadReadyPanelScript.UpdatePanelEnabled();
                    uiMainSelectButtonDelete.SetEnabled(false);
                    textInfo.text = LanguageManager.GetEntry("ui_load_menu_info_only_host_can_load_msg");
                }

                break;
            case UIMainPanelScript.MAIN_MENU_MODE.SAVE_GAME:
                SaveAndLoadManager.SelectSaveFile(SaveAndLoadManager.SaveFileInfos.Count == 0 ? null : SaveAndLoadManager.SaveFileInfos[0]);
                ReInit(SaveAndLoadManager.CurrentSaveFileInfo);

                textTitla.SetKey("ui_load_menu_save_title");
                textInvalidFileName.text = LanguageManager.GetEntry("ui_load_menu_info_invalid_filename_msg");
                UISaveLoadSavingPanelScript.gameObject.SetActive(true);
                UISaveLoadLoadingPanelScript.gameObject.SetActive(false);

                // Clients cannot save: the name field, Save and Delete are all turned off.
                if (NTSettings.IsClient())
                {
                    ReInit(null);

                    InputFieldSaveName.gameObject.SetActive(false);
                    uiMainSelectButtonSave.SetEnabled(false);
                    uiMainSelectButtonDelete.SetEnabled(false);
                    textInfo.text = LanguageManager.GetEntry("ui_load_menu_info_only_host_can_save_msg");
                }
                else
                {
                    InputFieldSaveName.gameObject.SetActive(true);
                    uiMainSelectButtonSave.SetEnabled(true);
                }

                ReInitNetwork(mode);
                break;
            default:
                break;
        }

        UISaveLoadReadyPanelScript.UpdateFromNTClients();
    }

    /// <summary>
    /// Slot panels are disabled in client mode and enabled otherwise.
    /// </summary>
    public void ReInitNetwork(UIMainPanelScript.MAIN_MENU_MODE mode)
    {
        if (NTSettings.IsClient())
        {
            for (int i = 0; i < uiSaveLoadSlotPanels.Count; i++)
            {
                uiSaveLoadSlotPanels[i].SetEnabled(false);
            }
            return;
        }

        for (int i = 0; i < uiSaveLoadSlotPanels.Count; i++)
        {
            uiSaveLoadSlotPanels[i].SetEnabled(true);
        }
    }

    /// <summary>
    /// Does nothing outside save mode. The Save label switches to overwrite when
    /// CheckOfOverwriteExistingFile is true. Save needs a valid name and no running save, and
    /// Delete needs a selected save and no running save. The invalid-name warning is never shown to
    /// clients.
    /// </summary>
    public void ResetButtonsSaveMode()
    {
        if (MainManager.UIManager.UIMainPanelScript.MainMenuMode != UIMainPanelScript.MAIN_MENU_MODE.SAVE_GAME)
        {
            return;
        }

        uiMainSelectButtonSave.SetText(SaveAndLoadManager.CheckOfOverwriteExistingFile() ? LanguageManager.GetEntry("ui_load_menu_savebutton_overwrite_title") : LanguageManager.GetEntry("ui_load_menu_savebutton_save_title"));

        bool isActive = true;
        if (!SaveAndLoadManager.IsCurrentFileNameValid() || SaveAndLoadManager.IsSaving)
        {
            isActive = false;
        }

        uiMainSelectButtonSave.SetEnabled(isActive);

        isActive = true;
        if (SaveFileInfo == null || SaveAndLoadManager.IsSaving)
        {
            isActive = false;
        }

        uiMainSelectButtonDelete.SetEnabled(isActive);

        textInvalidFileName.enabled = !SaveAndLoadManager.IsCurrentFileNameValid() && !NTSettings.IsClient();

        InputFieldSaveName.SetEnabled(!SaveAndLoadManager.IsSaving);
    }

    /// <summary>
    /// Does nothing outside load mode. Delete needs a selected save, then the ready panel
    /// recomputes its state.
    /// </summary>
    public void ResetButtonsLoadMode()
    {
        if (MainManager.UIManager.UIMainPanelScript.MainMenuMode != UIMainPanelScript.MAIN_MENU_MODE.LOAD_GAME)
        {
            return;
        }

        bool isActive = true;
        if (SaveFileInfo == null)
        {
            isActive = false;
        }

        uiMainSelectButtonDelete.SetEnabled(isActive);

        UISaveLoadReadyPanelScript.UpdatePanelEnabled();
    }

    /// <summary>
    /// Load mode exits through the network question, while other modes exit directly.
    /// </summary>
    public void ButtonActionExit()
    {
        if (MainManager.UIManager.UIMainPanelScript.MainMenuMode == UIMainPanelScript.MAIN_MENU_MODE.LOAD_GAME)
        {
            MainManager.UIManager.UIMainPanelScript.ExitAllPanelsNetworkQuestion();
        }
        else
        {
            MainManager.UIManager.UIMainPanelScript.ExitAllPanels();
        }

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Marks only the slot holding the same SaveFileInfo reference. Null deselects every slot and
    /// empties the name field.
    /// </summary>
    public void SelectSlot(SaveFileInfo saveInfo)
    {
        foreach (UISaveLoadSlotPanelScript uiSaveLoadSlotPanelScript in uiSaveLoadSlotPanels)
        {
            uiSaveLoadSlotPanelScript.SetSelected(uiSaveLoadSlotPanelScript.SaveInfo == saveInfo);
        }

        SetInputFieldText(saveInfo == null ? string.Empty : saveInfo.SaveHead.Name);
    }

    /// <summary>
    /// A null name is shown as an empty field.
    /// </summary>
    public void SetInputFieldText(string text)
    {
        InputFieldSaveName.InputField.text = text == null ? string.Empty : text;
    }

    /// <summary>
    /// After the typed name is passed on, buttons refresh so the Save label and enabled state
    /// follow the new name.
    /// </summary>
    public void ButtonActionInputFieldSaveName()
    {
        SaveAndLoadManager.TryCreateSaveName(InputFieldSaveName.InputField.text);
        ResetButtonsSaveMode();
    }

    /// <summary>
    /// An overwrite asks for confirmation first, and the second confirm button has no action.
    /// Otherwise the game saves at once and the UI returns to game mode. With no current save info,
    /// it returns without the click sound.
    /// </summary>
    public void ButtonActionSave()
    {
        if (SaveAndLoadManager.CheckOfOverwriteExistingFile())
        {
            if (SaveAndLoadManager.CurrentSaveFileInfo == null) return;
            MainManager.UIManager.UIMainSurePanelScript.ReInit(LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_main_sure_menu_info_overwritesave_msg"), new string[] { SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.Name }), new System.Action[] { SureActionOverwrite, null });
        }
        else
        {
            SaveAndLoadManager.SaveGame(SaveAndLoadManager.SAVE_MODE.DEFAULT);
            ResetButtonsSaveMode();
            MainManager.UIManager.SetUIMode(UIManager.UIMODE.GAME);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Confirmation callback; it repeats the direct-save path.
    /// </summary>
    public void SureActionOverwrite()
    {
        SaveAndLoadManager.SaveGame(SaveAndLoadManager.SAVE_MODE.DEFAULT);
        ResetButtonsSaveMode();
        MainManager.UIManager.SetUIMode(UIManager.UIMODE.GAME);
    }

    /// <summary>
    /// Asks for confirmation with the save's name; without a current save it does nothing.
    /// </summary>
    public void ButtonActionDelete()
    {
        if (SaveAndLoadManager.CurrentSaveFileInfo == null) return;

        MainManager.UIManager.UIMainSurePanelScript.ReInit(LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_main_sure_menu_info_deletesave_msg"), new string[] { SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.Name }), new System.Action[] { SureActionDeleteSaveFile, null });
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// After deleting, the slot list and buttons are refreshed through the main panel's save/load
    /// panel reference.
    /// </summary>
    public void SureActionDeleteSaveFile()
    {
        SaveAndLoadManager.DeleteSaveFile();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ReInitSaveLoadSlots();
        MainManager.UIManager.UIMainPanelScript.UISaveLoadPanelScript.ResetButtonsSaveMode();
    }

    /// <summary>
    /// Visibility is handled by uiShiftHider.
    /// </summary>
    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }
}
