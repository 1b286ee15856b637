using UnityEngine;

/// <summary>
/// The player's zone menu state: which kind of zone is being drawn (MODE) and which zone's menu is
/// open. Zone changes call TryResetUI so an open menu shows the zone's new state.
/// </summary>
public class PlayerTerrainZoneController : MonoBehaviour
{
    public enum MODE
    {
        NULL,
        CREATE_TERRAINZONE_ITEMS,
        CREATE_TERRAINZONE_PLANTS,
        CREATE_TERRAINZONE_TRADE
    }

    /// <summary>
    /// What a zone message does with its blocks: make a new zone, add the blocks to an existing
    /// zone, or take them out of it.
    /// </summary>
    public enum CREATE_MODE
    {
        CREATE,
        EXTEND,
        REMOVE
    }

    public MODE Mode = MODE.NULL;

    /// <summary>
    /// The item zone whose menu is open, or null.
    /// </summary>
    public TerrainZoneItems CurrentTerrainZoneItems;

    /// <summary>
    /// The plant zone whose menu is open, or null.
    /// </summary>
    public TerrainZonePlants CurrentTerrainZonePlants;

    public void Init()
    {
        Mode = MODE.NULL;
        SetCurrentTerrainZone(null);
    }

    public void SetMode(MODE mode)
    {
        Mode = mode;
    }

    /// <summary>
    /// Makes the zone the one whose menu is open (null closes both), marking it selected.
    /// </summary>
    public void SetCurrentTerrainZone(TerrainZone terrainZone)
    {
        if (CurrentTerrainZoneItems != null && CurrentTerrainZoneItems != terrainZone)
        {
            CurrentTerrainZoneItems.SetSelected(false);
        }
        if (CurrentTerrainZonePlants != null && CurrentTerrainZonePlants != terrainZone)
        {
            CurrentTerrainZonePlants.SetSelected(false);
        }
        CurrentTerrainZoneItems = terrainZone as TerrainZoneItems;
        CurrentTerrainZonePlants = terrainZone as TerrainZonePlants;
        if (terrainZone != null)
        {
            terrainZone.SetSelected(true);
        }
    }

    /// <summary>
    /// Redraws the open zone menu when the changed zone is the one it shows; other zones are
    /// ignored.
    /// </summary>
    public void TryResetUI(TerrainZone terrainZone)
    {
        if (terrainZone == null || MainManager.UIManager == null)
        {
            return;
        }
        UIZoneMenuPanelScript uiZoneMenu = MainManager.UIManager.UIMainActionMenusPanelScript.UIZoneMenuPanelScript;
        if (terrainZone == CurrentTerrainZoneItems)
        {
            uiZoneMenu.UIZoneMenuItemsPanelScript.ReInit();
        }
        else if (terrainZone == CurrentTerrainZonePlants)
        {
            uiZoneMenu.UIZoneMenuPlantsPanelScript.ReInit(CurrentTerrainZonePlants);
        }
    }

    /// <summary>
    /// The yes of the delete question of the item zone menu: the open item zone is removed with
    /// all its slots and the menu closes.
    /// </summary>
    public void ButtonDeleteActionYes()
    {
        TerrainZoneItems terrainZoneItems = CurrentTerrainZoneItems;
        if (terrainZoneItems == null || terrainZoneItems.IsDestroyed)
        {
            return;
        }
        SetCurrentTerrainZone(null);
        terrainZoneItems.DestroyTerrainZone(NTTimeManager.NTTimeGame);
        terrainZoneItems.IsDestroyed = true;
        MainManager.TerrainZoneManager.RemoveTerrainZone(terrainZoneItems);
        terrainZoneItems.DestroyAll();
        Destroy(terrainZoneItems.gameObject);
        MainManager.ModeChangeManager.SetModeNull();
    }
}
