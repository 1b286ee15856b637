using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Fills a SaveData from the running world (SaveAndLoadManager calls CreateSaves when a game is
/// saved). Each part is taken from the manager that owns it; LoadFunctions reads the parts back in
/// the order the world is rebuilt.
/// </summary>
public static class SaveFunctions
{
    public static void CreateSaves(SaveData saveData)
    {
        saveData.SaveGeneralProperties = CreateSaveGeneralProperties();
        saveData.SaveTerrain = CreateSaveTerrain();

        saveData.SaveAIManager = AIMainManager.Save();
        if (MainManager.PoolObjectManager != null)
        {
            saveData.SavePoolObjectManager = MainManager.PoolObjectManager.Save();
        }

        saveData.SaveManagers = CreateSaveManagers();
        saveData.SaveCreatures = CreateSaveCreatures();
        saveData.SaveItemContainersB = CreateSaveItemContainers();
        saveData.SaveBuildComponents = CreateSaveBuildComponents();
        saveData.SaveTerrainZones = CreateSaveTerrainZones();
        saveData.SaveTerrainJobs = CreateSaveTerrainJobs();

        saveData.SavePlayerContainers.Clear();
        if (MainManager.MainPlayer != null)
        {
            saveData.SavePlayerContainers.Add(CreateSavePlayerContainer(MainManager.MainPlayer, NTSettings.MAIN_OWNER_ID));
        }
    }

    private static SaveGeneralProperties CreateSaveGeneralProperties()
    {
        return new SaveGeneralProperties()
        {
            NTTimeGame = NTTimeManager.NTTimeGame,
            NTTimePlayed = NTTimeManager.GetFullPlayTime(),
            TechSpeedMode = (int)Settings.TECHSPEED_MODE,
            ExplorerMode = (int)Settings.EXPLORER_MODE
        };
    }

    /// <summary>
    /// The terrain parts whose managers can save themselves, and the size of the terrain block grid
    /// (the map's width and height, 64 blocks high, as the world is created with).
    /// </summary>
    private static SaveTerrain CreateSaveTerrain()
    {
        SaveTerrain saveTerrain = new SaveTerrain();
        saveTerrain.SaveTerrainVegetationManager = TerrainVegetationManager.Save();
        saveTerrain.SaveTerrainTreeManager = TerrainTreeManager.Save();
        saveTerrain.SaveTerrainMapManager = TerrainMapManager.Save();
        if (TerrainMapManager.TerrainMap != null)
        {
            saveTerrain.TerrainBlocksSize = new Vector3Int(TerrainMapManager.TerrainMap.Width, 64, TerrainMapManager.TerrainMap.Height);
        }
        return saveTerrain;
    }

    private static SaveManagers CreateSaveManagers()
    {
        SaveManagers saveManagers = new SaveManagers();
        if (MainManager.ScienceManager != null)
        {
            saveManagers.SaveScienceManager = MainManager.ScienceManager.Save();
        }
        saveManagers.SaveBuildMoveManager = BuildMoveManager.Save();
        return saveManagers;
    }

    /// <summary>
    /// Every colonist with its init info, identity, block, status and job sections; every animal
    /// with its item, identity, block and status.
    /// </summary>
    private static SaveCreatures CreateSaveCreatures()
    {
        SaveCreatures saveCreatures = new SaveCreatures();
        foreach (Npc npc in NpcManager.Npcs)
        {
            SaveNpc saveNpc = new SaveNpc()
            {
                SaveNpcInitInfo = npc.NpcInitInfo.Save(),
                SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(npc.NTIdentity),
                AIControllerIDAfterDied = npc.AIControllerIDAfterDied,
                SaveNpcMoveController = npc.NpcMoveController.Save(),
                SaveNpcStatusController = new SaveNpcStatusController(),
                SaveNpcJobController = npc.NpcJobController.Save()
            };
            npc.NpcStatusController.Save(saveNpc.SaveNpcStatusController);
            saveCreatures.SaveNpcs.Add(saveNpc);
        }
        foreach (Animal animal in NpcManager.Animals)
        {
            saveCreatures.SaveAnimals.Add(new SaveAnimal()
            {
                ItemID = animal.ItemCreature.PSIItem.ID,
                SaveAnimalStatusController = animal.AnimalStatusController.Save(),
                SaveNpcMoveController = animal.AnimalMoveController.Save(),
                SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(animal.NTIdentity),
                AIControllerIDAfterDied = animal.AIControllerIDAfterDied
            });
        }
        return saveCreatures;
    }

    /// <summary>
    /// The item piles on the ground; piles that hold a creature or another special object are left
    /// out.
    /// </summary>
    private static SaveItemContainers CreateSaveItemContainers()
    {
        SaveItemContainers saveItemContainers = new SaveItemContainers();
        foreach (ItemContainer itemContainer in MainManager.ItemContainerManager.itemContainers.Values)
        {
            if (itemContainer.ItemSlot.ItemUnit.ReferencedObject != null)
            {
                continue;
            }
            saveItemContainers.SaveItemContainerList.Add(itemContainer.Save());
        }
        return saveItemContainers;
    }

    /// <summary>
    /// Every finished build component with its block, rotation and item, and the state of its kind
    /// (crafting jobs, bed type, power switch); every blueprint by its own Save (items and progress).
    /// </summary>
    private static SaveBuildComponents CreateSaveBuildComponents()
    {
        SaveBuildComponents saveBuildComponents = new SaveBuildComponents();
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            SaveBuildComponent save = new SaveBuildComponent()
            {
                SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(buildComponent.NTIdentity),
                TerrainBlockIndex = buildComponent.TerrainBlock.TerrainBlockIndex,
                RotationType = buildComponent.RotationType,
                ItemID = buildComponent.ItemBuildComponent.PSIItem.ID,
                SaveBuildComponentBed = (buildComponent as BuildComponentBed)?.Save(),
                SaveBuildComponentPowerSwitch = (buildComponent as BuildComponentPowerSwitch)?.Save()
            };
            (buildComponent as BuildComponentCraft)?.Save(ref save.SaveBuildComponentCraft);
            saveBuildComponents.SaveBuildComponentsAll.Add(save);
            if (buildComponent is BuildComponentReactorComponent)
            {
                saveBuildComponents.SaveBuildComponentsReactorComponent.Add(new SaveBuildComponentReactorComponent { SaveNTIdentity = save.SaveNTIdentity });
            }
        }
        foreach (BuildComponentPre buildComponentPre in MainManager.BuildingManager.BuildPreManager.BuildComponentsPre)
        {
            SaveBuildComponentPre save = new SaveBuildComponentPre();
            buildComponentPre.Save(save);
            saveBuildComponents.SaveBuildComponentsPre.Add(save);
        }
        return saveBuildComponents;
    }

    /// <summary>
    /// The stockpile zones over their blocks with the items they refuse, and the plant zones
    /// (TerrainZonePlants.Save).
    /// </summary>
    private static SaveTerrainZones CreateSaveTerrainZones()
    {
        SaveTerrainZones saveTerrainZones = new SaveTerrainZones();
        foreach (TerrainZoneItems terrainZoneItems in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            saveTerrainZones.SaveTerrainZonesItems.Add(new SaveTerrainZoneItems()
            {
                Name = terrainZoneItems.Name,
                SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(terrainZoneItems.NTIdentity),
                TerrainBlocks = terrainZoneItems.TerrainBlockZoneAreaDict.Keys.Select(NTIdentityManager.GetTerrainBlockNTID).ToArray(),
                SaveBCMPriorityController = terrainZoneItems.BCMPriorityController.Save(),
                ItemIDsNotAllowed = GetItemIDsNotAllowed(terrainZoneItems, TerrainZoneItemAllowedInfo.TYPE_DEFAULT),
                ItemIDsNotAllowedSpecial = GetItemIDsNotAllowed(terrainZoneItems, TerrainZoneItemAllowedInfo.TYPE_SPECIAL)
            });
        }
        foreach (TerrainZonePlants terrainZonePlants in MainManager.TerrainZoneManager.TerrainZonesPlants)
        {
            saveTerrainZones.SaveTerrainZonesPlants.Add(terrainZonePlants.Save());
        }
        return saveTerrainZones;
    }

    private static List<int> GetItemIDsNotAllowed(TerrainZoneItems terrainZoneItems, byte type)
    {
        return terrainZoneItems.TerrainZoneItemAllowedInfos.Values.Where(allowedInfo => !allowedInfo.ATIs[type].IsAllowed).Select(allowedInfo => allowedInfo.ItemID).ToList();
    }

    /// <summary>
    /// The trees and plants marked to be cut and the rocks marked to be mined, each by its job's
    /// identity and its target's block.
    /// </summary>
    private static SaveTerrainJobs CreateSaveTerrainJobs()
    {
        return new SaveTerrainJobs()
        {
            SaveTerrainJobsCutTree = NpcJobBuildComponentAction.TerrainJobsCutTree.Values.Select(terrainJob => CreateSaveTerrainJob(terrainJob, terrainJob.TerrainTree.TerrainBlock)).ToList(),
            SaveTerrainJobsMineBlock = NpcJobBuildComponentAction.TerrainJobsMineBlock.Values.Select(terrainJob => CreateSaveTerrainJob(terrainJob, terrainJob.TerrainRock.TerrainBlock)).ToList(),
            SaveTerrainJobsCutPlant = TerrainJobManager.TerrainJobsCutPlant.Values.Select(terrainJob => CreateSaveTerrainJob(terrainJob, terrainJob.TerrainPlant.TerrainBlock)).ToList()
        };
    }

    private static SaveTerrainJob CreateSaveTerrainJob(TerrainJobBase terrainJob, TerrainBlock terrainBlock)
    {
        return new SaveTerrainJob() { SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(terrainJob.NTIdentity), TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(terrainBlock) };
    }

    private static SavePlayerContainer CreateSavePlayerContainer(Player player, int ownerID)
    {
        return new SavePlayerContainer()
        {
            OwnerID = ownerID,
            Position = player.transform.position,
            Rotation = player.transform.rotation
        };
    }
}
