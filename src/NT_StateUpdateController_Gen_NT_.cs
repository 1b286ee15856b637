/*
 * Queues state changes per id so that each leaves later as a single payload, and rebuilds a
 * snapshot of the local player's settings on a timer. The generic controller and the terrain-zone
 * controller both keep a dictionary keyed by id. Add calls merge new changes into the pending
 * entry for that id. Each CreateNTS call removes one entry, turns it into its payload and reports
 * through isContainInfo whether anything was produced. ResetToNull drops whatever is still
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
/// <summary>
/// The DT: S2C Messages Controllers to Create Messages. And Add States to sync later. Mainly to Clean up Message Overflow, avoiding too many mesages a sec.
/// </summary>
public class NTStateUpdateContoller<T> where T: struct
{
    /// <summary>
    /// One pending entry per id. StateUpdate is a class, so a later change for the same id
    /// overwrites the stored value in place, and only the newest value per id is handed out.
    /// </summary>
    private Dictionary<int, StateUpdate> StateUpdates = new Dictionary<int, StateUpdate>();
    public NTStateUpdateContoller()
    {

    }
    /// <summary>
    /// Hands out one pending update per call and removes it from the pending set. When nothing is
    /// pending, isContainInfo is set to false and a default T is returned, so callers must check
    /// isContainInfo before sending.
    /// </summary>
    public T CreateNTS(ref bool isContainInfo)
    {
        if (StateUpdates.Count == 0)
        {
            isContainInfo = false;
            return new T();
        }

        // Takes whichever key the dictionary enumerates first. Dictionary guarantees no order, so
        // updates for different ids may leave in a different order than they were added.
        IEnumerator<int> enumerator = StateUpdates.Keys.GetEnumerator();
        enumerator.MoveNext();
        int id = enumerator.Current;
        StateUpdate stateUpdate = StateUpdates[id];
        T t = stateUpdate.T;
        StateUpdates.Remove(id);

        isContainInfo = true;
        return t;
    }
    /// <summary>
    /// Repeated changes are merged: AddStateUpdate(7, a) followed by AddStateUpdate(7, b) leaves a
    /// single entry holding b. The next CreateNTS returns b and removes id 7.
    /// </summary>
    public void AddStateUpdate(int id, T t)
    {
        if (StateUpdates.ContainsKey(id))
        {
            StateUpdates[id].T = t;
        }
        else
        {
            StateUpdates.Add(id, new StateUpdate { T = t });
        }

    }
    public void ResetToNull()
    {
        StateUpdates.Clear();
    }
    protected class StateUpdate
    {
        public T T;
    }
}

public class NTTerrainZoneItemsStateUpdateController
{
    Dictionary<int, TerrainZoneItemsStateUpdate> TerrainZoneItemsStateUpdates = new Dictionary<int, TerrainZoneItemsStateUpdate>();

    /// <summary>
    /// Drains one zone per call. The zone's list of item entries is copied into a new array on the
    /// payload and the zone is removed, so changes added later for that zone start a new group.
    /// With nothing pending, isContainInfo is false and an empty payload is returned.
    /// </summary>
    public NTS_StateUpdateTerrainZoneItemsAllowed CreateNTS(ref bool isContainInfo)
    {
        if (TerrainZoneItemsStateUpdates.Count == 0)
        {
            isContainInfo = false;
            return new NTS_StateUpdateTerrainZoneItemsAllowed();
        }

        IEnumerator<int> enumerator = TerrainZoneItemsStateUpdates.Keys.GetEnumerator();
        enumerator.MoveNext();
        int id = enumerator.Current;
        TerrainZoneItemsStateUpdate terrainZoneItemsStateUpdate = TerrainZoneItemsStateUpdates[id];
        // The dictionary key is the zone's NTIdentity ID, so it is sent as NTIdentityID alongside
        // the array built from that zone's entries.
        NTS_StateUpdateTerrainZoneItemsAllowed nts_StateUpdateTerrainZoneItemAllowed = new NTS_StateUpdateTerrainZoneItemsAllowed { NTIdentityID = id };
        nts_StateUpdateTerrainZoneItemAllowed.NTS_StateUpdateTerrainZoneItemAllowed = new NTS_StateUpdateTerrainZoneItemAllowed[terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates.Count];
        for (int i = 0; i < terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates.Count; i++)
        {
            nts_StateUpdateTerrainZoneItemAllowed.NTS_StateUpdateTerrainZoneItemAllowed[i] = new NTS_StateUpdateTerrainZoneItemAllowed { ItemID = terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates[i].Item.PSIItem.ID, IsAllowed = terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates[i].IsAllowed, IsSpecial = terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates[i].IsSpecial, Type = terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates[i].Type };
        }

        TerrainZoneItemsStateUpdates.Remove(id);

        isContainInfo = true;
        return nts_StateUpdateTerrainZoneItemAllowed;
    }
    /// <summary>
    /// Within a zone, entries are unique per (item ID, type). Zone 12 receiving item 5 type 0 twice
    /// and item 5 type 1 once ends with two entries, and the type 0 entry holds the later values.
    /// type is also the index into ATIs, so it must be within that array's range.
    /// </summary>
    public void AddItemAllowedChange(TerrainZone terrainZone, TerrainZoneItemAllowedInfo terrainZoneItemInfoAllowed, byte type)
    {
        if (!TerrainZoneItemsStateUpdates.ContainsKey(terrainZone.NTIdentity.ID))
            TerrainZoneItemsStateUpdates.Add(terrainZone.NTIdentity.ID, new TerrainZoneItemsStateUpdate());

        TerrainZoneItemsStateUpdate terrainZoneItemsStateUpdate = TerrainZoneItemsStateUpdates[terrainZone.NTIdentity.ID];

        foreach (TerrainZoneItemStateUpdate terrainZoneItemStateUpdate in terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates)
        {
            if (terrainZoneItemStateUpdate.Item.PSIItem.ID == terrainZoneItemInfoAllowed.ItemID && terrainZoneItemStateUpdate.Type == type)
            {
                terrainZoneItemStateUpdate.IsAllowed = terrainZoneItemInfoAllowed.ATIs[type].IsAllowed;
                terrainZoneItemStateUpdate.IsSpecial = terrainZoneItemInfoAllowed.ATIs[type].IsSpecial;
                terrainZoneItemStateUpdate.Type = type;
                return;
            }
        }
        // Did not find Item yet!
        terrainZoneItemsStateUpdate.TerrainZoneItemStateUpdates.Add(new TerrainZoneItemStateUpdate { Item = ItemDataBase.GetItemByID(terrainZoneItemInfoAllowed.ItemID), IsAllowed = terrainZoneItemInfoAllowed.ATIs[type].IsAllowed, IsSpecial = terrainZoneItemInfoAllowed.ATIs[type].IsSpecial, Type = type });

    }
    public void ResetToNull()
    {
        TerrainZoneItemsStateUpdates.Clear();
    }
    private class TerrainZoneItemsStateUpdate
    {
        public TerrainZone TerrainZone;
        public List<TerrainZoneItemStateUpdate> TerrainZoneItemStateUpdates = new List<TerrainZoneItemStateUpdate>();
    }
    private class TerrainZoneItemStateUpdate
    {
        public Item Item;
        public bool IsAllowed;
        public bool IsSpecial;
        public byte Type;
    }
}
public partial class NTPlayerSettingsUpdateController
{
    public SyncTimerCoolDown syncTimerCD;
    public NTS_PlayerSettingsUpdate NTS;

    public NTPlayerSettingsUpdateController()
    {
        NTS = new NTS_PlayerSettingsUpdate();
        syncTimerCD = new SyncTimerCoolDown(5f);
    }
    public void Init()
    {
        NTS = CreateNewNTS();
    }
    /// <summary>
    /// Meant to be polled. Each call advances the cooldown; when CheckWithReset reports it has
    /// elapsed, NTS is replaced by a fresh snapshot and true tells the caller to send it. Otherwise
    /// NTS keeps its previous snapshot.
    /// </summary>
    public bool Update()
    {
        syncTimerCD.UpdateAsync();
        if (syncTimerCD.CheckWithReset())
        {
            NTS = CreateNewNTS();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reads the main player's transform, so MainManager.MainPlayer must exist before Init or a
    /// firing Update. Without a current transparent mode section, the mode falls back to ROOFS and
    /// the layer to 0.
    /// </summary>
    public NTS_PlayerSettingsUpdate CreateNewNTS()
    {
        return new NTS_PlayerSettingsUpdate
        {
            Position = MainManager.MainPlayer.PlayerMoveController.transform.position,
            Rotation = MainManager.MainPlayer.PlayerMoveController.transform.rotation,
            BuildTransparentMode = (byte)(TransparentLayerManager.CurrentTransparentModeSection?.TransparentMode ?? BUILD_TRANSPARENT_MODE.ROOFS),
            BuildTransparentLayer = (byte)(TransparentLayerManager.CurrentTransparentModeSection?.Index ?? 0),
            CaveTransparentLayer = TransparentLayerManager.CAVE_TRANSPARENT_LAYER,
            ExplorerMode = (byte)Settings.EXPLORER_MODE,
            TransparentMode = (byte)Settings.TRANSPARENT_MODE
        };
    }
}
