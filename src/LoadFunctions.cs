using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads a SaveData back into the world, in the steps the load runs through (TerrainManager.LoadWorld
/// and NetworkMainLoadManager call them in this order): before and while the build components are
/// made, after the navigation levels exist, after the whole world, after the science system, for
/// the players, after the main player exists, and at the very end. Each step reads only the parts
/// whose objects already exist at that point. Parts missing in an older save file are taken as empty.
/// </summary>
public static class LoadFunctions
{
    /// <summary>
    /// First step of the build component load: parts missing in the file are made empty, so every
    /// later step can read them.
    /// </summary>
    public static void LoadBeforeBuildComponents(SaveData saveData)
    {
        if (saveData.SaveGeneralProperties == null) saveData.SaveGeneralProperties = new SaveGeneralProperties();
        if (saveData.SaveBuildComponents == null) saveData.SaveBuildComponents = new SaveBuildComponents();
        if (saveData.SaveManagers == null) saveData.SaveManagers = new SaveManagers();
        if (saveData.SaveManagers.SaveScienceManager == null) saveData.SaveManagers.SaveScienceManager = new SaveScienceManager();
        if (saveData.SaveManagers.SaveBuildMoveManager == null) saveData.SaveManagers.SaveBuildMoveManager = new SaveBuildMoveManager();
        if (saveData.SavePlayerContainers == null) saveData.SavePlayerContainers = new System.Collections.Generic.List<SavePlayerContainer>();
        if (saveData.SavePoolObjectManager == null) saveData.SavePoolObjectManager = new SavePoolObjectManager();
        if (saveData.SaveCreatures == null) saveData.SaveCreatures = new SaveCreatures();
        if (saveData.SaveItemContainersB == null) saveData.SaveItemContainersB = new SaveItemContainers();
        if (saveData.SaveTerrainZones == null) saveData.SaveTerrainZones = new SaveTerrainZones();
        if (saveData.SaveTerrainJobs == null) saveData.SaveTerrainJobs = new SaveTerrainJobs();
    }

    /// <summary>
    /// The build components of the file: each is placed as its blueprint on its block and built, as
    /// a colonist finishes a blueprint (BuildingManager.BuildBuildComponentServer), then takes its
    /// saved identity and the state of its kind. Each saved blueprint is placed the same way and
    /// takes its identity, items and progress (BuildComponentPre.Load). This step then waits one
    /// frame so the loading screen keeps updating.
    /// </summary>
    public static IEnumerator LoadBuildComponents(SaveData saveData)
    {
        foreach (SaveBuildComponent save in saveData.SaveBuildComponents.SaveBuildComponentsAll)
        {
            BuildComponentPre buildComponentPre = TryAddBuildComponentPre(save.ItemID, save.TerrainBlockIndex, save.RotationType, save.SaveNTIdentity);
            if (buildComponentPre == null)
            {
                continue;
            }
            BuildComponent buildComponent = MainManager.BuildingManager.BuildBuildComponentServer(buildComponentPre);
            buildComponent.NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, buildComponent);
            (buildComponent as BuildComponentCraft)?.Load(save.SaveBuildComponentCraft);
            (buildComponent as BuildComponentBed)?.Load(save.SaveBuildComponentBed);
            (buildComponent as BuildComponentPowerSwitch)?.Load(save.SaveBuildComponentPowerSwitch);
        }
        foreach (SaveBuildComponentPre save in saveData.SaveBuildComponents.SaveBuildComponentsPre)
        {
            BuildComponentPre buildComponentPre = TryAddBuildComponentPre(save.ItemID, save.TerrainBlockIndex, save.RotationType, save.SaveNTIdentity);
            buildComponentPre?.Load(save, buildComponentPre.ItemBuildComponent);
        }
        Log.Writeln(Log.LOAD, "Load build components: " + saveData.SaveBuildComponents.SaveBuildComponentsAll.Count + ", blueprints " + saveData.SaveBuildComponents.SaveBuildComponentsPre.Count + ", reactor components " + saveData.SaveBuildComponents.SaveBuildComponentsReactorComponent.Count);
        yield return null;
    }

    /// <summary>
    /// The saved item's blueprint placed on its block for its owner, as the build menu places it
    /// (a power cable's as a cable); null where it is refused.
    /// </summary>
    private static BuildComponentPre TryAddBuildComponentPre(int itemID, UnityEngine.Vector3Int terrainBlockIndex, BuildComponentBase.ROATATION_TYPE rotationType, SaveNTIdentity saveNTIdentity)
    {
        ItemBuildComponent itemBuildComponent = ItemDataBase.GetItemByID<ItemBuildComponent>(itemID);
        TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(terrainBlockIndex);
        int ownerID = NTSettings.GetLoadMappedOwnerID(saveNTIdentity.OwnerID);
        return itemBuildComponent.PSIBuildGeneral.BuildTypeArea == BuildingManager.BUILD_TYPE_TYPE.POWER_CABLE
            ? MainManager.BuildingManager.TryAddBuildComponentPrePowerCableServer(itemBuildComponent, terrainBlock, ownerID)
            : MainManager.BuildingManager.TryAddBuildComponentPreServer(itemBuildComponent, terrainBlock, rotationType, ownerID);
    }

    /// <summary>
    /// Once navigation exists: reactor components are linked to their partners, and the pending
    /// build moves (component to its new place) are taken over.
    /// </summary>
    public static IEnumerator LoadBuildComponentsAfterNavCreation(SaveData saveData)
    {
        BuildReactorManager.LoadReactorComponentAfter(saveData.SaveBuildComponents);
        yield return null;
        BuildMoveManager.Load(saveData.SaveManagers.SaveBuildMoveManager);
        yield return null;
    }

    /// <summary>
    /// After the terrain and the build components: the zones, the marked terrain jobs, the item
    /// piles, the creatures on their blocks with their status and job sections, the npc groups and AI
    /// events, and the projectiles in flight.
    /// </summary>
    public static void LoadWorld(SaveData saveData)
    {
        LoadTerrainZones(saveData);
        LoadTerrainJobs(saveData);
        foreach (SaveItemContainer saveItemContainer in saveData.SaveItemContainersB.SaveItemContainerList)
        {
            ItemCreator.LoadItemContainer(saveItemContainer);
        }
        foreach (SaveNpc saveNpc in saveData.SaveCreatures.SaveNpcs)
        {
            Npc npc = MainManager.NpcManager.LoadNpc(saveNpc);
            npc.NpcMoveController.Load(saveNpc.SaveNpcMoveController);
            npc.NpcStatusController.Load(saveNpc.SaveNpcStatusController);
            npc.NpcJobController.Load(saveNpc.SaveNpcJobController);
        }
        foreach (SaveAnimal saveAnimal in saveData.SaveCreatures.SaveAnimals)
        {
            Animal animal = MainManager.NpcManager.LoadAnimal(saveAnimal);
            animal.AnimalMoveController.Load(saveAnimal.SaveNpcMoveController);
            animal.AnimalStatusController.Load(saveAnimal.SaveAnimalStatusController);
        }
        AIMainManager.LoadAfterCreatures(saveData.SaveAIManager);
        if (MainManager.PoolObjectManager != null)
        {
            MainManager.PoolObjectManager.Load(saveData.SavePoolObjectManager);
        }
    }

    /// <summary>
    /// Each zone made again from its prefab as the zone manager makes a new one, under its saved
    /// identity over its saved blocks (a plant zone by TerrainZonePlants.Load), and registered; a
    /// stockpile then refuses the items it refused (as a peer's filter change is taken).
    /// </summary>
    private static void LoadTerrainZones(SaveData saveData)
    {
        TerrainZoneManager terrainZoneManager = MainManager.TerrainZoneManager;
        foreach (SaveTerrainZoneItems save in saveData.SaveTerrainZones.SaveTerrainZonesItems)
        {
            TerrainZoneItems terrainZoneItems = UnityEngine.Object.Instantiate(terrainZoneManager.PrefabTerrainZoneItems, terrainZoneManager.transform).GetComponent<TerrainZoneItems>();
            terrainZoneItems.NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, terrainZoneItems);
            terrainZoneItems.Type = TerrainZone.TYPE.ITEMS;
            terrainZoneItems.Name = save.Name;
            terrainZoneItems.BCMPriorityController.Load(save.SaveBCMPriorityController, terrainZoneItems);
            terrainZoneItems.Init(save.TerrainBlocks.Select(NTIdentityManager.GetObjectAs<TerrainBlock>).ToList(), 0);
            terrainZoneManager.AddTerrainZone(terrainZoneItems);
            TerrainZoneItems.SetTerrainZoneItemsAllowedFromNTS(new NTS_StateUpdateTerrainZoneItemsAllowed { NTIdentityID = terrainZoneItems.NTIdentity.ID, NTS_StateUpdateTerrainZoneItemAllowed =
                save.ItemIDsNotAllowed.Select(itemID => new NTS_StateUpdateTerrainZoneItemAllowed { ItemID = itemID, Type = TerrainZoneItemAllowedInfo.TYPE_DEFAULT })
                .Concat(save.ItemIDsNotAllowedSpecial.Select(itemID => new NTS_StateUpdateTerrainZoneItemAllowed { ItemID = itemID, Type = TerrainZoneItemAllowedInfo.TYPE_SPECIAL, IsSpecial = true })).ToArray() });
        }
        foreach (SaveTerrainZonePlants save in saveData.SaveTerrainZones.SaveTerrainZonesPlants)
        {
            TerrainZonePlants terrainZonePlants = UnityEngine.Object.Instantiate(terrainZoneManager.PrefabTerrainZonePlants, terrainZoneManager.transform).GetComponent<TerrainZonePlants>();
            terrainZonePlants.Load(save);
            terrainZoneManager.AddTerrainZone(terrainZonePlants);
        }
    }

    /// <summary>
    /// The tree, rock or plant on each saved block is marked again (its job made as a mark makes
    /// it, under its saved identity).
    /// </summary>
    private static void LoadTerrainJobs(SaveData saveData)
    {
        LoadTerrainJobs(saveData.SaveTerrainJobs.SaveTerrainJobsCutTree, terrainBlock => NpcJobBuildComponentAction.GetTerrainJobCutTree(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<TerrainTree>(terrainBlock)));
        LoadTerrainJobs(saveData.SaveTerrainJobs.SaveTerrainJobsMineBlock, terrainBlock => NpcJobBuildComponentAction.GetTerrainJobMineBlock(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<TerrainRock>(TF.TerrainBlockTopBlock(terrainBlock))));
        LoadTerrainJobs(saveData.SaveTerrainJobs.SaveTerrainJobsCutPlant, terrainBlock => TerrainJobManager.GetTerrainJobCutPlant(terrainBlock.TerrainChunk3Y.GetTerrainPlantAtTerrainBlock(terrainBlock)));
    }

    private static void LoadTerrainJobs(List<SaveTerrainJob> saves, Func<TerrainBlock, TerrainJobBase> getTerrainJob)
    {
        foreach (SaveTerrainJob save in saves)
        {
            TerrainJobBase terrainJob = getTerrainJob(NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlock));
            terrainJob.NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, terrainJob);
        }
    }

    public static void LoadScienceSystem(SaveData saveData)
    {
        MainManager.ScienceManager.Load(saveData.SaveManagers.SaveScienceManager);
    }

    /// <summary>
    /// Puts the main player where its view was when saved; a save without an entry for this owner
    /// leaves the player at its start.
    /// </summary>
    public static void LoadSavePlayerContainers(SaveData saveData, Player player)
    {
        if (player == null)
        {
            return;
        }
        foreach (SavePlayerContainer savePlayerContainer in saveData.SavePlayerContainers)
        {
            if (savePlayerContainer.OwnerID != NTSettings.MAIN_OWNER_ID)
            {
                continue;
            }
            player.transform.position = savePlayerContainer.Position;
            player.transform.rotation = savePlayerContainer.Rotation;
            break;
        }
    }

    /// <summary>
    /// With the main player in place: no tool or menu is left open from before the load.
    /// </summary>
    public static void LoadWorldAfterMainPlayer(SaveData saveData)
    {
        if (MainManager.ModeChangeManager != null)
        {
            MainManager.ModeChangeManager.SetModeNull();
        }
    }

    /// <summary>
    /// At the very end: the world settings of the file (tech speed, explorer mode) replace the
    /// ones of the menu.
    /// </summary>
    public static void LoadSaveGeneralPropertiesAfterAll(SaveData saveData)
    {
        if (saveData.SaveGeneralProperties.TechSpeedMode >= 0)
        {
            Settings.SetTechSpeedMode((Settings.TECHSPEEDMODE)saveData.SaveGeneralProperties.TechSpeedMode);
        }
        if (saveData.SaveGeneralProperties.ExplorerMode >= 0)
        {
            Settings.EXPLORER_MODE = (Settings.EXPLORERMODE)saveData.SaveGeneralProperties.ExplorerMode;
            ItemExplorationManager.UpdateUIs();
        }
    }
}
