/*
 * Manages a plant zone: one TerrainZonePlantSlot per terrain block in TerrainBlockZoneAreaDict,
 * plus the single plant item the zone is set to grow. Setting or clearing that item starts with
 * the client's NTSend call and goes to the server's Server method, which applies and broadcasts
 * it. Each client then applies the broadcast in its Client method, and both sides reset every
 * slot's progress the same way. NPC job code asks for the next slot to prepare or harvest, limited
 * to the zone owner and to slots reachable by path. The UI reads counts and times over all slots.
 * Load rebuilds the slots through Init and then restores their progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainZonePlants : TerrainZone
{
    public static int SID = 1;
    /// <summary>
    /// Scratch list shared by all zones and cleared at the start of each Load.
    /// </summary>
    private static List<TerrainBlock> terrainBlocksLoad = new();
    /// <summary>
    /// Section IDs of slots already found unreachable during the current slot search. It is cleared
    /// at the start of each TryGet call, so every search tests sections afresh.
    /// </summary>
    private List<int> FoundedSectionIds = new(16);
    public ItemTerrainPlant ItemTerrainPlantAllowed { get; set; }

    public TerrainZonePlants()
    {
    }

    /// <summary>
    /// Load restores the allowed plant only after calling this, because this method clears it.
    /// </summary>
    public override void Init(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
    {
        ItemTerrainPlantAllowed = null;
        base.Init(terrainBlocksZoneArea, timeStamp);
    }

    public void Load(SaveTerrainZonePlants save)
    {
        Name = save.Name;
        Type = save.Type;

        NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, this);

        BCMPriorityController.Load(save.SaveBCMPriorityController, this);
        terrainBlocksLoad.Clear();
        for (var ix = 0; ix < save.SaveTerrainZonePlantSlots.Length; ix++)
        {
            terrainBlocksLoad.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(save.SaveTerrainZonePlantSlots[ix]
                .TerrainBlock));
        }

        Init(terrainBlocksLoad, 0);

        // -1 is the saved marker for no allowed plant, matching Save.
        ItemTerrainPlantAllowed = save.ItemAllowedPlantID == -1
            ? null
            : ItemDataBase.GetItemByID<ItemTerrainPlant>(save.ItemAllowedPlantID);

        // Runs after Init and expects every saved block to be a key of TerrainBlockZoneAreaDict by
        // then; the dictionary indexer throws KeyNotFoundException for a missing one.
        for (var ix = 0; ix < save.SaveTerrainZonePlantSlots.Length; ix++)
        {
            ((TerrainZonePlantSlot)TerrainBlockZoneAreaDict[
                NTIdentityManager.GetObjectAs<TerrainBlock>(save.SaveTerrainZonePlantSlots[ix].TerrainBlock)])
                .NTProgressController.Load(save.SaveTerrainZonePlantSlots[ix].SaveNTProgressController);
        }

        foreach (var tb in terrainBlocksLoad)
        {
            TerrainGrassManager.TryRemoveTerrainGrassBuildComponent(tb);
        }
    }

    public SaveTerrainZonePlants Save()
    {
        var save = new SaveTerrainZonePlants
        {
            Name = Name,
            Type = Type,
            SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(NTIdentity),
            SaveTerrainZonePlantSlots = new SaveTerrainZonePlantSlot[TerrainBlockZoneAreaDict.Count],
            ItemAllowedPlantID = ItemTerrainPlantAllowed == null ? -1 : ItemTerrainPlantAllowed.PSIItem.ID,
            SaveBCMPriorityController = BCMPriorityController.Save()
        };
        // Slots are written in dictionary enumeration order into an array sized to the slot count.
        // Load doesn't rely on that order, since it finds each slot by its block.
        var ix = 0;
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            save.SaveTerrainZonePlantSlots[ix++] = new SaveTerrainZonePlantSlot
            {
                TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(kvp.Key),
                SaveNTProgressController = ((TerrainZonePlantSlot)kvp.Value).NTProgressController.Save()
            };
        }

        return save;
    }

    /// <summary>
    /// Each new slot gets its progress set to the allowed plant's preparation time only if a plant
    /// is set. It is then linked with any plant on the block, and its ground and mesh are set up
    /// before it joins the dictionary. Dictionary.Add throws if the block is already in the zone.
    /// </summary>
    protected override void AddTerrainBlocksToTerrainZoneAreaDict(List<TerrainBlock> terrainBlocksZoneArea, long timeStamp)
    {
        foreach (var tb in terrainBlocksZoneArea)
        {
            TerrainZonePlantSlot terrainZonePlantSlot = new TerrainZonePlantSlot();
            terrainZonePlantSlot.TerrainZonePlants = this;
            terrainZonePlantSlot.TerrainBlock = tb;

            if (ItemTerrainPlantAllowed != null)
            {
                terrainZonePlantSlot.NTProgressController.ReInit(ItemTerrainPlantAllowed.PSITerrainPlant.TimePrepare);
            }
            
            TerrainPlantManager.TryLinkTerrainZoneItemSlotWithTerrainPlant(terrainZonePlantSlot, true);
            TerrainPlantManager.TrySetUpTerrainPlantGoundAndMesh(terrainZonePlantSlot.TerrainPlant, true);
            TerrainBlockZoneAreaDict.Add(tb, terrainZonePlantSlot);
        }
    }

    /// <summary>
    /// Mesh and IDs are recalculated once after the whole batch, not per block.
    /// </summary>
    protected override void DestroyTerrainZoneOnTerrainBlocks(List<TerrainBlock> terrainBlocks, long timeStamp)
    {
        foreach (var tb in terrainBlocks)
        {
            DestroyTerrainZoneSlot(tb, timeStamp);
        }

        RecalculateMeshAndIds();
    }

    /// <summary>
    /// Does nothing for a block outside the zone. The slot is marked destroyed before unlinking, so
    /// any target still holding it sees IsDestroyed. Then the plant's ground and mesh are torn
    /// down, the link is removed and the block is dropped from the dictionary.
    /// </summary>
    public override void DestroyTerrainZoneSlot(TerrainBlock terrainBlock, long timeStamp)
    {
        if (TerrainBlockZoneAreaDict.ContainsKey(terrainBlock))
        {
            var terrainZonePlantSlot = (TerrainZonePlantSlot)TerrainBlockZoneAreaDict[terrainBlock];
            terrainZonePlantSlot.DestroyTerrainZonePlantSlot();
            TerrainPlantManager.TrySetUpTerrainPlantGoundAndMesh(terrainZonePlantSlot.TerrainPlant, false);
            
            TerrainPlantManager.TryLinkTerrainZoneItemSlotWithTerrainPlant(terrainZonePlantSlot, false);
            TerrainBlockZoneAreaDict.Remove(terrainBlock);
        }
    }

    public override void DestroyTerrainZone(long timeStamp)
    {
        // Takes a copy of the blocks first, because each destroy removes its block from
        // TerrainBlockZoneAreaDict.
        var terrainBlocks = new List<TerrainBlock>(GetTerrainZoneTerrainBlocksListSL());
        DestroyTerrainZoneOnTerrainBlocks(terrainBlocks, timeStamp);
    }

    /// <summary>
    /// Only the first entry is read before the loop breaks, so one block decides visibility for the
    /// whole zone, and an empty zone is left unchanged. The zone shows when the roof is visible in
    /// that block's mode, or when the block is active and its chunk's y index isn't above
    /// CAVE_TRANSPARENT_LAYER. For example, with the layer at 3, chunk y 4 hides the zone and chunk
    /// y 3 shows it.
    /// </summary>
    public void ResetTransparency()
    {
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var mode = TransparentLayerManager.GetBuildTransparentMode(kvp.Key);
            var terrainChunkYInBuildModeIndex = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;

            var state = TransparentLayerManager.IsRoofVisible(mode) ||
                        kvp.Key.IsActive &&
                        !(terrainChunkYInBuildModeIndex < kvp.Key.TerrainChunk3Y.TerrainChunkIndex.y);
            SetVisible(state);

            break;
        }
    }

    public void NTSendSetPlant(ItemTerrainPlant itemTerrainPlant)
    {
        // While a request is waiting (IsWFSV), further requests return without sending. The flag
        // is cleared when the server or client handler processes the reply.
        if (IsWFSV())
        {
            return;
        }

        SetIsWFSV(true);
        NTS_TerrainZonePlantsSetPlant nts = new NTS_TerrainZonePlantsSetPlant();
        nts.NTIdentityIdZone = NTIdentity.ID;
        nts.ItemID = itemTerrainPlant.PSIItem.ID;

        MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendSetPlantClient(nts);
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
    }

    public bool NTSetPlantServer(NTS_TerrainZonePlantsSetPlant nts)
    {
        SetIsWFSV(false);

        
        // The server stamps the game time before applying and broadcasting, so every side resets
        // progress from the same timestamp.
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        
        NTSetPlant(nts);

        MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendSetPlantServer(nts);
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
        return true;
    }

    public void NTSetPlantClient(NTS_TerrainZonePlantsSetPlant nts)
    {
        SetIsWFSV(false);
        NTSetPlant(nts);
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
    }

    private void NTSetPlant(NTS_TerrainZonePlantsSetPlant nts)
    {
        ItemTerrainPlantAllowed = ItemDataBase.GetItemByID<ItemTerrainPlant>(nts.ItemID);

        // Every slot restarts its progress at the new plant's preparation time, counted from the
        // message's timestamp.
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            ((TerrainZonePlantSlot)kvp.Value).NTProgressController.ResetToValue(ItemTerrainPlantAllowed.PSITerrainPlant.TimePrepare , nts.TimeStamp);
        }
        
        MainManager.UIManager.UIPriorityStatsPanelScript.TryUpdateZones(this);
    }

    public void NTSendClearPlant()
    {
        if (IsWFSV())
        {
            return;
        }

        SetIsWFSV(true);

        NTS_TerrainZonePlantsClearPlant nts = new NTS_TerrainZonePlantsClearPlant();
        nts.NTIdentityIdZone = NTIdentity.ID;
        MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendClearPlantClient(nts);
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
    }


    /// <summary>
    /// Server Only
    /// </summary>
    public bool NTClearPlantServer(NTS_TerrainZonePlantsClearPlant nts)
    {
        SetIsWFSV(false);

        NTClearPlant(nts);
        MainManager.NetworkMainManager.NetworkTerrainZoneManager.SendClearPlantServer(nts); //<<< zurück an alle
        // After the plant is cleared, NPC jobs are rechecked and the finish controller runs before
        // the UI refresh.
        NpcJobManager.CheckAllJobsValidServer();
        NpcJobManager.ExecuteNpcJobFinishControllerServer();
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
        return true;
    }

    public void NTClearPlantClient(NTS_TerrainZonePlantsClearPlant nts)
    {
        SetIsWFSV(false);
        NTClearPlant(nts);
        MainManager.MainPlayer.PlayerZoneController.TryResetUI(this);
    }
    private void NTClearPlant(NTS_TerrainZonePlantsClearPlant nts)
    {
        ItemTerrainPlantAllowed = null;

        // Every slot's progress is fully reset, so no slot keeps preparation toward the old plant.
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            ((TerrainZonePlantSlot)kvp.Value).NTProgressController.FullReset();
        }
        
        MainManager.UIManager.UIPriorityStatsPanelScript.TryUpdateZones(this);
    }

    /// <summary>
    /// Returns true when a path from terrainBlock to the slot's block is valid. A failed slot adds
    /// its SectionID to FoundedSectionIds, and later slots with that SectionID return false without
    /// a path test. For example, after one failure in section 7, other section-7 slots are skipped.
    /// </summary>
    private bool IsFoundSectionId(TerrainZonePlantSlot terrainZonePlantSlot, TerrainBlock terrainBlock, uint tpnl)
    {
        if (FoundedSectionIds.Contains(terrainZonePlantSlot.SectionID))
        {
            return false;
        }

        var isValid = TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, terrainZonePlantSlot.TerrainBlock, tpnl);
        if (isValid)
        {
            return true;
        }

        FoundedSectionIds.Add(terrainZonePlantSlot.SectionID);
        return false;
    }

    /// <summary>
    /// Returns the first slot, in dictionary order, that has no plant, is not locked and is
    /// reachable. Returns null when the owner differs, no plant is allowed, terrainBlock is null or
    /// no slot qualifies.
    /// </summary>
    public TerrainZonePlantSlot TryGetTerrainZonePlantSlotToPrepare(TerrainBlock terrainBlock, uint tpnl, int ownerID)
    {
        if (NTIdentity.OwnerID != ownerID)
        {
            return null;
        }

        if (ItemTerrainPlantAllowed == null)
        {
            return null;
        }

        if (terrainBlock == null)
        {
            return null;
        }

        FoundedSectionIds.Clear();

        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var tzps = (TerrainZonePlantSlot)kvp.Value;

            if (!tzps.IsPrepareValid())
            {
                continue;
            }

            if (tzps.IsLocked())
            {
                continue;
            }

            if (IsFoundSectionId(tzps, terrainBlock, tpnl))
            {
                return tzps;
            }
        }

        return null;
    }

    public TerrainZonePlantSlot TryGetTerrainZonePlantSlotToHarvest(TerrainBlock terrainBlock, uint tpnl, int ownerID)
    {
        if (terrainBlock == null)
        {
            return null;
        }

        if (NTIdentity.OwnerID != ownerID)
        {
            return null;
        }

        FoundedSectionIds.Clear();

        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlantSlot = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlantSlot.TerrainPlant == null)
            {
                continue;
            }

            // && binds tighter than ||, so a slot is skipped when it is locked, or when its plant
            // is the allowed kind and IsToHarvest is false. Candidates are therefore unlocked
            // slots whose plant is ready to harvest or is of a different kind than the allowed
            // one.
            if (terrainZonePlantSlot.TerrainPlant.ItemTerrainPlant == ItemTerrainPlantAllowed &&
                !terrainZonePlantSlot.TerrainPlant.IsToHarvest ||
                terrainZonePlantSlot.IsLocked())
            {
                continue;
            }

            if (IsFoundSectionId(terrainZonePlantSlot, terrainBlock, tpnl))
            {
                return terrainZonePlantSlot;
            }
        }

        return null;
    }

    public int GetPlantCount()
    {
        var cnt = 0;
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant != null)
            {
                cnt++;
            }
        }

        return cnt;
    }

    public int GetPlantValidCount()
    {
        var cnt = 0;
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant != null &&
                terrainZonePlant.TerrainPlant.ItemTerrainPlant == ItemTerrainPlantAllowed)
            {
                cnt++;
            }
        }

        return cnt;
    }

    public int GetPlantHarvestCount()
    {
        var cnt = 0;
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant != null && terrainZonePlant.TerrainPlant.IsToHarvest)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// Shortest remaining time over plants not yet ready to harvest, or float.MaxValue when there
    /// are none.
    /// </summary>
    public float GetPlantNextToHarvestTime()
    {
        var timeLeft = float.MaxValue;

        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant == null || terrainZonePlant.TerrainPlant.IsToHarvest)
            {
                continue;
            }

            var tl = terrainZonePlant.TerrainPlant.NTTimerExpire.GetTimeLeftFloat();

            if (tl < timeLeft)
            {
                timeLeft = tl;
            }
        }

        return timeLeft;
    }

    /// <summary>
    /// Longest remaining time over plants not yet ready to harvest, or 0 when there are none.
    /// </summary>
    public float GetPlantLastToHarvestTime()
    {
        var timeLeft = 0f;

        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant == null || terrainZonePlant.TerrainPlant.IsToHarvest)
            {
                continue;
            }

            var tl = terrainZonePlant.TerrainPlant.NTTimerExpire.GetTimeLeftFloat();

            if (tl > timeLeft)
            {
                timeLeft = tl;
            }
        }

        return timeLeft;
    }

    /// <summary>
    /// Counts plants of the allowed kind the same way as GetPlantValidCount. A checkCount of 0 or
    /// less always gives true.
    /// </summary>
    public bool IsAllowedPlantsOnMe(int checkCount)
    {
        var cnt = 0;
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant != null &&
                terrainZonePlant.TerrainPlant.ItemTerrainPlant == ItemTerrainPlantAllowed)
            {
                cnt++;
            }
        }

        return cnt >= checkCount;
    }

    /// <summary>
    /// Shared by every zone, so the list returned by GetAllTerrainPlantsOnMe is overwritten by the
    /// next call on any zone.
    /// </summary>
    private static List<TerrainPlant> terrainPlantsOnMe = new ();

    public TerrainPlant GetRandomTerrainPlantOnMe()
    {
        var list = GetAllTerrainPlantsOnMe();
        // GetAllTerrainPlantsOnMe fills terrainPlantsOnMe and returns it, so list and the field
        // are the same object.
        return TRandom.GetRandomValueOfList(terrainPlantsOnMe);
    }
    public List<TerrainPlant> GetAllTerrainPlantsOnMe()
    {
        terrainPlantsOnMe.Clear();
        
        foreach (var kvp in TerrainBlockZoneAreaDict)
        {
            var terrainZonePlant = ((TerrainZonePlantSlot)kvp.Value);

            if (terrainZonePlant.TerrainPlant != null)
            {
                terrainPlantsOnMe.Add(terrainZonePlant.TerrainPlant);
            }
        }
        return terrainPlantsOnMe;
    }
}
