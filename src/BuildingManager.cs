using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every finished build component, sorted into one list per kind that jobs, AI and events
/// search, plus the list of damaged components waiting for repair. It holds the building
/// sub-managers (construction, meshes, pictures, power, blueprints, rooms, walls, wind turbines)
/// and the shared helpers to turn footprints by a component's rotation.
/// </summary>
public class BuildingManager : MonoBehaviour
{
    /// <summary>
    /// Side of a block a power cable or a zone line lies on; TOP lies flat on the ground.
    /// Sent as int.
    /// </summary>
    public enum DIRECTION_TYPE { TOP, BOTTOM, LEFT, RIGHT, FRONT, BACK }

    /// <summary>
    /// What area of the build mode an item is placed with.
    /// </summary>
    public enum BUILD_TYPE_TYPE { NULL, CONSTRUCTION, ROOF, FURNITURE, POWER_CABLE, FENCE }

    public enum BUILD_FURNITURE_TYPE { NULL, FURNITURE, DOOR, WINDOW, ON_WALL, WALL_SLOT, STAIR, FOUNDATION, CHIMNEY }

    /// <summary>
    /// Tab of the build menu.
    /// </summary>
    public enum BUILD_TYPE_SECTION { NULL, CONSTRUCTION, ROOFS, DOORS, CRAFT, FURNITURE, POWER, DEFENCE }

    public enum BUILD_TYPE_WINDOW_SECTION { NULL, DOORS, WINDOWS }

    public enum BUILD_TYPE_CRAFT_SECTION { NULL, WORKBENCH, KITCHEN, SCIENCE, RESOURCES, MEDICAL }

    public enum BUILD_TYPE_ENTERTAINMENT_SECTION { NULL, BEDS, TABLES, ENTERTAINMENT, DECORATION, STORAGE }

    public enum BUILD_TYPE_POWER_SECTION { NULL, GENERATORS, STORAGE, CABLES, CONSUMERS, REACTOR }

    public enum BUILD_TYPE_DEFENCE_SECTION { NULL, WALLS, TURRETS, TRAPS }

    [SerializeField]
    public BuildConstructionManager BuildConstructionManager;
    [SerializeField]
    public BuildMeshManager BuildMeshManager;
    [SerializeField]
    public BuildPictureManager BuildPictureManager;
    [SerializeField]
    public BuildPowerManager BuildPowerManager;
    [SerializeField]
    public BuildPreManager BuildPreManager;
    [SerializeField]
    public BuildRoomManager BuildRoomManager;
    [SerializeField]
    public BuildWallManager BuildWallManager;
    [SerializeField]
    public BuildWindTurbineManager BuildWindTurbineManager;

    public List<BuildComponent> BuildComponentsToRepair = new List<BuildComponent>();

    /// <summary>
    /// Every registered component, whatever its kind.
    /// </summary>
    public List<BuildComponent> BuildComponentsAll = new List<BuildComponent>();

    public List<BuildComponentBeautification> BuildComponentsBeautification = new List<BuildComponentBeautification>();
    public List<BuildComponentBed> BuildComponentsBed = new List<BuildComponentBed>();
    public List<BuildComponentClothes> BuildComponentsClothes = new List<BuildComponentClothes>();
    public List<BuildComponentCraft> BuildComponentsCraft = new List<BuildComponentCraft>();
    public List<BuildComponentDoor> BuildComponentsDoor = new List<BuildComponentDoor>();
    public List<BuildComponentFence> BuildComponentsFence = new List<BuildComponentFence>();
    public List<BuildComponentFoundation> BuildComponentsFoundation = new List<BuildComponentFoundation>();
    public List<BuildComponentGrave> BuildComponentsGrave = new List<BuildComponentGrave>();
    public List<BuildComponentInteraction> BuildComponentsInteraction = new List<BuildComponentInteraction>();
    public List<BuildComponentLightningProtector> BuildComponentsLightningProtector = new List<BuildComponentLightningProtector>();
    public List<BuildComponentPowerGenerator> BuildComponentsPowerGenerator = new List<BuildComponentPowerGenerator>();
    public List<BuildComponentPowerStorage> BuildComponentsPowerStorage = new List<BuildComponentPowerStorage>();
    public List<BuildComponentPowerSwitch> BuildComponentsPowerSwitch = new List<BuildComponentPowerSwitch>();
    public List<BuildComponentRadioComponent> BuildComponentsRadioComponent = new List<BuildComponentRadioComponent>();
    public List<BuildComponentReactorComponent> BuildComponentsReactorComponent = new List<BuildComponentReactorComponent>();
    public List<BuildComponentResourceBurner> BuildComponentsResourceBurner = new List<BuildComponentResourceBurner>();
    public List<BuildComponentRoof> BuildComponentsRoof = new List<BuildComponentRoof>();
    public List<BuildComponentScience> BuildComponentsScience = new List<BuildComponentScience>();
    public List<BuildComponentPowerSolarGenerator> BuildComponentsSolarGenerator = new List<BuildComponentPowerSolarGenerator>();
    public List<BuildComponentStair> BuildComponentsStair = new List<BuildComponentStair>();
    public List<BuildComponentTable> BuildComponentsTable = new List<BuildComponentTable>();
    public List<BuildComponentTurret> BuildComponentsTurret = new List<BuildComponentTurret>();
    public List<BuildComponentWall> BuildComponentsWall = new List<BuildComponentWall>();
    public List<BuildComponentWeatherForecastMachine> BuildComponentsWeatherForecastMachine = new List<BuildComponentWeatherForecastMachine>();
    public List<BuildComponentWindow> BuildComponentsWindow = new List<BuildComponentWindow>();

    /// <summary>
    /// Filled by FillInModifiedTerrainBlocks with the footprint of one component (turned and placed)
    /// and emptied again by ClearModifiedTerrainBlocks; the two calls are always used as a pair.
    /// </summary>
    public static List<TerrainBlock> ModifiedTerrainBlocks = new List<TerrainBlock>();
    public static List<TerrainBlockConnector> ModifiedTerrainBlocksConnector = new List<TerrainBlockConnector>();
    public static List<TerrainBlockReactorConnector> ModifiedTerrainBlocksReactorConnector = new List<TerrainBlockReactorConnector>();

    #region Init

    public void Init()
    {
        ClearAllLists();
        ClearModifiedTerrainBlocks();
    }

    private void ClearAllLists()
    {
        BuildComponentsToRepair.Clear();
        BuildComponentsAll.Clear();
        BuildComponentsBeautification.Clear();
        BuildComponentsBed.Clear();
        BuildComponentsClothes.Clear();
        BuildComponentsCraft.Clear();
        BuildComponentsDoor.Clear();
        BuildComponentsFence.Clear();
        BuildComponentsFoundation.Clear();
        BuildComponentsGrave.Clear();
        BuildComponentsInteraction.Clear();
        BuildComponentsLightningProtector.Clear();
        BuildComponentsPowerGenerator.Clear();
        BuildComponentsPowerStorage.Clear();
        BuildComponentsPowerSwitch.Clear();
        BuildComponentsRadioComponent.Clear();
        BuildComponentsReactorComponent.Clear();
        BuildComponentsResourceBurner.Clear();
        BuildComponentsRoof.Clear();
        BuildComponentsScience.Clear();
        BuildComponentsSolarGenerator.Clear();
        BuildComponentsStair.Clear();
        BuildComponentsTable.Clear();
        BuildComponentsTurret.Clear();
        BuildComponentsWall.Clear();
        BuildComponentsWeatherForecastMachine.Clear();
        BuildComponentsWindow.Clear();
    }

    #endregion Init

    #region Register

    /// <summary>
    /// Registers a finished component in the list of its kind (a solar generator is also a power
    /// generator). A damaged one also goes on the repair list.
    /// </summary>
    public void AddBuildComponent(BuildComponent b)
    {
        if (b == null)
        {
            return;
        }
        if (!BuildComponentsAll.Contains(b))
        {
            BuildComponentsAll.Add(b);
        }
        TryAdd(BuildComponentsBeautification, b);
        TryAdd(BuildComponentsBed, b);
        TryAdd(BuildComponentsClothes, b);
        TryAdd(BuildComponentsCraft, b);
        TryAdd(BuildComponentsDoor, b);
        TryAdd(BuildComponentsFence, b);
        TryAdd(BuildComponentsFoundation, b);
        TryAdd(BuildComponentsGrave, b);
        TryAdd(BuildComponentsInteraction, b);
        TryAdd(BuildComponentsLightningProtector, b);
        TryAdd(BuildComponentsPowerGenerator, b);
        TryAdd(BuildComponentsPowerStorage, b);
        TryAdd(BuildComponentsPowerSwitch, b);
        TryAdd(BuildComponentsRadioComponent, b);
        TryAdd(BuildComponentsReactorComponent, b);
        TryAdd(BuildComponentsResourceBurner, b);
        TryAdd(BuildComponentsRoof, b);
        TryAdd(BuildComponentsScience, b);
        TryAdd(BuildComponentsSolarGenerator, b);
        TryAdd(BuildComponentsStair, b);
        TryAdd(BuildComponentsTable, b);
        TryAdd(BuildComponentsTurret, b);
        TryAdd(BuildComponentsWall, b);
        TryAdd(BuildComponentsWeatherForecastMachine, b);
        TryAdd(BuildComponentsWindow, b);
        if (b.BuildComponentStatusController != null && !b.BuildComponentStatusController.IsMaxHealth() && !BuildComponentsToRepair.Contains(b))
        {
            BuildComponentsToRepair.Add(b);
        }
        TryResetRooms(b);
    }

    /// <summary>
    /// Walls, doors, windows, roofs and foundations change what encloses a room.
    /// </summary>
    private void TryResetRooms(BuildComponent b)
    {
        if (BuildRoomManager == null)
        {
            return;
        }
        if (b is BuildComponentConstructionWall || b is BuildComponentConstructionFloor || b is BuildComponentDoor || b is BuildComponentWindow)
        {
            BuildRoomManager.ResetRooms();
        }
    }

    /// <summary>
    /// Takes a component out of every list, the repair list included.
    /// </summary>
    public void RemoveBuildComponent(BuildComponent b)
    {
        if (b == null)
        {
            return;
        }
        BuildComponentsToRepair.Remove(b);
        BuildComponentsAll.Remove(b);
        TryRemove(BuildComponentsBeautification, b);
        TryRemove(BuildComponentsBed, b);
        TryRemove(BuildComponentsClothes, b);
        TryRemove(BuildComponentsCraft, b);
        TryRemove(BuildComponentsDoor, b);
        TryRemove(BuildComponentsFence, b);
        TryRemove(BuildComponentsFoundation, b);
        TryRemove(BuildComponentsGrave, b);
        TryRemove(BuildComponentsInteraction, b);
        TryRemove(BuildComponentsLightningProtector, b);
        TryRemove(BuildComponentsPowerGenerator, b);
        TryRemove(BuildComponentsPowerStorage, b);
        TryRemove(BuildComponentsPowerSwitch, b);
        TryRemove(BuildComponentsRadioComponent, b);
        TryRemove(BuildComponentsReactorComponent, b);
        TryRemove(BuildComponentsResourceBurner, b);
        TryRemove(BuildComponentsRoof, b);
        TryRemove(BuildComponentsScience, b);
        TryRemove(BuildComponentsSolarGenerator, b);
        TryRemove(BuildComponentsStair, b);
        TryRemove(BuildComponentsTable, b);
        TryRemove(BuildComponentsTurret, b);
        TryRemove(BuildComponentsWall, b);
        TryRemove(BuildComponentsWeatherForecastMachine, b);
        TryRemove(BuildComponentsWindow, b);
        TryResetRooms(b);
    }

    private static void TryAdd<T>(List<T> list, BuildComponent b) where T : class
    {
        T t = b as T;
        if (t != null && !list.Contains(t))
        {
            list.Add(t);
        }
    }

    private static void TryRemove<T>(List<T> list, BuildComponent b) where T : class
    {
        T t = b as T;
        if (t != null)
        {
            list.Remove(t);
        }
    }

    #endregion Register

    #region Update

    /// <summary>
    /// Drops components from the repair list that were destroyed or are fully repaired.
    /// </summary>
    public void UpdateBuildingManager()
    {
        for (int i = BuildComponentsToRepair.Count - 1; i >= 0; i--)
        {
            BuildComponent b = BuildComponentsToRepair[i];
            if (b == null || StatusController.IsSCDestroyed(b.BuildComponentStatusController) || b.BuildComponentStatusController.IsMaxHealth())
            {
                BuildComponentsToRepair.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Ends a game: every component's object goes and every list is emptied, spread over frames
    /// like the other managers.
    /// </summary>
    public IEnumerator DestroyAll()
    {
        foreach (BuildComponent buildComponent in BuildComponentsAll)
        {
            DestroyImmediate(buildComponent.gameObject);
        }
        ClearAllLists();
        yield return null;
        if (BuildConstructionManager != null)
        {
            BuildConstructionManager.DestroyAll();
        }
        if (BuildPreManager != null)
        {
            BuildPreManager.DestroyAll();
        }
        if (BuildRoomManager != null)
        {
            BuildRoomManager.ResetRooms();
        }
        ClearModifiedTerrainBlocks();
        yield return null;
    }

    #endregion Update

    #region Keys

    private static T GetEnumByKey<T>(string key, T fallback) where T : struct
    {
        try
        {
            return (T)Enum.Parse(typeof(T), key.ToUpper());
        }
        catch
        {
            return fallback;
        }
    }

    /// <summary>
    /// The keys below are matched after upper-casing; a null or unknown key gives NULL.
    /// </summary>
    public static BUILD_FURNITURE_TYPE GetBuildFurnitureTypeByKey(string key)
    {
        return GetEnumByKey(key, BUILD_FURNITURE_TYPE.NULL);
    }

    public static BUILD_TYPE_SECTION GetBuildTypeSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_SECTION.NULL);
    }

    public static BUILD_TYPE_WINDOW_SECTION GetBuildTypeWindowSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_WINDOW_SECTION.NULL);
    }

    public static BUILD_TYPE_CRAFT_SECTION GetBuildTypeCraftSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_CRAFT_SECTION.NULL);
    }

    public static BUILD_TYPE_ENTERTAINMENT_SECTION GetBuildTypeEntertainmentSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_ENTERTAINMENT_SECTION.NULL);
    }

    public static BUILD_TYPE_POWER_SECTION GetBuildTypePowerSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_POWER_SECTION.NULL);
    }

    public static BUILD_TYPE_DEFENCE_SECTION GetBuildTypeDefenceSectionByKey(string key)
    {
        return GetEnumByKey(key, BUILD_TYPE_DEFENCE_SECTION.NULL);
    }

    #endregion Keys

    #region Rotation

    /// <summary>
    /// Turns a footprint index around y like the component's transform: 90 degrees takes (0,0,1)
    /// to (1,0,0), 180 to (0,0,-1), 270 to (-1,0,0).
    /// </summary>
    public static Vector3Int GetRotatetTerrainBlockIndex(Vector3Int index, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        switch (rotationType)
        {
            case BuildComponentBase.ROATATION_TYPE.DEG_90:
                return new Vector3Int(index.z, index.y, -index.x);
            case BuildComponentBase.ROATATION_TYPE.DEG_180:
                return new Vector3Int(-index.x, index.y, -index.z);
            case BuildComponentBase.ROATATION_TYPE.DEG_270:
                return new Vector3Int(-index.z, index.y, index.x);
            default:
                return index;
        }
    }

    /// <summary>
    /// Same turn as GetRotatetTerrainBlockIndex for a local position.
    /// </summary>
    public static Vector3 GetRotatetTerrainBlockPosition(Vector3 position, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        switch (rotationType)
        {
            case BuildComponentBase.ROATATION_TYPE.DEG_90:
                return new Vector3(position.z, position.y, -position.x);
            case BuildComponentBase.ROATATION_TYPE.DEG_180:
                return new Vector3(-position.x, position.y, -position.z);
            case BuildComponentBase.ROATATION_TYPE.DEG_270:
                return new Vector3(-position.z, position.y, position.x);
            default:
                return position;
        }
    }

    /// <summary>
    /// World position of a point given relative to the component (an icon, aim or explosion point),
    /// turned with it.
    /// </summary>
    public static Vector3 GetPointOfBuildComponent(BuildComponent buildComponent, Vector3 localPoint)
    {
        return buildComponent.transform.position + GetRotatetTerrainBlockPosition(localPoint, buildComponent.RotationType);
    }

    public static Vector3 GetPointOfBuildComponentPre(BuildComponentPre buildComponentPre, Vector3 localPoint)
    {
        return buildComponentPre.transform.position + GetRotatetTerrainBlockPosition(localPoint, buildComponentPre.RotationType);
    }

    #endregion Rotation

    #region Footprint

    /// <summary>
    /// Fills the modified lists with the footprint the item's blueprint prefab defines, turned and
    /// placed at the origin block: blocked blocks, connector blocks and, for reactor parts, the
    /// blocks reactor parts connect through. Blocks outside the world are left out.
    /// </summary>
    public static void FillInModifiedTerrainBlocks(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlockOrigin, BuildComponentBase.ROATATION_TYPE rotationType)
    {
        ClearModifiedTerrainBlocks();
        if (itemBuildComponent == null || terrainBlockOrigin == null || itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre == null)
        {
            return;
        }
        BuildComponentPre prefabPre = itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre.GetComponent<BuildComponentPre>();
        if (prefabPre == null || prefabPre.TerrainBlockBuildInfo == null)
        {
            return;
        }
        TerrainBlockBuildInfo buildInfo = prefabPre.TerrainBlockBuildInfo;
        ModifiedTerrainBlocks.AddRange(TerrainBlockBuildResultInfo.GetTerrainBlocksModified(buildInfo, terrainBlockOrigin, rotationType));

        foreach (TerrainBlockConnectorInfo connectorInfo in buildInfo.TerrainBlockConnectorInfos)
        {
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(GetRotatetTerrainBlockIndex(connectorInfo.TerrainBlockConnectorIndex, rotationType) + terrainBlockOrigin.TerrainBlockIndex);
            if (terrainBlock == null)
            {
                continue;
            }
            ModifiedTerrainBlocksConnector.Add(new TerrainBlockConnector { TerrainBlock = terrainBlock, ConnectorType = connectorInfo.ConnectorType });
        }

        ItemBuildComponentReactorComponent reactorItem = itemBuildComponent as ItemBuildComponentReactorComponent;
        if (reactorItem != null)
        {
            // REACTOR_CONNECTOR_TYPE follows COMPONENT_TYPE shifted by one for NULL.
            BuildComponentReactorComponent.REACTOR_CONNECTOR_TYPE connectorType = (BuildComponentReactorComponent.REACTOR_CONNECTOR_TYPE)((int)reactorItem.PSIBuildComponentReactorComponent.ComponentType + 1);
            foreach (TerrainBlock terrainBlock in ModifiedTerrainBlocks)
            {
                ModifiedTerrainBlocksReactorConnector.Add(new TerrainBlockReactorConnector { TerrainBlock = terrainBlock, ConnectorType = connectorType });
            }
        }
    }

    public static void ClearModifiedTerrainBlocks()
    {
        ModifiedTerrainBlocks.Clear();
        ModifiedTerrainBlocksConnector.Clear();
        ModifiedTerrainBlocksReactorConnector.Clear();
    }

    #endregion Footprint

    #region Build

    /// <summary>
    /// Server: the item's blueprint, owned by the player, on the block (the block a colonist stands
    /// in, over the ground), when every block of its footprint exists, stands on walkable ground
    /// and holds nothing; the clients place it too (NetworkBuildComponentManager). Refused,
    /// nothing is placed and null is returned.
    /// </summary>
    public BuildComponentPre TryAddBuildComponentPreServer(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlock, BuildComponentBase.ROATATION_TYPE rotationType, int ownerID)
    {
        int ntIdentityID = -1;
        return SendBuildComponentPreServer(TryAddBuildComponentPre(itemBuildComponent, terrainBlock, rotationType, ownerID, ref ntIdentityID));
    }

    /// <summary>
    /// Server: a blueprint placed here goes to the clients (a power cable's as well).
    /// </summary>
    private static BuildComponentPre SendBuildComponentPreServer(BuildComponentPre buildComponentPre)
    {
        if (buildComponentPre != null)
        {
            NTS_BuildFurnitureInfoSingle ntsSingle = GetNTSBuildFurnitureInfoSingle(buildComponentPre.NTIdentity.ID, buildComponentPre.TerrainBlock);
            MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildFurnitureInfoTotalServer(new NTS_BuildFurnitureInfoTotal { TimeStamp = NTTimeManager.NTTimeGame, ItemID = buildComponentPre.ItemBuildComponent.PSIItem.ID, OwnerID = buildComponentPre.NTIdentity.OwnerID, RotationType = buildComponentPre.RotationType, NTS_BuildFurnitureInfosSingle = new NTS_BuildFurnitureInfoSingle[] { ntsSingle } });
        }
        return buildComponentPre;
    }

    private static NTS_BuildFurnitureInfoSingle GetNTSBuildFurnitureInfoSingle(int ntIdentityID, TerrainBlock terrainBlock)
    {
        Vector3Int index = terrainBlock.TerrainBlockIndex;
        return new NTS_BuildFurnitureInfoSingle { NTIdentidyID = ntIdentityID, TerrainBlockIndex = new NTS_TerrainBlock { X = (short)index.x, Y = (short)index.y, Z = (short)index.z } };
    }

    /// <summary>
    /// The main player's placement of the item on the blocks (its blueprint on the block above each,
    /// where a colonist stands), with it the move of buildComponentMove when not null: the server
    /// places it at once, a client sends it to the server as its order. Gives whether it was placed
    /// or sent.
    /// </summary>
    public bool NTSendBuildFurnitureInfoTotalClient(ItemBuildComponent itemBuildComponent, List<TerrainBlock> terrainBlocks, BuildComponent buildComponentMove)
    {
        NTS_BuildFurnitureInfoTotal nts = new NTS_BuildFurnitureInfoTotal { TimeStamp = NTTimeManager.NTTimeGame, ItemID = itemBuildComponent.PSIItem.ID, OwnerID = NTSettings.MAIN_OWNER_ID, RotationType = BuildComponentBase.ROATATION_TYPE.DEG_0,
            IsMoveFurniture = buildComponentMove != null, BuildComponentMoveID = NTIdentityManager.GetIDOfObject(buildComponentMove),
            NTS_BuildFurnitureInfosSingle = terrainBlocks.ConvertAll(TF.TerrainBlockTopBlock).FindAll(terrainBlock => terrainBlock != null).ConvertAll(terrainBlock => GetNTSBuildFurnitureInfoSingle(-1, terrainBlock)).ToArray() };
        if (NTSettings.IsServer())
        {
            return TryAddBuildComponentPreServer(nts);
        }
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildFurnitureInfoTotalClient(nts);
        return true;
    }

    /// <summary>
    /// Server: a player's placement, the host's own or a client's order (NTMC_BuildFurnitureInfoTotal),
    /// under the owner id it carries: each block's blueprint is placed (a blocked one is refused) and
    /// goes to the clients as TryAddBuildComponentPreServer's does; a moved component (IsMoveFurniture)
    /// goes to the blueprint placed. Gives whether one was placed.
    /// </summary>
    public bool TryAddBuildComponentPreServer(NTS_BuildFurnitureInfoTotal nts)
    {
        BuildComponent buildComponentMove = nts.IsMoveFurniture ? NTIdentityManager.GetObjectAs<BuildComponent>(nts.BuildComponentMoveID) : null;
        List<BuildComponentPre> buildComponentsPre = TryAddBuildComponentsPre(nts);
        foreach (BuildComponentPre buildComponentPre in buildComponentsPre)
        {
            SendBuildComponentPreServer(buildComponentPre);
            if (buildComponentMove != null)
            {
                List<BuildComponentPre> buildComponentsPreToDestroy = new List<BuildComponentPre>();
                BuildMoveManager.TryAddMoveInfoFromBuild(buildComponentMove, buildComponentPre, buildComponentsPreToDestroy);
                buildComponentsPreToDestroy.ForEach(BuildStructureManager.DestroyBuildComponentPreServer);
            }
        }
        return buildComponentsPre.Count > 0;
    }

    /// <summary>
    /// Client: the blueprints the server placed (power cables' too), under the server's ids.
    /// </summary>
    public void TryAddBuildComponentPreClient(NTS_BuildFurnitureInfoTotal nts)
    {
        TryAddBuildComponentsPre(nts);
    }

    /// <summary>
    /// The blueprints of nts (power cables' too) under its ids (-1, a player's order to the server:
    /// new ids); gives those placed.
    /// </summary>
    private List<BuildComponentPre> TryAddBuildComponentsPre(NTS_BuildFurnitureInfoTotal nts)
    {
        List<BuildComponentPre> buildComponentsPre = new List<BuildComponentPre>();
        ItemBuildComponent itemBuildComponent = ItemDataBase.GetItemByID<ItemBuildComponent>(nts.ItemID);
        foreach (NTS_BuildFurnitureInfoSingle ntsSingle in nts.NTS_BuildFurnitureInfosSingle)
        {
            int ntIdentityID = ntsSingle.NTIdentidyID;
            TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(new Vector3Int(ntsSingle.TerrainBlockIndex.X, ntsSingle.TerrainBlockIndex.Y, ntsSingle.TerrainBlockIndex.Z));
            BuildComponentPre buildComponentPre;
            if (itemBuildComponent.PSIBuildGeneral.BuildTypeArea == BUILD_TYPE_TYPE.POWER_CABLE)
            {
                buildComponentPre = TryAddBuildComponentPrePowerCable(itemBuildComponent, terrainBlock, nts.OwnerID, ref ntIdentityID);
            }
            else
            {
                buildComponentPre = TryAddBuildComponentPre(itemBuildComponent, terrainBlock, nts.RotationType, nts.OwnerID, ref ntIdentityID);
            }
            if (buildComponentPre != null)
            {
                buildComponentsPre.Add(buildComponentPre);
            }
        }
        return buildComponentsPre;
    }

    private BuildComponentPre TryAddBuildComponentPre(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlock, BuildComponentBase.ROATATION_TYPE rotationType, int ownerID, ref int ntIdentityID)
    {
        if (itemBuildComponent == null || terrainBlock == null || itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre == null)
        {
            return null;
        }
        FillInModifiedTerrainBlocks(itemBuildComponent, terrainBlock, rotationType);
        List<TerrainBlock> footprint = new List<TerrainBlock>(ModifiedTerrainBlocks);
        ClearModifiedTerrainBlocks();
        bool isValid = footprint.Count > 0;
        foreach (TerrainBlock footprintBlock in footprint)
        {
            TerrainBlock ground = TF.TerrainBlockBottomBlock(footprintBlock);
            if (ground == null || !ground.IsWalkable || (itemBuildComponent.PSIBuildGeneral.FurnitureType == BUILD_FURNITURE_TYPE.ON_WALL ? !IsWallSlotFree(footprintBlock) : MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(footprintBlock))
                || MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(ground) || MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(ground) != null)
            {
                isValid = false;
            }
        }
        if (!isValid)
        {
            Log.Writeln(Log.INFO, "Build refused: " + itemBuildComponent.PSIItem.Title + " at " + terrainBlock.TerrainBlockIndex + " is blocked");
            return null;
        }
        GameObject gameObject = Instantiate(itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre, TF.GetTerrainBlockGlobalPosition(terrainBlock), Quaternion.Euler(0f, (int)rotationType * 90f, 0f));
        BuildComponentPre buildComponentPre = gameObject.GetComponent<BuildComponentPre>();
        buildComponentPre.ItemBuildComponent = itemBuildComponent;
        buildComponentPre.TerrainBlock = terrainBlock;
        buildComponentPre.RotationType = rotationType;
        NTIdentityManager.CreateNTId_SC(ref buildComponentPre.NTIdentity, buildComponentPre, ownerID, ref ntIdentityID);
        buildComponentPre.Init();
        if (buildComponentPre is BuildComponentPreWall)
        {
            ((BuildComponentPreWall)buildComponentPre).BuildWallInfoSingle = new BuildWallInfoSingle { TerrainBlock = terrainBlock, RotationType = rotationType, IsBuildingValid = true };
        }
        buildComponentPre.TerrainBlockBuildResultInfo.TerrainBlocksAffected.AddRange(footprint);
        foreach (TerrainBlock footprintBlock in footprint)
        {
            MainManager.TerrainBlockInfoDataBase.AddEntry(footprintBlock, buildComponentPre);
        }
        BuildPreManager.AddBuildComponentPre(buildComponentPre);
        Log.Writeln(Log.INFO, "Blueprint " + itemBuildComponent.PSIItem.Title + " placed at " + terrainBlock.TerrainBlockIndex + " of owner " + ownerID);
        return buildComponentPre;
    }

    /// <summary>
    /// A piece hung on a wall (ON_WALL) goes into a built wall's block that holds no other piece or
    /// blueprint.
    /// </summary>
    private static bool IsWallSlotFree(TerrainBlock terrainBlock)
    {
        return MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(terrainBlock) != null && MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentOnWall>(terrainBlock) == null
            && MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(terrainBlock) == null;
    }

    /// <summary>
    /// Server: a power cable's blueprint, owned by the player, lying in the block over walkable
    /// ground where no cable or cable blueprint lies yet. A cable blocks nothing, so components
    /// stand on it; the clients place it too. Refused, null is returned.
    /// </summary>
    public BuildComponentPrePowerCable TryAddBuildComponentPrePowerCableServer(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlock, int ownerID)
    {
        int ntIdentityID = -1;
        BuildComponentPrePowerCable buildComponentPre = TryAddBuildComponentPrePowerCable(itemBuildComponent, terrainBlock, ownerID, ref ntIdentityID);
        SendBuildComponentPreServer(buildComponentPre);
        return buildComponentPre;
    }

    private BuildComponentPrePowerCable TryAddBuildComponentPrePowerCable(ItemBuildComponent itemBuildComponent, TerrainBlock terrainBlock, int ownerID, ref int ntIdentityID)
    {
        TerrainBlock ground = TF.TerrainBlockBottomBlock(terrainBlock);
        if (ground == null || !ground.IsWalkable || BuildPowerManager.GetTerrainBlockPowerCableDataOfEntry(terrainBlock, DIRECTION_TYPE.TOP) != null
            || BuildPreManager.GetBuildComponentPrePowerCableAtTerrainBlock(terrainBlock, DIRECTION_TYPE.TOP) != null)
        {
            Log.Writeln(Log.INFO, "Build refused: " + itemBuildComponent.PSIItem.Title + " at " + terrainBlock.TerrainBlockIndex + " is blocked");
            return null;
        }
        GameObject gameObject = Instantiate(itemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre, TF.GetTerrainBlockGlobalPosition(terrainBlock), Quaternion.identity);
        BuildComponentPrePowerCable buildComponentPre = gameObject.GetComponent<BuildComponentPrePowerCable>();
        buildComponentPre.ItemBuildComponent = itemBuildComponent;
        buildComponentPre.TerrainBlock = terrainBlock;
        NTIdentityManager.CreateNTId_SC(ref buildComponentPre.NTIdentity, buildComponentPre, ownerID, ref ntIdentityID);
        buildComponentPre.BuildPowerCableInfoSingle = new BuildPowerCableInfoSingle { TerrainBlock = terrainBlock, OwnerID = ownerID, OffSet = itemBuildComponent.PSIBuildGeneral.OffSet };
        buildComponentPre.Init();
        BuildPreManager.AddBuildComponentPre(buildComponentPre);
        BuildPreManager.BuildComponentsPrePowerCable[BMF.GetPCKey(terrainBlock, DIRECTION_TYPE.TOP)] = buildComponentPre;
        buildComponentPre.ReCreateMeshAndRebuild();
        Log.Writeln(Log.INFO, "Blueprint " + itemBuildComponent.PSIItem.Title + " placed at " + terrainBlock.TerrainBlockIndex + " of owner " + ownerID);
        return buildComponentPre;
    }

    /// <summary>
    /// Server: a blueprint whose build progress is complete becomes its component on the same
    /// block and rotation, for the same owner; the blueprint is removed. The component blocks its
    /// footprint and runs its kind's own init. A move's blueprint takes the place of the component
    /// moved, which goes, and keeps its settings. The clients build it too, under the same id. The
    /// builder (none for a loaded one) gains its construction skill value. A reactor part asks to be
    /// linked with the other parts of its plant beside it (a loaded one is linked by the load).
    /// </summary>
    public BuildComponent BuildBuildComponentServer(BuildComponentPre buildComponentPre, Npc npc = null)
    {
        int ntIdentityIDPre = buildComponentPre.NTIdentity.ID;
        int ntIdentityID = -1;
        BuildComponent buildComponent = BuildBuildComponent(buildComponentPre, ref ntIdentityID);
        NTS_NTIdentity ntsNTIdentity = new NTS_NTIdentity { ID = ntIdentityID, OwnerID = buildComponent.NTIdentity.OwnerID };
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildBuildComponentServer(new NTS_BuildBuildComponent { TimeStamp = NTTimeManager.NTTimeGame, NTIdentidyIDsPre = new int[] { ntIdentityIDPre }, NTS_NTIdentities = new NTS_NTIdentity[] { ntsNTIdentity }, NTS_NpcSkillSyncInfo = NpcAttributeManager.ASV_Construction(npc, buildComponent.ItemBuildComponent.PSIBuildInfo.SkillValue) });
        if (buildComponent is BuildComponentReactorComponent && NTSettings.IS_SCENE_LOADED)
        {
            // A new reactor links with the parts beside it: the part is named first, as for a new part.
            bool isReactor = ((BuildComponentReactorComponent)buildComponent).GetReactor() == buildComponent;
            foreach (BuildComponent reactor in new List<BuildComponent>(BuildReactorManager.GetReactorsToConnectList((BuildComponentReactorComponent)buildComponent)))
            {
                BuildReactorManager.NTSendBuildComponentReactorComponentConnectClient(isReactor ? reactor : buildComponent, isReactor ? buildComponent : reactor);
            }
        }
        if (buildComponent.ItemBuildComponent is ItemBuildComponentGatheringPoint)
        {
            AICF.TryResetTerrainBlocksGatheringPoint(buildComponent.NTIdentity.OwnerID);
        }
        return buildComponent;
    }

    /// <summary>
    /// Client: the blueprints the server built become their components under the server's ids.
    /// </summary>
    public void BuildBuildComponentClient(NTS_BuildBuildComponent nts)
    {
        for (int i = 0; i < nts.NTIdentidyIDsPre.Length; i++)
        {
            BuildComponentPre buildComponentPre = NTIdentityManager.GetObjectAs<BuildComponentPre>(nts.NTIdentidyIDsPre[i]);
            int ntIdentityID = nts.NTS_NTIdentities[i].ID;
            if (buildComponentPre != null)
            {
                BuildBuildComponent(buildComponentPre, ref ntIdentityID);
            }
        }
        NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfo);
    }

    private BuildComponent BuildBuildComponent(BuildComponentPre buildComponentPre, ref int ntIdentityID)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        ItemBuildComponent itemBuildComponent = buildComponentPre.ItemBuildComponent;
        TerrainBlock terrainBlock = buildComponentPre.TerrainBlock;
        BuildComponentBase.ROATATION_TYPE rotationType = buildComponentPre.RotationType;
        int ownerID = buildComponentPre.NTIdentity.OwnerID;
        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(buildComponentPre);
        NTS_MoveBuildComponentInfo ntsMove = buildMoveInfo == null ? NTS_MoveBuildComponentInfo.Null() : BuildMoveManager.CreateNTS_MoveBuildComponentInfo(buildMoveInfo);
        if (buildMoveInfo != null)
        {
            BuildMoveManager.UnlinkBuildComponentPre(buildComponentPre);
            BuildStructureManager.DestroyBuildComponentServer(buildMoveInfo.BuildComponent);
        }

        BuildPreManager.RemoveBuildComponentPre(buildComponentPre);
        foreach (TerrainBlock footprintBlock in buildComponentPre.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            MainManager.TerrainBlockInfoDataBase.RemoveEntry(footprintBlock, buildComponentPre);
        }
        buildComponentPre.DestroyBuildComponentPre();
        NTIdentityManager.DestroyNTIdentity(buildComponentPre.NTIdentity.ID);
        Destroy(buildComponentPre.gameObject);

        GameObject gameObject = Instantiate(itemBuildComponent.PSIBuildGeneral.PrefabBuildComponent, TF.GetTerrainBlockGlobalPosition(terrainBlock), Quaternion.Euler(0f, (int)rotationType * 90f, 0f));
        BuildComponent buildComponent = gameObject.GetComponent<BuildComponent>();
        buildComponent.ItemBuildComponent = itemBuildComponent;
        buildComponent.TerrainBlock = terrainBlock;
        buildComponent.RotationType = rotationType;
        NTIdentityManager.CreateNTId_SC(ref buildComponent.NTIdentity, buildComponent, ownerID, ref ntIdentityID);
        buildComponent.InitBuildComponent(timeStamp);
        BuildComponentPrePowerCable buildComponentPrePowerCable = buildComponentPre as BuildComponentPrePowerCable;
        if (buildComponentPrePowerCable != null)
        {
            ((BuildComponentPowerCable)buildComponent).PreInitBuildComponentPowerCable(buildComponentPrePowerCable.BuildPowerCableInfoSingle);
            ((BuildComponentPowerCable)buildComponent).InitBuildComponentPowerCable();
            buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected.Clear();
        }
        if (buildComponentPre is BuildComponentPreWall)
        {
            buildComponent.BuildWallInfoSingle = ((BuildComponentPreWall)buildComponentPre).BuildWallInfoSingle;
        }
        FillInModifiedTerrainBlocks(itemBuildComponent, terrainBlock, rotationType);
        (buildComponent as BuildComponentPowerGenerator)?.InitBuildComponentPowerGenerator(ModifiedTerrainBlocksConnector);
        (buildComponent as BuildComponentPowerStorage)?.InitBuildComponentPowerStorage(ModifiedTerrainBlocksConnector);
        (buildComponent as BuildComponentPowerSwitch)?.InitBuildComponentPowerSwitch(timeStamp);
        (buildComponent as BuildComponentPowerSolarGenerator)?.InitBuildComponentSolarGenerator();
        (buildComponent as BuildComponentPowerWindTurbine)?.InitBuildComponentPowerWindTurbine();
        (buildComponent as BuildComponentPowerCableMPConnector)?.InitBuildComponentPowerCableMPConnector();
        ClearModifiedTerrainBlocks();
        foreach (TerrainBlock footprintBlock in buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            MainManager.TerrainBlockInfoDataBase.AddEntry(footprintBlock, buildComponent);
            MainManager.TerrainBlockInfoDataBase.SetIsBlockedTerrainBlock(footprintBlock, true);
        }
        // A loaded craft station or bed is set up by its Load (LoadFunctions.LoadBuildComponents).
        if (buildComponent is BuildComponentCraft && NTSettings.IS_SCENE_LOADED)
        {
            ((BuildComponentCraft)buildComponent).InitBuildComponentCraft();
        }
        if (buildComponent is BuildComponentBed && NTSettings.IS_SCENE_LOADED)
        {
            ((BuildComponentBed)buildComponent).InitBuildComponentBed();
        }
        (buildComponent as BuildComponentTurret)?.InitBuildComponentTurret();
        (buildComponent as BuildComponentColonyStone)?.InitBuildComponentColonyStone();
        (buildComponent as BuildComponentArtillery)?.InitBuildComponentArtillery();
        (buildComponent as BuildComponentSpaceProgram)?.InitBuildComponentSpaceProgram();
        (buildComponent as BuildComponentOnWall)?.InitBuildComponentOnWall();
        (buildComponent as BuildComponentFence)?.InitBuildComponentFence();
        (buildComponent as BuildComponentFenceDoor)?.InitBuildComponentFenceDoor();
        (buildComponent as BuildComponentChimney)?.InitBuildComponentChimney();
        BuildMoveManager.TryUpdateNTS_MoveBuildComponentInfo(buildComponent, ntsMove, timeStamp);
        ResetWalkablesFromList(buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected, false);
        Log.Writeln(Log.INFO, "Built " + itemBuildComponent.PSIItem.Title + " at " + terrainBlock.TerrainBlockIndex);
        return buildComponent;
    }

    #endregion Build

    #region Walkables

    /// <summary>
    /// Something that blocks walking (a tree, a rock, a component) was added to or removed from the
    /// blocks; the navigation grid, once built, is built again so paths follow the change.
    /// </summary>
    public static void ResetWalkablesFromList(List<TerrainBlock> terrainBlocks, bool add)
    {
        if (terrainBlocks == null || terrainBlocks.Count == 0 || !TerrainNavigationManager.IsCreated)
        {
            return;
        }
        TerrainNavigationManager.CreateFullTerrainBlockLevels();
    }

    public static void ResetWalkablesFromList(TerrainBlock terrainBlock, bool add)
    {
        if (terrainBlock == null || !TerrainNavigationManager.IsCreated)
        {
            return;
        }
        TerrainNavigationManager.CreateFullTerrainBlockLevels();
    }

    #endregion Walkables
}
