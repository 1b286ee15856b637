/*
 * Collects sound keys as string constants and forwards playback requests to AudioManager. Several
 * constants share one key string, so different actions play the same sound, and changing a shared
 * string changes every action that uses it. Play takes an optional world position and passes
 * Vector3.zero when none is given.
 */
using UnityEngine;

public static class AudioKeys
{
    //MainMenu
    public const string AUKEY_UIMAINMENU_CLICK                  = "aui_ui_click00";//DEFAULT
    /// <summary>
    /// Same string as the action menu checkbox, so main-menu and action-menu checkboxes sound
    /// alike.
    /// </summary>
    public const string AUKEY_UIMAINMENU_CHECKBOX               = "aui_ui_checkbox00";//CHECKBOX

    //Actionmenu
    public const string AUKEY_UIMAINACTIONMENU_CLICK            = "aui_ui_click00";//DEFAULT
    /// <summary>
    /// The action menu click uses the same string as the main-menu click; only the deep variant has
    /// its own key.
    /// </summary>
    public const string AUKEY_UIMAINACTIONMENU_CLICK_DEEP       = "aui_ui_click00_deep";//DEFAULT
    public const string AUKEY_UIMAINACTIONMENU_SWITCH           = "aui_ui_switch00";//SWITCH

    public const string AUKEY_UIMAINACTIONMENU_CHECKBOX00       = "aui_ui_checkbox00";//CHECKBOX
    public const string AUKEY_UIMAINACTIONMENU_INPUTFIELD00     = "aui_ui_inputfield00";//INPUTFIELD
    public const string AUKEY_UIMAINACTIONMENU_SLIDER00         = "aui_ui_slider00";//SLIDER
    public const string AUKEY_UIMAINACTIONMENU_DROPDOWNOPEN00   = "aui_ui_dropdownopen00";//DROPDOWNOPEN
    public const string AUKEY_UIMAINACTIONMENU_DROPDOWNSELECT00 = "aui_ui_dropdownselect00";//DROPDOWNSELECT
    public const string AUKEY_UIMAINACTIONMENU_TRADE00          = "aui_ui_tradedefault00";//TRADE
    public const string AUKEY_UIMAINACTIONMENU_MAKERADIOCALL00  = "aui_ui_makeradiocall00";//MAKERADIOCALL

    /// <summary>
    /// Select and select-action use different keys, so choosing a colonist and giving it an action
    /// sound distinct.
    /// </summary>
    public const string AUKEY_INGAME_COLONIST_SELECT                 = "aui_ingame_colonist_select";
    public const string AUKEY_INGAME_COLONIST_SELECT_ACTION          = "aui_ingame_colonist_select_action";
    public const string AUKEY_INGAME_ROTATE_BUILDCOMPONENT           = "aui_ingame_rotatebuildcomponent";
    public const string AUKEY_INGAME_GOTOTARGET                      = "aui_ingame_gototarget";
    public const string AUKEY_INGAME_SELECT_TECHNOLOGY               = "aui_ingame_select_technology";
    public const string AUKEY_INGAME_TECHNOLOGY_RESEARCHED           = "aui_ingame_technology_researched";
    /// <summary>
    /// Each shift, job and schedule up or down press has its own key.
    /// </summary>
    public const string AUKEY_INGAME_COM_SHIFTIN                     = "aui_ingame_com_shiftin";
    public const string AUKEY_INGAME_COM_SHIFTOUT                    = "aui_ingame_com_shiftout";
    public const string AUKEY_INGAME_COM_JOBUP                       = "aui_ingame_com_jobup";
    public const string AUKEY_INGAME_COM_JOBDOWN                     = "aui_ingame_com_jobdown";
    public const string AUKEY_INGAME_COM_SCHEDULEUP                  = "aui_ingame_com_scheduleup";
    public const string AUKEY_INGAME_COM_SCHEDULEDOWN                = "aui_ingame_com_scheduledown";
    /// <summary>
    /// The add and remove keys for item, plant and trade zones all use one string, so all six
    /// actions play the same sound.
    /// </summary>
    public const string AUKEY_INGAME_ADDZONE_ITEM                    = "aui_ingame_addterrainzone_item";
    public const string AUKEY_INGAME_REMOVEZONE_ITEM                 = "aui_ingame_addterrainzone_item";
    public const string AUKEY_INGAME_ADDZONE_PLANT                   = "aui_ingame_addterrainzone_item";
    public const string AUKEY_INGAME_REMOVEZONE_PLANT                = "aui_ingame_addterrainzone_item";
    public const string AUKEY_INGAME_ADDZONE_TRADE                   = "aui_ingame_addterrainzone_item";
    public const string AUKEY_INGAME_REMOVEZONE_TRADE                = "aui_ingame_addterrainzone_item";
    /// <summary>
    /// Tree, plant, mine and hunt jobs all share this string for both adding and removing.
    /// </summary>
    public const string AUKEY_INGAME_ADDTERRAINJOB_TREE              = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_REMOVETERRAINJOB_TREE           = "aui_ingame_addterrainjob_tree";

    public const string AUKEY_INGAME_ADDTERRAINJOB_PLANT             = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_REMOVETERRAINJOB_PLANT          = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_ADDTERRAINJOB_MINE              = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_REMOVETERRAINJOB_MINE           = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_ADDTERRAINJOB_HUNT              = "aui_ingame_addterrainjob_tree";
    public const string AUKEY_INGAME_REMOVETERRAINJOB_HUNT           = "aui_ingame_addterrainjob_tree";

    /// <summary>
    /// Adding a build component and adding or removing its removal job share one string.
    /// </summary>
    public const string AUKEY_INGAME_ADDBUILDCOMPONENT               = "aui_ingame_addbuildcomponent";
    public const string AUKEY_INGAME_ADDREMOVEBUILDCOMPONENT         = "aui_ingame_addbuildcomponent";
    public const string AUKEY_INGAME_REMOVEREMOVEBUILDCOMPONENT      = "aui_ingame_addbuildcomponent";

    /// <summary>
    /// All eight select keys from here on play the colonist selection sound, including animals,
    /// zones, containers and plants.
    /// </summary>
    public const string AUKEY_INGAME_SELECT_COLONIST                 = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_ANIMAL                   = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_ITEMZONE                 = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_PLANTZONE                = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_BUILDCOMPONENT           = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_ITEMCONTAINER            = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_BUILDCOMPONENT_PRE       = "aui_ingame_select_colonist";
    public const string AUKEY_INGAME_SELECT_PLANT                    = "aui_ingame_select_colonist";

    //UI POPUP
    public const string AUKEY_UIPOPUP00                              = "aui_ui_popup00";
    /// <summary>
    /// Popup, error and tutorial popup each have their own key.
    /// </summary>
    public const string AUKEY_UIERROR00                              = "aui_ui_error00";
    public const string AUKEY_UIPOPUPTUTORIAL                        = "aui_ui_popuptutorial";

    //UI AIEVENT
    public const string AUKEY_AIEVENT_DEFAULT00                      = "aui_aievent_default00";
    public const string AUKEY_AIEVENT_DEFAULT_SUCCESS00              = "aui_aievent_default_success00";
    public const string AUKEY_AIEVENT_DEFAULT_FAILED00               = "aui_aievent_default_failed00";
    public const string AUKEY_AIEVENT_QUEST_SUCCESS00                = "aui_aievent_quest_success00";
    public const string AUKEY_AIEVENT_QUEST_COMPLETE00               = "aui_aievent_quest_complete00";
    /// <summary>
    /// Cancelled and failed quests reuse the default failed key, while quest success and completion
    /// have their own.
    /// </summary>
    public const string AUKEY_AIEVENT_QUEST_CANCELED00               = "aui_aievent_default_failed00";
    public const string AUKEY_AIEVENT_QUEST_FAILED00                 = "aui_aievent_default_failed00";

    // Colonist
    public const string AUKEY_COLONIST_EQUIP                         = "aui_colonist_equip";
    /// <summary>
    /// Entering and leaving combat state use separate keys.
    /// </summary>
    public const string AUKEY_COLONIST_TO_COMBATSTATE                = "aui_ingame_colonist_to_combatstate";
    public const string AUKEY_COLONIST_FROM_COMBATSTATE              = "aui_ingame_colonist_from_combatstate";

    //INGAME SUCCESS SOUNDS
    public const string AUKEY_TERRAINJOB_CUTTREE                     = "aui_terrainjob_cuttree";
    public const string AUKEY_TERRAINJOB_MINEBLOCK                   = "aui_terrainjob_mineblock";
    public const string AUKEY_TERRAINJOB_BUILD                       = "aui_terrainjob_build";
    public const string AUKEY_TERRAINJOB_SEEDPLANT                   = "aui_terrainjob_seedplant";
    public const string AUKEY_TERRAINJOB_HARVESTPLANT                = "aui_terrainjob_harvestplant";
    public const string AUKEY_TERRAINJOB_DESTROYBUILD                = "aui_terrainjob_destroybuild";
    public const string AUKEY_TERRAINJOB_SWITCHSTATE                 = "aui_terrainjob_switchstate";
    
    public const string AUKEY_BUILDCOMPNENTJOB_BUTCHER               = "aui_buildcomponentjob_butcher";

    /// <summary>
    /// Both Play overloads call the same AudioManager method; the one without a position plays at
    /// Vector3.zero, the world origin.
    /// </summary>
    public static void Play( string key, Vector3 position)
    {
        AudioManager.PlayTSfxInfo( key, position );
    }

    public static void Play( string key )
    {
        AudioManager.PlayTSfxInfo( key, Vector3.zero );
    }

    /// <summary>
    /// Calls the WithOutRandom variant of the AudioManager method, also at Vector3.zero; there is
    /// no overload that takes a position.
    /// </summary>
    public static void PlayWithOutRandom( string key )
    {
        AudioManager.PlayTSfxInfoWithOutRandom( key, Vector3.zero );
    }
}
