using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Destroys finished build components, blueprints and plants, on the server and from the
/// server's messages on the clients. A server destroy removes the object locally (its own
/// DestroyBuildComponent, its blocks in the terrain block database, its network identity, its
/// game object), spawns the items it held, rechecks the power systems, and queues the destroy
/// message for the clients: NTS_BUILDSTRUCTURE_DestroyN for single destroys and
/// NTS_BUILDSTRUCTURE_DestroyE (in parts) for explosions. The network building manager takes the
/// queued messages with TakeNTSDestroyNToSend / TakeNTSDestroyEToSend and sends them; the clients
/// hand them back to NTDestroyClient.
/// </summary>
public static class BuildStructureManager
{
    /// <summary>
    /// Why a single object is destroyed (sent as the message's Type).
    /// </summary>
    public enum TYPENORMAL { DEFAULT, DECONSTRUCT }

    private struct ItemUnitSpawnInfo
    {
        public ItemUnitResource ItemUnit;
        public TerrainBlock TerrainBlock;
        public int OwnerID;
    }

    private static List<ItemUnitSpawnInfo> itemUnitSpawns = new List<ItemUnitSpawnInfo>();

    /// <summary>
    /// Above 0 while a destroy runs; items dropped meanwhile are spawned when it is done.
    /// </summary>
    private static int destroyDepth;

    private static List<NTS_BUILDSTRUCTURE_DestroyN> ntsDestroyNToSend = new List<NTS_BUILDSTRUCTURE_DestroyN>();
    private static List<NTS_BUILDSTRUCTURE_DestroyE> ntsDestroyEToSend = new List<NTS_BUILDSTRUCTURE_DestroyE>();

    private static List<int> ids = new List<int>();

    #region Items

    /// <summary>
    /// Server: items a destroyed object leaves behind (e.g. the contents of its slots) are spawned
    /// on its block for the owner, after the destroy is done. Clients get the items from the
    /// server.
    /// </summary>
    public static void AddItemUnitSpawn(ItemUnitResource itemUnit, TerrainBlock terrainBlock, int ownerID)
    {
        if (!NTSettings.IsServer() || itemUnit.IsNullOrZero() || terrainBlock == null)
        {
            return;
        }
        itemUnitSpawns.Add(new ItemUnitSpawnInfo
        {
            ItemUnit = itemUnit,
            TerrainBlock = terrainBlock,
            OwnerID = ownerID
        });
        if (destroyDepth == 0)
        {
            SpawnItemUnitsServer();
        }
    }

    private static void SpawnItemUnitsServer()
    {
        if (itemUnitSpawns.Count == 0)
        {
            return;
        }
        List<ItemUnitSpawnInfo> spawns = new List<ItemUnitSpawnInfo>(itemUnitSpawns);
        itemUnitSpawns.Clear();
        foreach (ItemUnitSpawnInfo spawn in spawns)
        {
            ItemCreator.TrySpawnItemUnitServer(spawn.ItemUnit, spawn.TerrainBlock, spawn.OwnerID);
        }
    }

    #endregion Items

    #region Server

    /// <summary>
    /// Destroys a finished component (health 0, broken through, deconstructed).
    /// </summary>
    public static void DestroyBuildComponentServer(BuildComponent buildComponent)
    {
        DestroyBuildComponentServer(buildComponent, TYPENORMAL.DEFAULT);
    }

    public static void DestroyBuildComponentServer(BuildComponent buildComponent, TYPENORMAL type)
    {
        if (BMF.IsBCDestroyed(buildComponent))
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        int id = buildComponent.NTIdentity.ID;

        destroyDepth++;
        DestroyBuildComponent(buildComponent, timeStamp);
        destroyDepth--;

        QueueDestroyN(timeStamp, type, id, new int[] { id });
        if (destroyDepth == 0)
        {
            SpawnItemUnitsServer();
        }
    }

    /// <summary>
    /// Removes a blueprint (cancelled, or the destination of a cancelled move). The items already
    /// delivered to it are given back on its block.
    /// </summary>
    public static void DestroyBuildComponentPreServer(BuildComponentPre buildComponentPre)
    {
        if ((Object)buildComponentPre == null)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        int id = buildComponentPre.NTIdentity.ID;

        destroyDepth++;
        foreach (BCIBSlot slot in buildComponentPre.BCIB.BCIBSlots)
        {
            AddItemUnitSpawn(slot.ItemUnitResource, buildComponentPre.TerrainBlock, buildComponentPre.NTIdentity.OwnerID);
        }
        DestroyBuildComponentPre(buildComponentPre);
        destroyDepth--;

        QueueDestroyN(timeStamp, TYPENORMAL.DEFAULT, id, new int[] { id });
        if (destroyDepth == 0)
        {
            SpawnItemUnitsServer();
        }
    }

    /// <summary>
    /// A plant killed in combat; a wild plant grows again later.
    /// </summary>
    public static void DestroyTerrainPlantsServer(TerrainPlant terrainPlant, TYPENORMAL type)
    {
        if ((Object)terrainPlant == null)
        {
            return;
        }
        long timeStamp = NTTimeManager.NTTimeGame;
        int id = terrainPlant.NTIdentity.ID;
        TerrainPlantManager.DestroyTerrainPlant(terrainPlant, terrainPlant.TerrainZonePlantSlot == null);
        QueueDestroyN(timeStamp, type, id, new int[] { id });
    }

    /// <summary>
    /// Everything an explosion destroyed, with the damage it did to the components that stand
    /// (CombatManager's damage list) and where it went off. When components are involved the
    /// clients spawn the explosion from this message; trees alone go as a plain destroy.
    /// </summary>
    public static void DestroyBuildComponentsFromExplosionServer(List<BuildComponent> buildComponentsDestroyed, List<TerrainTree> terrainTreesDestroyed)
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        NTS_BuildComponentDamageWT[] damageInfos = CombatManager.GetBuildComponentDamageInfos();

        ids.Clear();
        int idInit = -1;
        destroyDepth++;
        foreach (BuildComponent buildComponent in buildComponentsDestroyed)
        {
            if (BMF.IsBCDestroyed(buildComponent))
            {
                continue;
            }
            int id = buildComponent.NTIdentity.ID;
            if (idInit == -1)
            {
                idInit = id;
            }
            ids.Add(id);
            DestroyBuildComponent(buildComponent, timeStamp);
        }
        destroyDepth--;
        int[] idsBuildComponents = ids.ToArray();

        ids.Clear();
        foreach (TerrainTree terrainTree in terrainTreesDestroyed)
        {
            if ((Object)terrainTree == null)
            {
                continue;
            }
            ids.Add(terrainTree.NTIdentity.ID);
            MainManager.TerrainManager.TerrainTreeManager.DestroyTerrainTreeServer(terrainTree);
        }
        int[] idsTrees = ids.ToArray();
        ids.Clear();

        if (idsBuildComponents.Length > 0 || damageInfos.Length > 0)
        {
            int[] idsAll = new int[idsBuildComponents.Length + idsTrees.Length];
            idsBuildComponents.CopyTo(idsAll, 0);
            idsTrees.CopyTo(idsAll, idsBuildComponents.Length);

            NTS_BUILDSTRUCTURE_DestroyE nts = new NTS_BUILDSTRUCTURE_DestroyE(true);
            nts.TimeStamp = timeStamp;
            nts.ExplosionPosition = CombatManager.GetExplosionPosition();
            nts.ExplosionEffectID = CombatManager.GetExplosionID();
            nts.NTIdentiyIDInitCLIENT = idInit;
            nts.NTIdentidyIDs = idsAll;
            nts.NTS_BuildComponentDamageWTs = damageInfos;
            nts.NTS_PowerSystemStateChanges = RecheckPowerSystemsServer();
            nts.NTIdentityIDDamageDealer = GetDamageDealerID();
            foreach (NTS_BUILDSTRUCTURE_DestroyE part in NTS_BUILDSTRUCTURE_DestroyE.ConvertToList(nts))
            {
                ntsDestroyEToSend.Add(part);
            }
        }
        else if (idsTrees.Length > 0)
        {
            QueueDestroyN(timeStamp, TYPENORMAL.DEFAULT, idsTrees[0], idsTrees);
        }

        SpawnItemUnitsServer();
    }

    private static void QueueDestroyN(long timeStamp, TYPENORMAL type, int idInit, int[] idsDestroyed)
    {
        ntsDestroyNToSend.Add(new NTS_BUILDSTRUCTURE_DestroyN
        {
            TimeStamp = timeStamp,
            Type = (byte)type,
            NTIdentityIDDamageDealer = GetDamageDealerID(),
            NTIdentiyIDInitCLIENT = idInit,
            NTIdentidyIDs = idsDestroyed,
            NTS_PowerSystemStateChanges = RecheckPowerSystemsServer(),
            MaxLength = (short)idsDestroyed.Length,
            MaxParts = 1,
            PartIndex = 0
        });
    }

    private static int GetDamageDealerID()
    {
        return NTIdentityManager.GetIDOfObject(CombatManager.BUILDSTRUCTURE_DAMAGEDEALER);
    }

    private static NTS_PowerSystemStateChanges RecheckPowerSystemsServer()
    {
        if (MainManager.BuildingManager == null || MainManager.BuildingManager.BuildPowerManager == null)
        {
            return NTS_PowerSystemStateChanges.Null();
        }
        return MainManager.BuildingManager.BuildPowerManager.NTSRecheckPowerSystemsServer(true);
    }

    /// <summary>
    /// The single destroy messages queued since the last call, for the network to send.
    /// </summary>
    public static List<NTS_BUILDSTRUCTURE_DestroyN> TakeNTSDestroyNToSend()
    {
        List<NTS_BUILDSTRUCTURE_DestroyN> list = new List<NTS_BUILDSTRUCTURE_DestroyN>(ntsDestroyNToSend);
        ntsDestroyNToSend.Clear();
        return list;
    }

    /// <summary>
    /// The explosion destroy message parts queued since the last call, for the network to send.
    /// </summary>
    public static List<NTS_BUILDSTRUCTURE_DestroyE> TakeNTSDestroyEToSend()
    {
        List<NTS_BUILDSTRUCTURE_DestroyE> list = new List<NTS_BUILDSTRUCTURE_DestroyE>(ntsDestroyEToSend);
        ntsDestroyEToSend.Clear();
        return list;
    }

    #endregion Server

    #region Client

    /// <summary>
    /// Client side of an explosion destroy (through CombatManager, which sets the damage dealer
    /// and spawns the explosion): the damage to the components that stand, then the destroys,
    /// then the power states.
    /// </summary>
    public static void NTDestroyClient(NTS_BUILDSTRUCTURE_DestroyE nts)
    {
        if (nts.NTS_BuildComponentDamageWTs != null)
        {
            foreach (NTS_BuildComponentDamageWT damage in nts.NTS_BuildComponentDamageWTs)
            {
                BuildComponent buildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(damage.NTIdentityIDObject);
                if (BMF.IsBCDestroyed(buildComponent) || buildComponent.BuildComponentStatusController == null)
                {
                    continue;
                }
                buildComponent.BuildComponentStatusController.CurrentHealth = damage.CurrentHealth;
            }
        }
        DestroyObjectsClient(nts.NTIdentidyIDs, nts.TimeStamp);
        ApplyPowerSystemStateChanges(nts.NTS_PowerSystemStateChanges);
    }

    /// <summary>
    /// Client side of a single destroy.
    /// </summary>
    public static void NTDestroyClient(NTS_BUILDSTRUCTURE_DestroyN nts)
    {
        DestroyObjectsClient(nts.NTIdentidyIDs, nts.TimeStamp);
        ApplyPowerSystemStateChanges(nts.NTS_PowerSystemStateChanges);
    }

    private static void DestroyObjectsClient(int[] idsDestroyed, long timeStamp)
    {
        if (idsDestroyed == null)
        {
            return;
        }
        foreach (int id in idsDestroyed)
        {
            object obj = NTIdentityManager.GetObjectAs<object>(id);
            if (obj == null)
            {
                continue;
            }
            BuildComponent buildComponent = obj as BuildComponent;
            if (buildComponent != null)
            {
                if (!BMF.IsBCDestroyed(buildComponent))
                {
                    DestroyBuildComponent(buildComponent, timeStamp);
                }
                continue;
            }
            BuildComponentPre buildComponentPre = obj as BuildComponentPre;
            if (buildComponentPre != null)
            {
                DestroyBuildComponentPre(buildComponentPre);
                continue;
            }
            TerrainTree terrainTree = obj as TerrainTree;
            if (terrainTree != null)
            {
                MainManager.TerrainManager.TerrainTreeManager.DestroyTerrainTreeClient(terrainTree);
                continue;
            }
            TerrainPlant terrainPlant = obj as TerrainPlant;
            if (terrainPlant != null)
            {
                TerrainPlantManager.DestroyTerrainPlant(terrainPlant, false);
            }
        }
    }

    private static void ApplyPowerSystemStateChanges(NTS_PowerSystemStateChanges nts)
    {
        if (nts.IsEmpty() || MainManager.BuildingManager == null || MainManager.BuildingManager.BuildPowerManager == null)
        {
            return;
        }
        MainManager.BuildingManager.BuildPowerManager.NTSetPowerSystemsStateFromNTS(nts);
    }

    #endregion Client

    #region Local

    /// <summary>
    /// Both sides: the component undoes its own links (DestroyBuildComponent), leaves its blocks
    /// (the paths follow) and the network identities, and its object goes.
    /// </summary>
    private static void DestroyBuildComponent(BuildComponent buildComponent, long timeStamp)
    {
        buildComponent.DestroyBuildComponent(timeStamp);
        RemoveFromTerrainBlocks(buildComponent);
        BuildingManager.ResetWalkablesFromList(buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected, false);
        NTIdentityManager.DestroyNTIdentity(buildComponent.NTIdentity.ID);
        GameObject.Destroy(buildComponent.gameObject);
    }

    private static void DestroyBuildComponentPre(BuildComponentPre buildComponentPre)
    {
        buildComponentPre.DestroyBuildComponentPreBefore();
        buildComponentPre.DestroyBuildComponentPre();
        BuildMoveManager.UnlinkBuildComponentPre(buildComponentPre);
        if (MainManager.BuildingManager != null && MainManager.BuildingManager.BuildPreManager != null)
        {
            MainManager.BuildingManager.BuildPreManager.RemoveBuildComponentPre(buildComponentPre);
        }
        RemoveFromTerrainBlocks(buildComponentPre);
        NTIdentityManager.DestroyNTIdentity(buildComponentPre.NTIdentity.ID);
        GameObject.Destroy(buildComponentPre.gameObject);
    }

    private static void RemoveFromTerrainBlocks(BuildComponentBase buildComponentBase)
    {
        if (MainManager.TerrainBlockInfoDataBase == null)
        {
            return;
        }
        foreach (TerrainBlock terrainBlock in buildComponentBase.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            MainManager.TerrainBlockInfoDataBase.RemoveEntry(terrainBlock, buildComponentBase);
        }
        MainManager.TerrainBlockInfoDataBase.RemoveEntry(buildComponentBase.TerrainBlock, buildComponentBase);
    }

    #endregion Local
}
