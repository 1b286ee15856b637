using System.Collections.Generic;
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
    /// The drag of the zone tool, read after the pointing of the frame (PlayerInteractController's
    /// TerrainBlockDown and TerrainBlockUp): a left drag makes a zone of the kind over the
    /// rectangle, or extends the zone it starts on; a right drag cuts the rectangle out of the zone
    /// it starts on.
    /// </summary>
    private void LateUpdate()
    {
        if ((Mode != MODE.CREATE_TERRAINZONE_ITEMS && Mode != MODE.CREATE_TERRAINZONE_PLANTS) || MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerZoneController != this)
        {
            return;
        }
        bool isRemove = Input.GetMouseButtonUp(1);
        if (!Input.GetMouseButtonUp(0) && !isRemove)
        {
            return;
        }
        PlayerInteractController playerInteractController = MainManager.MainPlayer.PlayerInteractController;
        if (playerInteractController.TerrainBlockDown == null || playerInteractController.TerrainBlockUp == null)
        {
            return;
        }
        TerrainZone.TYPE type = Mode == MODE.CREATE_TERRAINZONE_PLANTS ? TerrainZone.TYPE.PLANTS : TerrainZone.TYPE.ITEMS;
        TerrainZoneItemSlot terrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(playerInteractController.TerrainBlockDown);
        TerrainZonePlantSlot terrainZonePlantSlot = MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(playerInteractController.TerrainBlockDown);
        TerrainZone terrainZone = type == TerrainZone.TYPE.PLANTS
            ? (terrainZonePlantSlot == null ? null : terrainZonePlantSlot.TerrainZonePlants)
            : (terrainZoneItemSlot == null ? null : (TerrainZone)terrainZoneItemSlot.TerrainZoneItem);
        if (terrainZone != null && !terrainZone.NTIdentity.IsMainOwner())
        {
            return;
        }
        if (isRemove && terrainZone == null)
        {
            return;
        }
        CREATE_MODE createMode = isRemove ? CREATE_MODE.REMOVE : (terrainZone == null ? CREATE_MODE.CREATE : CREATE_MODE.EXTEND);
        MainManager.TerrainZoneManager.NTSendTerrainZoneInfoTotal(type, createMode, terrainZone, GetTerrainBlocksInRect(playerInteractController.TerrainBlockDown, playerInteractController.TerrainBlockUp));
    }

    /// <summary>
    /// The walkable blocks of the rectangle between the two blocks on the level of the first: a
    /// zone lies on one level, so its border is one outline.
    /// </summary>
    private static List<TerrainBlock> GetTerrainBlocksInRect(TerrainBlock terrainBlockA, TerrainBlock terrainBlockB)
    {
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>();
        Vector3Int a = terrainBlockA.TerrainBlockIndex;
        Vector3Int b = terrainBlockB.TerrainBlockIndex;
        for (int x = Mathf.Min(a.x, b.x); x <= Mathf.Max(a.x, b.x); x++)
        {
            for (int z = Mathf.Min(a.z, b.z); z <= Mathf.Max(a.z, b.z); z++)
            {
                TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(new Vector3Int(x, a.y, z));
                if (terrainBlock != null && terrainBlock.IsWalkable)
                {
                    terrainBlocks.Add(terrainBlock);
                }
            }
        }
        return terrainBlocks;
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
    /// A click on a block of a zone opens the zone menu on that zone: the item zone's filter,
    /// priority, edit and delete, or the plant zone's plant choice. False when no zone lies there.
    /// </summary>
    public bool TrySelectTerrainZone(TerrainBlock terrainBlock)
    {
        TerrainZoneItemSlot terrainZoneItemSlot = MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(terrainBlock);
        TerrainZonePlantSlot terrainZonePlantSlot = MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(terrainBlock);
        TerrainZone terrainZone = terrainZoneItemSlot != null ? terrainZoneItemSlot.TerrainZoneItem : (terrainZonePlantSlot == null ? null : (TerrainZone)terrainZonePlantSlot.TerrainZonePlants);
        if (terrainZone == null)
        {
            return false;
        }
        MainManager.ModeChangeManager.SetModeZoneMenu(true, true);
        SetCurrentTerrainZone(terrainZone);
        UIZoneMenuPanelScript uiZoneMenu = MainManager.UIManager.UIMainActionMenusPanelScript.UIZoneMenuPanelScript;
        uiZoneMenu.UIZoneMenuItemsPanelScript.SetActive(CurrentTerrainZoneItems != null);
        uiZoneMenu.UIZoneMenuPlantsPanelScript.ReInit(CurrentTerrainZonePlants);
        uiZoneMenu.UIZoneMenuItemsPanelScript.ReInit();
        return true;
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
    /// The yes of the delete question of the item zone menu: the server is asked to take all blocks
    /// out of the open item zone, which removes it, and the menu closes.
    /// </summary>
    public void ButtonDeleteActionYes()
    {
        TerrainZoneItems terrainZoneItems = CurrentTerrainZoneItems;
        if (terrainZoneItems == null || terrainZoneItems.IsDestroyed)
        {
            return;
        }
        SetCurrentTerrainZone(null);
        MainManager.TerrainZoneManager.NTSendTerrainZoneInfoTotal(terrainZoneItems.Type, CREATE_MODE.REMOVE, terrainZoneItems, new List<TerrainBlock>(terrainZoneItems.TerrainBlockZoneAreaDict.Keys));
        MainManager.ModeChangeManager.SetModeNull();
    }

    /// <summary>
    /// A zone that goes is no longer the one whose menu is open; its menu closes.
    /// </summary>
    public void TrySetTerrainZoneNull(TerrainZone terrainZone)
    {
        if (terrainZone == null || (terrainZone != CurrentTerrainZoneItems && terrainZone != CurrentTerrainZonePlants))
        {
            return;
        }
        SetCurrentTerrainZone(null);
        MainManager.ModeChangeManager.SetModeNull();
    }
}
