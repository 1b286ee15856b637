/*
 * Shows a panel of player rows taken from the main owner's state info, three type-selection
 * buttons and a fill bar driven by a synced countdown. Init switches the game object on and then
 * hides the panel through its shift hider, so later showing and hiding go only through the hider.
 * ReInit shows the panel, rebuilds the rows and refreshes the bar. While the hider reports active,
 * Update redraws the bar every frame. A row's check mark sends a state request for that row's
 * player and then reads the resulting state back from AIPlayerStateManager.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIMPControlPanelScript : MonoBehaviour 
{
	[SerializeField]
	public UIShiftHider uiShiftHider;
    [SerializeField]
    private Image imageBarNextMPControl;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiSelectButtonMPTypeDefault;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiSelectButtonMPTypeAttack;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiSelectButtonMPTypeDefend;
    /// <summary>
    /// One row of the panel bound to a single AIPlayer. It is serializable so the rows and their
    /// widgets can be wired in the inspector list below.
    /// </summary>
    [System.Serializable]
    class UIMPPlayerSlot
    {
        [SerializeField]
        public Image ImagePanel;
        [SerializeField]
        public Image ImageColorIcon;
        [SerializeField]
        public UIButtonCheckMark UICheckMark;
        [SerializeField]
        TextMeshProUGUI TextPlayerName;
        /// <summary>
        /// Set by ReInit and read by ButtonActionCheckMark. SetNull does not clear it, so an
        /// emptied row still holds the player it showed last.
        /// </summary>
        public AIPlayer AIPlayer;

        public void ReInit(bool isSelected, AIPlayer aiPlayer)
        {
            // The click callback is registered again on every ReInit, so it always acts on the
            // AIPlayer assigned just below.
            UICheckMark.SetActionDown(ButtonActionCheckMark);
            UICheckMark.SetOn(isSelected);
            UICheckMark.SetEnabled(true);
            TextPlayerName.text = aiPlayer.Title;
            AIPlayer = aiPlayer;
            ImageColorIcon.enabled = true;

            // The icon takes the player's panel colour from its material container. SetNull hides
            // the icon rather than recolouring it.
            ImageColorIcon.color = aiPlayer.AIPlayerMaterialContainer.MCs.ColorNamePanels;
        }

        /// <summary>
        /// Turns the row into an empty placeholder: the mark is off and disabled, the name is "-"
        /// and the colour icon is hidden.
        /// </summary>
        public void SetNull()
        {
            UICheckMark.SetOn(false);
            UICheckMark.SetEnabled(false);
            TextPlayerName.text = "-";
            ImageColorIcon.enabled = false;
        }

        public void ButtonActionCheckMark(UIButtonCheckMark u)
        {
            // The mark is not simply flipped locally. After the request it is set from the
            // manager's ping state for this owner, so it shows what the manager reports right
            // after the call.
            AIPlayerStateManager.NTSetAIPlayerStateMPControlClient(AIPlayer.OwnerID);
            AudioKeys.Play("aui_ui_checkbox00");
            u.SetOn(AIPlayerStateManager.GetAIPlayerStateMPControlPingAt(AIPlayer.OwnerID));
        }

    }

    /// <summary>
    /// The number of rows is fixed in the inspector. Players beyond this count are not shown.
    /// </summary>
    [SerializeField]
    List<UIMPPlayerSlot>     UIMPPlayerSlots = new List<UIMPPlayerSlot>();
    // ==================================================================================================
    // ==================================================================================================
    public void Init()
    {
        // The game object stays active so Update keeps running, and visibility is then left to the
        // shift hider through SetNull.
        gameObject.SetActive(true);
        SetNull();
    }

    public void ReInit()
    {
        // The bar is refreshed right away so it is correct on the first frame it is shown, before
        // Update runs.
        SetActive(true);
        ReInitPlayers();
        UpdateStuff();
    }

    void ReInitPlayers()
    {
        // Every row is emptied first, so rows past the current player count show "-" instead of
        // stale players.
        foreach(UIMPPlayerSlot p in UIMPPlayerSlots)
        {
            p.SetNull();
        }

        AIPlayerStateInfo APSI = AIPlayerStateManager.GetAIPlayerStateInfo(NTSettings.MAIN_OWNER_ID);
        // Without state info for the main owner, all rows stay as empty placeholders.
        if (APSI == null)
        {
            return;
        }
        for (int i=0; i< APSI.AIPlayerMPControlInfos.Count; i++)
        {
            // Caps the loop at the row count. For example, 5 infos and 4 rows fill only rows 0 to
            // 3.
            if(i >= UIMPPlayerSlots.Count)
            {
                break;
            }
            UIMPPlayerSlots[i].ReInit(APSI.AIPlayerMPControlInfos[i].IsPing, APSI.AIPlayerMPControlInfos[i].AIPlayer);
            // The main owner's own row keeps its state but its mark is disabled, so it cannot be
            // toggled.
            if(APSI.AIPlayerMPControlInfos[i].AIPlayer.OwnerID == NTSettings.MAIN_OWNER_ID)
            {
                UIMPPlayerSlots[i].UICheckMark.SetEnabled(false);   
            }
        }
    }
   
    // ==================================================================================================
    // ==================================================================================================
    public void ButtonActionPing(int type)
    {
        if (MainManager.MainPlayer != null)
        {
            // The int argument is cast straight to MPCONTROL_TYPE, so callers must pass that
            // enum's numeric values. The mode is always BANNER.
            MainManager.MainPlayer.PlayerInteractController.SetMPControlMode(PlayerInteractController.MPCONTROL_MODE.BANNER, (PlayerInteractController.MPCONTROL_TYPE)type);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionClose()
    {
        if(MainManager.MainPlayer != null)
        {
            MainManager.MainPlayer.PlayerInteractController.SetMode(PlayerInteractController.MODE.NORMAL);
        }
        // The mode is cleared and the click plays even when there is no main player.
        MainManager.ModeChangeManager.SetModeNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetAllMPControlTypeButtonsSelectedFalse()
    {
        uiSelectButtonMPTypeDefault.SetSelected(false);
        uiSelectButtonMPTypeAttack.SetSelected(false);
        uiSelectButtonMPTypeDefend.SetSelected(false);
    }

    public void SetMPControlTypeButtonSelected(PlayerInteractController.MPCONTROL_MODE mode, PlayerInteractController.MPCONTROL_TYPE type)
    {
        // Clearing all three first keeps at most one selected. A NULL mode, or a type other than
        // the three checked here, leaves none selected.
        SetAllMPControlTypeButtonsSelectedFalse();
        if (mode == PlayerInteractController.MPCONTROL_MODE.NULL)
        {
            return;
        }
        if (type == PlayerInteractController.MPCONTROL_TYPE.BANNER_DEFAULT)
        {
            uiSelectButtonMPTypeDefault.SetSelected(true);
        }
        else if (type == PlayerInteractController.MPCONTROL_TYPE.ATTACK)
        {
            uiSelectButtonMPTypeAttack.SetSelected(true);
        }
        else if(type == PlayerInteractController.MPCONTROL_TYPE.DEFEND)
        {
            uiSelectButtonMPTypeDefend.SetSelected(true);
        }
    }
    
    // ==================================================================================================
    // ==================================================================================================
    public void SetNull()
    {
        SetActive(false);
    }

    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }

    void Update()
    {
        // Skips the timer read while hidden.
        if(!uiShiftHider.IS_ACTIVE)
        {
            return;
        }
        UpdateStuff();
    }
    // ==================================================================================================
    // ==================================================================================================
    void UpdateStuff()
    {
        // The fill comes from the synced cooldown timer as a 0 to 1 value.
        imageBarNextMPControl.fillAmount = AIPlayerStateManager.SyncTimerCDNextMPControl.GetValue01();
    }
}
