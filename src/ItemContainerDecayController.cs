/*
 * Tracks how an item's decay advances while it sits in a container. The unit's StatusDecay holds
 * the remaining decay time, and each of the item's decay stages adds a TimeRotting span to the
 * full value. The controller keeps only a start timestamp and an OK or ROTTING status; the time
 * since the start is subtracted from the stored value only while the status is ROTTING.
 * RecalculateStatus finds the stage for the remaining value and uses that stage's place rule and
 * the block's room to decide whether the item rots.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemContainerDecayController
{
    private long TimeStampStart;
    public ItemContainerManager.DECAY_STATUS DecayStatus;

    public void Init(long timeStampStart)
    {
        TimeStampStart = timeStampStart;
    }

    public void RecalculateStatus(ItemUnitResource itemUnit, TerrainBlock terrainBlock, bool isInZone)
    {
        // When called from ReCheckDecayStatus, TimeStampStart was just reset, so the elapsed time
        // is zero and the stage comes straight from StatusDecay.
        PSIDecaySingleInfo psiSingleInfo = GetCurrentPSIDecayInfoAtTimeStamp(itemUnit, TimeStampStart);
        // Defaults to OK, so a missing stage or a NULL place type leaves the item not rotting.
        DecayStatus = ItemContainerManager.DECAY_STATUS.OK;
        if (psiSingleInfo == null)
        {
            return;
        }
        if (psiSingleInfo.DecayPlaceType == ItemContainerManager.DECAY_PLACE_TYPE.NULL) //not yet implemented or default not set yet 
        {
            return;
        }
        if (psiSingleInfo.DecayPlaceType == ItemContainerManager.DECAY_PLACE_TYPE.ALWAYS)
        {
            DecayStatus = ItemContainerManager.DECAY_STATUS.ROTTING;
        }
        else if (psiSingleInfo.DecayPlaceType == ItemContainerManager.DECAY_PLACE_TYPE.ITEMZONE)
        {
            Room room = MainManager.BuildingManager.BuildRoomManager.TryGetRoomAtTerrainBlock(TF.TerrainBlockTopBlock(terrainBlock));
            bool isInValidRoom = (room != null && !room.IsOutDoor);
            bool isInRoomConnector = MainManager.BuildingManager.BuildRoomManager.IsRoomConnectorValidItemZone(TF.TerrainBlockTopBlock(terrainBlock));
            // ITEMZONE stages rot only outside all three shelters: a zone slot, an indoor room, or
            // a room connector valid as an item zone. ROOM stages below ignore the zone.
            if (!isInZone && !isInValidRoom && !isInRoomConnector)
            {
                DecayStatus = ItemContainerManager.DECAY_STATUS.ROTTING;
            }
        }
        else if (psiSingleInfo.DecayPlaceType == ItemContainerManager.DECAY_PLACE_TYPE.ROOM)
        {
            Room room = MainManager.BuildingManager.BuildRoomManager.TryGetRoomAtTerrainBlock(TF.TerrainBlockTopBlock(terrainBlock));
            bool isInValidRoom = (room != null && !room.IsOutDoor);
            bool isInRoomConnector = MainManager.BuildingManager.BuildRoomManager.IsRoomConnectorValidItemZone(TF.TerrainBlockTopBlock(terrainBlock));
            if (!isInValidRoom && !isInRoomConnector)
            {
                DecayStatus = ItemContainerManager.DECAY_STATUS.ROTTING;
            }
        }
        else if (psiSingleInfo.DecayPlaceType == ItemContainerManager.DECAY_PLACE_TYPE.NEVER)
        {
            DecayStatus = ItemContainerManager.DECAY_STATUS.OK;
        }
    }

    public static float GetFullDecayValue(ItemResource itemResource)
    {
        float value = 0;
        // Sums the stage spans; for example, stages of 10, 20 and 30 give 60, and an item with no
        // stages gives 0.
        foreach (var singleInfo in itemResource.PSIDecay.PSIDecaySingleInfos)
        {
            value += singleInfo.TimeRotting;
        }
        return value;
    }

    public PSIDecaySingleInfo GetCurrentPSIDecayInfoAtTimeStamp(ItemUnitResource itemUnit, long timeStamp)
    {
        float status = itemUnit.Status.StatusDecay - GetValueAtTimeStamp(timeStamp);
        return GetCurrentPSIDecayInfoAtStatus(itemUnit, status);
    }

    public static PSIDecaySingleInfo GetCurrentPSIDecayInfoAtStatus(ItemUnitResource itemUnit, float status)
    {
        // Turns the remaining value into time passed. With stages 10, 20 and 30, a remaining 45
        // means 15 passed; the running sums 10 and 30 select stage index 1.
        status = GetFullDecayValue(itemUnit.Item) - status; //convert to passed time
        float icrSum = 0;
        for (int i = 0; i < itemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count; i++)
        {
            icrSum += itemUnit.Item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting;
            if (status <= icrSum)
            {
                return itemUnit.Item.PSIDecay.PSIDecaySingleInfos[i];
            }
        }
        // Time past the final stage (negative remaining) keeps the last stage; an item without
        // stages gets null.
        return itemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count == 0 ? null : itemUnit.Item.PSIDecay.PSIDecaySingleInfos[itemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count - 1];
    }

    public float GetValueAtTimeStamp(long timeStamp)
    {
        switch (DecayStatus)
        {
            case ItemContainerManager.DECAY_STATUS.OK:
                {
                    return 0;
                }

            case ItemContainerManager.DECAY_STATUS.ROTTING:
                {
                    // The elapsed timestamp difference is divided by 1000 so it can be subtracted
                    // from StatusDecay, which counts seconds.
                    return (timeStamp - TimeStampStart) / 1000f;
                }
        }

        return 0;
    }

    public float GetCurrentDecayValueAtTimeStamp(ItemUnitResource itemUnit, float status, long timeStamp)
    {
        float value = status - GetValueAtTimeStamp(timeStamp);
        return GetCurrentDecayValueAtStatus(itemUnit, value);
    }

    //last decay bar value
    public static float GetCurrentDecayValueAtStatus(ItemUnitResource itemUnit, float status)
    {
        // Returns the time left in the current stage. It walks from the last stage down and
        // subtracts each span the remaining value covers. With stages 10, 20 and 30 and 45
        // remaining, 45 minus 30 leaves 15, which is less than 20, so the result is 15. Stage 0 is
        // never subtracted.
        for (int i = itemUnit.Item.PSIDecay.PSIDecaySingleInfos.Count - 1; i >= 0; i--)
        {
            float cicrRotting = itemUnit.Item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting;
            if (i > 0 && status >= cicrRotting)
            {
                status -= cicrRotting;
            }
            else
            {
                break;
            }
        }
        return status;
    }

    public static PSIDecaySingleInfo GetPSIAndDecayValue(StatusController statusController, object linkedObject, ref float currentDecayValue, bool isShowFullTime)
    {
        // Reset first, so every null return leaves the value at 0.
        currentDecayValue = 0;
        PSIDecaySingleInfo psi = null;
        if (linkedObject is ItemContainer) //combiner no decay
        {
            var itemContainer = (ItemContainer)linkedObject;
            currentDecayValue = isShowFullTime ? itemContainer.GetFullDecayValue() : itemContainer.GetCurrentDecayValue();
            psi = itemContainer.GetCurrentPSIDecayInfo();
        }
        else if (linkedObject is Npc)
        {
            var npc = (Npc)linkedObject;
            var itemUnit = npc.NpcItemUseController.ItemUnitTransport;
            if (itemUnit.IsNull())
            {
                return null;
            }
            // A carried or built-in item has no container timer, so its stored StatusDecay is used
            // directly, with no elapsed time removed.
            currentDecayValue = isShowFullTime ? itemUnit.Status.StatusDecay : ItemContainerDecayController.GetCurrentDecayValueAtStatus(itemUnit, itemUnit.Status.StatusDecay);
            psi = ItemContainerDecayController.GetCurrentPSIDecayInfoAtStatus(itemUnit, itemUnit.Status.StatusDecay);
        }
        else if (linkedObject is BuildComponent)
        {
            var buildComponent = (BuildComponent)linkedObject;
            var itemUnit = buildComponent.BCI.GetSpecialItemUnit(statusController.GetNTIdentity().ID);
            if (itemUnit.IsNull())
            {
                return null;
            }
            currentDecayValue = isShowFullTime ? itemUnit.Status.StatusDecay : ItemContainerDecayController.GetCurrentDecayValueAtStatus(itemUnit, itemUnit.Status.StatusDecay);
            psi = ItemContainerDecayController.GetCurrentPSIDecayInfoAtStatus(itemUnit, itemUnit.Status.StatusDecay);
        }
        else
        {
            return null;
        }
        return psi;
    }

    public void Load(SaveItemDecayController save)
    {
        // Restores the saved timer and status, replacing what Init set during load.
        TimeStampStart = save.TimeStampStart;
        DecayStatus = save.DecayStatus;
    }

    public SaveItemDecayController Save()
    {
        return new SaveItemDecayController
        {
            TimeStampStart = TimeStampStart,
            DecayStatus = DecayStatus
        };
    }
}
