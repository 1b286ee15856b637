/*
 * Top-bar toggle for one of four views, selected by Mode. A press runs that view's on/off action
 * on the building or terrain managers, then ReInit redraws the icon from the resulting state and a
 * click sound plays. ReInit can also be called on its own to match the icon to state changed
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class UITopActionsViewChangePanelScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Image imageIcon;
    [SerializeField]
    private Image imageLocked;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private Sprite spriteOn;
    [SerializeField]
    private Sprite spriteOff;

    public MODE Mode = MODE.POWERSYSTEM;

    /// <summary>
    /// Protected hover flag set by the enter and exit handlers.
    /// </summary>
    protected bool isPointerIn;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only the branch for the current Mode runs; the other managers are left untouched.
        if(Mode == MODE.POWERSYSTEM)
        {
            MainManager.BuildingManager.BuildPowerManager.ResetHighLightedFrom();
        }
        else if(Mode == MODE.BUILDHELPER)
        {
            MainManager.BuildingManager.BuildConstructionManager.ResetHighLighted();
        }
        else if (Mode == MODE.NPCASSIGN)
        {
            MainManager.BuildingManager.BuildConstructionManager.ResetNpcAssign();
        }
        else if (Mode == MODE.TREE_TRANSPARENT)
        {
            MainManager.TerrainManager.TerrainTreeTransparentManager.SetModeOnOff();
        }
        // ReInit runs after the action so the icon reads the new state, not the old one.
        ReInit();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ReInit()
    {
        if(Mode == MODE.POWERSYSTEM)
        {
            // In this mode the icon follows the static highlight flag on BuildPowerManager, not a
            // Settings value as in the other modes.
            if (BuildPowerManager.IS_BUILDPOWER_SYSTEM_HIGHLIGHTED)
            {
                imageIcon.sprite = spriteOn;
            }
            else
            {
                imageIcon.sprite = spriteOff;
            }

            // The lock image is shown only when the power system setting is WHEN_IN_POWER_MODE and
            // cable highlighting is on. The other modes never change imageLocked.
            if(Settings.POWERSYSTEM_MODE == Settings.POWERSYSTEMMODE.WHEN_IN_POWER_MODE && MainManager.BuildingManager.BuildPowerManager.isHighLightPowerCable)
            {
                imageLocked.enabled = true;
            }
            else
            {
                imageLocked.enabled = false;
            }
        }
        else if (Mode == MODE.BUILDHELPER)
        {
            // The remaining three modes each choose spriteOn or spriteOff from a single Settings
            // value.
            if (Settings.IS_SHOW_CONSTRUCTIONSYSTEM)
            {
                imageIcon.sprite = spriteOn;
            }
            else
            {
                imageIcon.sprite = spriteOff;
            }
        }
        else if (Mode == MODE.NPCASSIGN)
        {
            if (Settings.NPCASSIGN_MODE == Settings.NPCASSIGNMODE.ON)
            {
                imageIcon.sprite = spriteOn;
            }
            else
            {
                imageIcon.sprite = spriteOff;
            }
        }
        else if (Mode == MODE.TREE_TRANSPARENT)
        {
            if (Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.ON)
            {
                imageIcon.sprite = spriteOn;
            }
            else
            {
                imageIcon.sprite = spriteOff;
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointerIn = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
    }

    public enum MODE
    {
        POWERSYSTEM,
        BUILDHELPER,
        NPCASSIGN,
        TREE_TRANSPARENT
    }
}
