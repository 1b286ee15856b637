using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plants growing on the terrain, wild or seeded in plant zones. It spawns them (the
/// vegetation placer asks for wild regrowth on the server), keeps the growing ones in an update
/// list until they are ripe, links plants with the zone slots they stand on, and removes plants
/// whose health is gone. ItemTerrainPlantsFreeGrowing lists the plant kinds that spread by
/// themselves.
/// </summary>
public class TerrainPlantManager : MonoBehaviour
{
    #region UnitySetter
    [SerializeField]
    public GameObject PrefabTerrainPlant = null;
    #endregion UnitySetter

    /// <summary>
    /// Plant kinds that grow wild (IsFreeGrowing and not a burned remain), filled by Init.
    /// </summary>
    public static List<ItemTerrainPlant> ItemTerrainPlantsFreeGrowing = new List<ItemTerrainPlant>();

    /// <summary>
    /// Plants whose timer still runs; dropped once it has finished.
    /// </summary>
    public static List<TerrainPlant> TerrainPlantsToUpdate = new List<TerrainPlant>();

    #region Calls

    #region Calls_Init_Load
    /// <summary>
    /// Collects the wild growing plant kinds from the item database.
    /// </summary>
    public void Init()
    {
        ItemTerrainPlantsFreeGrowing.Clear();
        foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemTerrainPlant)))
        {
            ItemTerrainPlant itemTerrainPlant = (ItemTerrainPlant)item;
            if (itemTerrainPlant.PSITerrainPlant != null && itemTerrainPlant.PSITerrainPlant.IsFreeGrowing && !itemTerrainPlant.PSITerrainPlant.IsBurned)
            {
                ItemTerrainPlantsFreeGrowing.Add(itemTerrainPlant);
            }
        }
    }

    /// <summary>
    /// After the plants of a save are placed: every plant whose timer still runs is queued for
    /// updates again, and zone slots are linked with the plants standing on them. The save itself
    /// carries no data of its own.
    /// </summary>
    public void Load(SaveTerrainPlantsManager save)
    {
        TerrainPlantsToUpdate.Clear();
        TerrainChunk3Y[,,] terrainChunks = MainManager.TerrainManager.TerrainChunks3Y;
        if (terrainChunks == null)
        {
            return;
        }
        foreach (TerrainChunk3Y terrainChunk in terrainChunks)
        {
            if (terrainChunk == null)
            {
                continue;
            }
            foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in terrainChunk.TerrainChunkPlantsDict)
            {
                foreach (KeyValuePair<TerrainBlock, TerrainPlant> kvpPlant in kvp.Value.TerrainPlants)
                {
                    TerrainPlant terrainPlant = kvpPlant.Value;
                    if (terrainPlant != null && !terrainPlant.NTTimerExpire.IsFinished())
                    {
                        TerrainPlantsToUpdate.Add(terrainPlant);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops plants that finished growing (or are gone) from the update list. A burned remain whose
    /// timer ran out has rotted away and is removed.
    /// </summary>
    public void UpdateTerrainPlantManager()
    {
        for (int i = 0; i < TerrainPlantsToUpdate.Count; i++)
        {
            TerrainPlant terrainPlant = TerrainPlantsToUpdate[i];
            if (terrainPlant == null)
            {
                TerrainPlantsToUpdate.RemoveAt(i--);
                continue;
            }
            if (!terrainPlant.NTTimerExpire.IsFinished())
            {
                continue;
            }
            TerrainPlantsToUpdate.RemoveAt(i--);
            if (terrainPlant.ItemTerrainPlant.PSITerrainPlant.IsBurned && NTSettings.IsServer())
            {
                DestroyTerrainPlant(terrainPlant, false);
            }
        }
    }

    public static void DestroyAll()
    {
        TerrainPlantsToUpdate.Clear();
    }
    #endregion Calls_Init_Load

    #region Calls_Spawn
    /// <summary>
    /// The server lets a wild plant grow on the block (the vegetation placer's regrowth), with a
    /// random look and turn.
    /// </summary>
    public void NTTerrainPlantSpawnBlockServer(TerrainBlock terrainBlock, ItemTerrainPlant itemTerrainPlant)
    {
        if (terrainBlock == null || itemTerrainPlant == null)
        {
            return;
        }
        SpawnTerrainPlant(terrainBlock, itemTerrainPlant, false, NTTimeManager.NTTimeGame);
    }

    /// <summary>
    /// Creates the plant object in the block's chunk, registers it and links it with a zone slot
    /// on the block. Returns null when the block already has a plant.
    /// </summary>
    public TerrainPlant SpawnTerrainPlant(TerrainBlock terrainBlock, ItemTerrainPlant itemTerrainPlant, bool isSeededByPlayer, long timeStamp)
    {
        TerrainChunk3Y terrainChunk = terrainBlock.TerrainChunk3Y;
        if (terrainChunk == null || terrainChunk.GetTerrainPlantAtTerrainBlock(terrainBlock) != null)
        {
            return null;
        }

        GameObject go = Instantiate(PrefabTerrainPlant, terrainChunk.GOPlantControllerParent.transform);
        TerrainPlant terrainPlant = go.GetComponent<TerrainPlant>();
        terrainPlant.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(terrainPlant, -1);
        terrainPlant.Init(itemTerrainPlant, terrainBlock, isSeededByPlayer, timeStamp);
        if (itemTerrainPlant.PSITerrainPlant.IsRandomRotation)
        {
            go.transform.rotation = Quaternion.Euler(0f, TRandom.Range(0f, 360f), 0f);
        }

        TerrainChunkItemTerrainPlants plants;
        if (!terrainChunk.TerrainChunkPlantsDict.TryGetValue(itemTerrainPlant, out plants))
        {
            plants = new TerrainChunkItemTerrainPlants(itemTerrainPlant);
            terrainChunk.TerrainChunkPlantsDict.Add(itemTerrainPlant, plants);
        }
        plants.TerrainPlants[terrainBlock] = terrainPlant;

        TerrainZonePlantSlot terrainZonePlantSlot = MainManager.TerrainZoneManager.GetTerrainZonePlantSlotOnTerrainBlock(terrainBlock);
        if (terrainZonePlantSlot != null)
        {
            TryLinkTerrainZoneItemSlotWithTerrainPlant(terrainZonePlantSlot, true);
        }

        TerrainPlantsToUpdate.Add(terrainPlant);
        terrainChunk.ReCreateTerrainPlantsOnly();
        MainManager.TerrainManager.TrySetTerrainChunkVisibleFromPlayerNoVisCheck(terrainChunk);
        return terrainPlant;
    }
    #endregion Calls_Spawn

    #region Calls_Zone
    /// <summary>
    /// Links the slot with the plant standing on its block (isLink) or cuts the link on both sides.
    /// </summary>
    public static void TryLinkTerrainZoneItemSlotWithTerrainPlant(TerrainZonePlantSlot terrainZonePlantSlot, bool isLink)
    {
        if (terrainZonePlantSlot == null || terrainZonePlantSlot.TerrainBlock == null)
        {
            return;
        }

        if (isLink)
        {
            TerrainChunk3Y terrainChunk = terrainZonePlantSlot.TerrainBlock.TerrainChunk3Y;
            TerrainPlant terrainPlant = terrainChunk == null ? null : terrainChunk.GetTerrainPlantAtTerrainBlock(terrainZonePlantSlot.TerrainBlock);
            terrainZonePlantSlot.TerrainPlant = terrainPlant;
            if (terrainPlant != null)
            {
                terrainPlant.TerrainZonePlantSlot = terrainZonePlantSlot;
            }
        }
        else
        {
            if (terrainZonePlantSlot.TerrainPlant != null && terrainZonePlantSlot.TerrainPlant.TerrainZonePlantSlot == terrainZonePlantSlot)
            {
                terrainZonePlantSlot.TerrainPlant.TerrainZonePlantSlot = null;
            }
            terrainZonePlantSlot.TerrainPlant = null;
        }
    }

    /// <summary>
    /// A plant taken into a zone (isInZone) or released from it changes how its chunk shows it, so
    /// the chunk's plants are shown again with the current state.
    /// </summary>
    public static void TrySetUpTerrainPlantGoundAndMesh(TerrainPlant terrainPlant, bool isInZone)
    {
        if (terrainPlant == null || terrainPlant.TerrainBlock == null || terrainPlant.TerrainBlock.TerrainChunk3Y == null)
        {
            return;
        }
        TerrainChunk3Y terrainChunk = terrainPlant.TerrainBlock.TerrainChunk3Y;
        terrainChunk.ReCreateTerrainPlantsOnly();
        MainManager.TerrainManager.TrySetTerrainChunkVisibleFromPlayerNoVisCheck(terrainChunk);
    }
    #endregion Calls_Zone

    #region Calls_Damage_Destroy
    /// <summary>
    /// Sets the plant's health (time stamped); a plant with no health left is destroyed on the
    /// server.
    /// </summary>
    public static void DamageTerrainPlant(TerrainPlant terrainPlant, float currentHealth, long timeStamp)
    {
        if (terrainPlant == null)
        {
            return;
        }
        terrainPlant.TerrainPlantStatusController.CurrentHealth = currentHealth;
        if (currentHealth <= 0f && NTSettings.IsServer())
        {
            DestroyTerrainPlant(terrainPlant, true);
        }
    }

    /// <summary>
    /// Removes the plant from its chunk, its zone slot and the update list, then destroys its
    /// object. isRegrow hands a wild plant's block to the vegetation placer to grow again later.
    /// </summary>
    public static void DestroyTerrainPlant(TerrainPlant terrainPlant, bool isRegrow)
    {
        TerrainBlock terrainBlock = terrainPlant.TerrainBlock;
        TerrainChunk3Y terrainChunk = terrainBlock.TerrainChunk3Y;

        if (isRegrow)
        {
            TerrainVegetationManager.TerrainVegetationPlacer.AddPlantEntry(terrainPlant, NTTimeManager.NTTimeGame);
        }

        if (terrainChunk != null)
        {
            foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in terrainChunk.TerrainChunkPlantsDict)
            {
                kvp.Value.TerrainPlants.Remove(terrainBlock);
            }
        }
        if (terrainPlant.TerrainZonePlantSlot != null)
        {
            TryLinkTerrainZoneItemSlotWithTerrainPlant(terrainPlant.TerrainZonePlantSlot, false);
        }
        TerrainPlantsToUpdate.Remove(terrainPlant);
        NTIdentityManager.DestroyNTIdentity(terrainPlant.NTIdentity.ID);
        GameObject.DestroyImmediate(terrainPlant.gameObject);

        if (terrainChunk != null)
        {
            terrainChunk.ReCreateTerrainPlantsOnly();
        }
    }
    #endregion Calls_Damage_Destroy
    #endregion Calls
}
