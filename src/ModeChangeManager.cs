using System;
using UnityEngine;

/// <summary>
/// Switches the player's in-game mode: which action menu is open (zones, build, terrain jobs,
/// terrain info; at most one at a time) and the tool mode of the player controllers that goes with
/// it (zone kind being drawn, build or destroy). It also keeps the cursor the active tool shows.
/// Every menu's close button and the panels that end a tool call SetModeNull.
/// </summary>
public class ModeChangeManager : MonoBehaviour
{
    public enum MODE { NULL, ZONE_MENU, BUILD_MENU, TERRAINJOB_MENU, TERRAININFO_MENU }

    /// <summary>
    /// A cursor image and the point of it that is the click position.
    /// </summary>
    [Serializable]
    public class CursorInfo
    {
        public Texture2D Texture;
        public Vector2 HotSpot;
    }

    #region Cursors (set on the scene object)
    public CursorInfo CursorInfoTerrainJobDestroyBuildComponent = new CursorInfo();
    public CursorInfo CursorInfoTerrainJobDestroyBuildComponentRemove = new CursorInfo();
    public CursorInfo CursorInfoTerrainJobDestroyPowerCable = new CursorInfo();
    public CursorInfo CursorInfoTerrainJobDestroyPowerCableRemove = new CursorInfo();
    #endregion

    /// <summary>
    /// The cursor shown now; null is the default cursor.
    /// </summary>
    public static CursorInfo CurrentCursorInfo { get; private set; }

    public MODE Mode { get; private set; } = MODE.NULL;

    /// <summary>
    /// The build menu tab last chosen.
    /// </summary>
    public BuildingManager.BUILD_TYPE_SECTION CurrentBuildTypeSection { get; private set; } = BuildingManager.BUILD_TYPE_SECTION.NULL;

    #region Cursor
    /// <summary>
    /// Shows the cursor of a tool; one without an image shows the default cursor.
    /// </summary>
    public static void SetCursor(CursorInfo cursorInfo)
    {
        CurrentCursorInfo = (cursorInfo != null && cursorInfo.Texture != null) ? cursorInfo : null;
        if (CurrentCursorInfo == null)
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(CurrentCursorInfo.Texture, CurrentCursorInfo.HotSpot, CursorMode.Auto);
        }
    }

    public static void SetCursorNull()
    {
        SetCursor(null);
    }
    #endregion

    #region Modes
    /// <summary>
    /// Closes every action menu and info panel, puts the player's tools back to NULL and the cursor
    /// to the default.
    /// </summary>
    public void SetModeNull()
    {
        Mode = MODE.NULL;
        Settings.IS_IN_TERRAIN_INFO_MENU = false;
        SetPlayerModesNull();
        SetCursorNull();

        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus == null)
        {
            return;
        }
        menus.UIZoneMenuPanelScript.SetActive(false);
        menus.UIBuildMenuPanelScript.SetActive(false);
        menus.UITerrainJobMenuPanelScript.SetActive(false);
        menus.UITerrainInfoMenuPanelScript.SetActive(false);
        menus.UIBuildComponentPanelScript.SetActive(false);
        menus.UIItemInfoMenuPanelScript.SetActive(false);
        menus.UIBuildComponentPreInfoPanelScript.SetActive(false);
        menus.UIPlantInfoPanelScript.SetActive(false);
        menus.SetAllButtonsSelectedFalse();
    }

    /// <summary>
    /// Opens or closes the zone menu. With isResetZoneMode the zone kind being drawn goes back to
    /// NULL (no zone button highlighted).
    /// </summary>
    public void SetModeZoneMenu(bool isActive, bool isResetZoneMode)
    {
        if (!isActive)
        {
            if (Mode == MODE.ZONE_MENU)
            {
                SetModeNull();
            }
            return;
        }

        OpenMenu(MODE.ZONE_MENU);
        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus != null)
        {
            menus.UIZoneMenuPanelScript.SetActive(true);
            menus.SetUIMainSelectButtonPanelScriptZonesSelected();
        }
        if (isResetZoneMode)
        {
            SetModeZoneMenuMode(PlayerTerrainZoneController.MODE.NULL);
        }
    }

    /// <summary>
    /// Chooses the zone kind the player draws (opening the zone menu if needed) and highlights its
    /// button.
    /// </summary>
    public void SetModeZoneMenuMode(PlayerTerrainZoneController.MODE mode)
    {
        if (Mode != MODE.ZONE_MENU)
        {
            SetModeZoneMenu(true, false);
        }

        if (MainManager.MainPlayer != null)
        {
            MainManager.MainPlayer.PlayerZoneController.SetMode(mode);
        }

        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus == null)
        {
            return;
        }
        menus.UIZoneMenuPanelScript.SetAllUIButtonsSelectSelectedFalse();
        switch (mode)
        {
            case PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_ITEMS:
                menus.UIZoneMenuPanelScript.SetUIButtonSelectItemZoneSelected();
                break;
            case PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_PLANTS:
                menus.UIZoneMenuPanelScript.SetUIButtonSelectPlantZoneSelected();
                break;
            case PlayerTerrainZoneController.MODE.CREATE_TERRAINZONE_TRADE:
                menus.UIZoneMenuPanelScript.SetUIButtonSelectTradeZoneSelected();
                break;
        }
    }

    /// <summary>
    /// Opens or closes the build menu (opening happens through a tab, see SetModeBuildMenuMode).
    /// </summary>
    public void SetModeBuildMenu(bool isActive)
    {
        if (!isActive)
        {
            if (Mode == MODE.BUILD_MENU)
            {
                SetModeNull();
            }
            return;
        }

        OpenMenu(MODE.BUILD_MENU);
        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus != null)
        {
            menus.UIBuildMenuPanelScript.SetActive(true);
            menus.SetUIMainSelectButtonPanelScriptBuildSelected();
        }
    }

    /// <summary>
    /// Sets the player's build mode (NULL, BUILD, DESTROY), opening the build menu if needed.
    /// </summary>
    public void SetModeBuildMenuMode(PlayerBuildController.MODE mode)
    {
        if (Mode != MODE.BUILD_MENU)
        {
            SetModeBuildMenu(true);
        }
        if (MainManager.MainPlayer != null)
        {
            MainManager.MainPlayer.PlayerBuildController.SetMode(mode);
        }
        if (mode != PlayerBuildController.MODE.DESTROY)
        {
            SetCursorNull();
        }
    }

    /// <summary>
    /// The same, for a tab of the build menu: the tab is remembered as the current one.
    /// </summary>
    public void SetModeBuildMenuMode(PlayerBuildController.MODE mode, BuildingManager.BUILD_TYPE_SECTION buildTypeSection)
    {
        CurrentBuildTypeSection = buildTypeSection;
        SetModeBuildMenuMode(mode);
    }

    public void SetModeTerrainJobMenu(bool isActive)
    {
        if (!isActive)
        {
            if (Mode == MODE.TERRAINJOB_MENU)
            {
                SetModeNull();
            }
            return;
        }

        OpenMenu(MODE.TERRAINJOB_MENU);
        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus != null)
        {
            menus.UITerrainJobMenuPanelScript.SetActive(true);
            menus.SetUIMainSelectButtonPanelScriptTerrainJobsSelected();
        }
    }

    /// <summary>
    /// The terrain info menu; while it is open Settings.IS_IN_TERRAIN_INFO_MENU is set.
    /// </summary>
    public void SetModeTerrainInfoMenu(bool isActive)
    {
        if (!isActive)
        {
            if (Mode == MODE.TERRAININFO_MENU)
            {
                SetModeNull();
            }
            return;
        }

        OpenMenu(MODE.TERRAININFO_MENU);
        Settings.IS_IN_TERRAIN_INFO_MENU = true;
        UIMainActionMenusPanelScript menus = GetMenus();
        if (menus != null)
        {
            menus.UITerrainInfoMenuPanelScript.SetActive(true);
            menus.SetUIMainSelectButtonPanelScriptTerrainInfoSelected();
        }
    }
    #endregion

    /// <summary>
    /// Menus exclude each other: everything is closed before the new one opens.
    /// </summary>
    private void OpenMenu(MODE mode)
    {
        SetModeNull();
        Mode = mode;
    }

    private static void SetPlayerModesNull()
    {
        Player player = MainManager.MainPlayer;
        if (player == null)
        {
            return;
        }
        player.PlayerBuildController.SetMode(PlayerBuildController.MODE.NULL);
        player.PlayerZoneController.SetMode(PlayerTerrainZoneController.MODE.NULL);
    }

    private static UIMainActionMenusPanelScript GetMenus()
    {
        if (MainManager.UIManager == null)
        {
            return null;
        }
        return MainManager.UIManager.UIMainActionMenusPanelScript;
    }
}
