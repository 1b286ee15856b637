using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every terrain zone of the world, stockpile zones and plant zones apart, answers which zone
/// slot lies on a block, and renames zones locally and over the network.
/// </summary>
public class TerrainZoneManager : MonoBehaviour
{
    public List<TerrainZoneItems> TerrainZonesItems = new List<TerrainZoneItems>();
    public List<TerrainZonePlants> TerrainZonesPlants = new List<TerrainZonePlants>();

    /// <summary>
    /// The zone objects (their meshes) made for a new zone of each kind.
    /// </summary>
    public GameObject PrefabTerrainZoneItems;
    public GameObject PrefabTerrainZonePlants;

    /// <summary>
    /// Starts with no zones.
    /// </summary>
    public void Init()
    {
        TerrainZonesItems.Clear();
        TerrainZonesPlants.Clear();
    }

    #region Register
    public void AddTerrainZone(TerrainZone terrainZone)
    {
        if (terrainZone is TerrainZoneItems terrainZoneItems && !TerrainZonesItems.Contains(terrainZoneItems))
        {
            TerrainZonesItems.Add(terrainZoneItems);
        }
        else if (terrainZone is TerrainZonePlants terrainZonePlants && !TerrainZonesPlants.Contains(terrainZonePlants))
        {
            TerrainZonesPlants.Add(terrainZonePlants);
        }
    }

    public void RemoveTerrainZone(TerrainZone terrainZone)
    {
        if (terrainZone is TerrainZoneItems terrainZoneItems)
        {
            TerrainZonesItems.Remove(terrainZoneItems);
        }
        else if (terrainZone is TerrainZonePlants terrainZonePlants)
        {
            TerrainZonesPlants.Remove(terrainZonePlants);
        }
    }
    #endregion Register

    #region Create
    /// <summary>
    /// The player asks the server to make a zone of the type over the blocks (CREATE), add them to
    /// the zone (EXTEND) or take them out of it (REMOVE).
    /// </summary>
    public void NTSendTerrainZoneInfoTotal(TerrainZone.TYPE type, PlayerTerrainZoneController.CREATE_MODE createMode, TerrainZone terrainZone, List<TerrainBlock> terrainBlocks)
    {
        NTS_TerrainZoneInfoTotal nts = new NTS_TerrainZoneInfoTotal
        {
            OwnerID = NTSettings.MAIN_OWNER_ID,
            NTIdentidyID = terrainZone == null ? -1 : terrainZone.NTIdentity.ID,
            Type = type,
            CreateMode = createMode,
            TerrainBlockIndices = new int[terrainBlocks.Count]
        };
        for (int i = 0; i < terrainBlocks.Count; i++)
        {
            nts.TerrainBlockIndices[i] = NTIdentityManager.GetTerrainBlockNTID(terrainBlocks[i]);
        }
        MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendTerrainZoneInfoTotalClient(nts);
    }

    /// <summary>
    /// Server: stamps the time, applies the change and sends it on to the clients.
    /// </summary>
    public void NTTerrainZoneInfoTotalServer(NTS_TerrainZoneInfoTotal nts)
    {
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        if (NTTerrainZoneInfoTotal(ref nts))
        {
            MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendTerrainZoneInfoTotalServer(nts);
        }
    }

    public void NTTerrainZoneInfoTotalClient(NTS_TerrainZoneInfoTotal nts)
    {
        NTTerrainZoneInfoTotal(ref nts);
    }

    /// <summary>
    /// Blocks already in a zone are not taken by another; a zone left without blocks is removed.
    /// False when nothing changed.
    /// </summary>
    private bool NTTerrainZoneInfoTotal(ref NTS_TerrainZoneInfoTotal nts)
    {
        TerrainZone terrainZone = nts.CreateMode == PlayerTerrainZoneController.CREATE_MODE.CREATE ? null : NTIdentityManager.GetObjectAs<TerrainZone>(nts.NTIdentidyID);
        List<TerrainBlock> terrainBlocks = new List<TerrainBlock>();
        foreach (int id in nts.TerrainBlockIndices)
        {
            TerrainBlock terrainBlock = NTIdentityManager.GetObjectAs<TerrainBlock>(id);
            if (terrainBlock == null)
            {
                continue;
            }
            bool isValid = nts.CreateMode == PlayerTerrainZoneController.CREATE_MODE.REMOVE
                ? terrainZone != null && terrainZone.TerrainBlockZoneAreaDict.ContainsKey(terrainBlock)
                : GetAnyTerrainZoneSlotOnTerrainBlock(terrainBlock) == null && !terrainBlocks.Contains(terrainBlock);
            if (isValid)
            {
                terrainBlocks.Add(terrainBlock);
            }
        }
        if (terrainBlocks.Count == 0 || (terrainZone == null && nts.CreateMode != PlayerTerrainZoneController.CREATE_MODE.CREATE))
        {
            return false;
        }
        switch (nts.CreateMode)
        {
            case PlayerTerrainZoneController.CREATE_MODE.CREATE:
                GameObject prefab = nts.Type == TerrainZone.TYPE.PLANTS ? PrefabTerrainZonePlants : PrefabTerrainZoneItems;
                GameObject go = Instantiate(prefab, transform);
                terrainZone = nts.Type == TerrainZone.TYPE.PLANTS ? (TerrainZone)go.GetComponent<TerrainZonePlants>() : go.GetComponent<TerrainZoneItems>();
                NTIdentityManager.CreateNTId_SC(ref terrainZone.NTIdentity, terrainZone, nts.OwnerID, ref nts.NTIdentidyID);
                terrainZone.Type = nts.Type;
                terrainZone.Name = "Zone " + nts.NTIdentidyID;
                terrainZone.Init(terrainBlocks, nts.TimeStamp);
                AddTerrainZone(terrainZone);
                break;
            case PlayerTerrainZoneController.CREATE_MODE.EXTEND:
                terrainZone.Extend(terrainBlocks, nts.TimeStamp);
                break;
            case PlayerTerrainZoneController.CREATE_MODE.REMOVE:
                foreach (TerrainBlock terrainBlock in terrainBlocks)
                {
                    terrainZone.DestroyTerrainZoneSlot(terrainBlock, nts.TimeStamp);
                }
                if (terrainZone.TerrainBlockZoneAreaDict.Count > 0)
                {
                    terrainZone.RecalculateMeshAndIds();
                    break;
                }
                if (MainManager.MainPlayer != null)
                {
                    MainManager.MainPlayer.PlayerZoneController.TrySetTerrainZoneNull(terrainZone);
                }
                terrainZone.IsDestroyed = true;
                RemoveTerrainZone(terrainZone);
                NTIdentityManager.DestroyNTIdentity(terrainZone.NTIdentity.ID);
                terrainZone.DestroyAll();
                Destroy(terrainZone.gameObject);
                return true;
        }
        if (MainManager.MainPlayer != null)
        {
            MainManager.MainPlayer.PlayerZoneController.TryResetUI(terrainZone);
        }
        return true;
    }
    #endregion Create

    #region Lookup
    public TerrainZoneItemSlot GetTerrainZoneItemSlotOnTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        foreach (TerrainZoneItems terrainZoneItems in TerrainZonesItems)
        {
            TerrainZoneSlot terrainZoneSlot;
            if (terrainZoneItems.TerrainBlockZoneAreaDict.TryGetValue(terrainBlock, out terrainZoneSlot))
            {
                return terrainZoneSlot as TerrainZoneItemSlot;
            }
        }
        return null;
    }

    public TerrainZonePlantSlot GetTerrainZonePlantSlotOnTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        foreach (TerrainZonePlants terrainZonePlants in TerrainZonesPlants)
        {
            TerrainZoneSlot terrainZoneSlot;
            if (terrainZonePlants.TerrainBlockZoneAreaDict.TryGetValue(terrainBlock, out terrainZoneSlot))
            {
                return terrainZoneSlot as TerrainZonePlantSlot;
            }
        }
        return null;
    }

    /// <summary>
    /// The slot of whichever zone covers the block, stockpile zones first; null when none does.
    /// </summary>
    public TerrainZoneSlot GetAnyTerrainZoneSlotOnTerrainBlock(TerrainBlock terrainBlock)
    {
        TerrainZoneSlot terrainZoneSlot = GetTerrainZoneItemSlotOnTerrainBlock(terrainBlock);
        if (terrainZoneSlot != null)
        {
            return terrainZoneSlot;
        }
        return GetTerrainZonePlantSlotOnTerrainBlock(terrainBlock);
    }
    #endregion Lookup

    #region Name
    /// <summary>
    /// A zone's name is kept in FirstName; LastName is not used.
    /// </summary>
    public void TrySetTerrainZoneNameFromNTS(NTS_StateUpdateChangeName nts)
    {
        TerrainZone terrainZone = NTIdentityManager.GetObjectOfType<TerrainZone>(nts.NTIdentityID);
        if (terrainZone == null)
        {
            return;
        }
        terrainZone.Name = nts.FirstName;
        if (MainManager.MainPlayer != null)
        {
            MainManager.MainPlayer.PlayerZoneController.TryResetUI(terrainZone);
        }
    }

    /// <summary>
    /// Only zones of the main owner can be renamed; the name is applied here first, then sent as a
    /// state update.
    /// </summary>
    public void SendSetNewTerrainZoneName(object objectToRename, string firstname, string lastname)
    {
        TerrainZone terrainZone = objectToRename as TerrainZone;
        if (terrainZone == null || !terrainZone.NTIdentity.IsMainOwner())
        {
            return;
        }
        NTS_StateUpdateChangeName nts = new NTS_StateUpdateChangeName
        {
            NTIdentityID = terrainZone.NTIdentity.ID,
            FirstName = firstname,
            LastName = lastname
        };
        TrySetTerrainZoneNameFromNTS(nts);
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerChangeName.AddStateUpdate(terrainZone.NTIdentity.ID, nts);
    }
    #endregion Name

    /// <summary>
    /// Frees every zone's meshes and destroys its object, then forgets all zones.
    /// </summary>
    public void DestroyAll()
    {
        foreach (TerrainZoneItems terrainZoneItems in TerrainZonesItems)
        {
            terrainZoneItems.DestroyAll();
            DestroyImmediate(terrainZoneItems.gameObject);
        }
        foreach (TerrainZonePlants terrainZonePlants in TerrainZonesPlants)
        {
            terrainZonePlants.DestroyAll();
            DestroyImmediate(terrainZonePlants.gameObject);
        }
        TerrainZonesItems.Clear();
        TerrainZonesPlants.Clear();
    }
}
