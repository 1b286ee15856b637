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
