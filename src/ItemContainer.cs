/*
 * Places one item stack, or a creature carried as an item, on top of a terrain block and connects
 * it to the world. Its ItemSlot holds the unit, the spawned model and the count icon, and its
 * decay controller measures rotting over time. The status controller and the radiation,
 * exploration and quest managers are told about it. InitItemContainer must run first, directly or
 * through LoadItemContainer, because the later methods read ItemSlot and TerrainBlock. Locking has
 * two sources that the query methods combine: the progress lock, which the multi-lock list drives
 * while any user is registered, and the request lock held on a linked terrain zone slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemContainer : MonoBehaviour
{
    [SerializeField] public ItemContainerStatusController ItemContainerStatusController;
    public ItemContainerMultiLock ItemContainerMultiLock = new ItemContainerMultiLock(); //for electric charger as one spot 2 references
    public ItemSlot ItemSlot;
    public NTIdentity NTIdentity = new NTIdentity();
    public TerrainBlock TerrainBlock;
    protected TProgressLock ProgressLockInNpcProgress = new TProgressLock(); //for moving creature as item
    public ItemContainerDecayController ItemContainerDecayController = new ItemContainerDecayController();
    /// <summary>
    /// Null while the container is not in an item zone; the zone methods below check it through
    /// IsLinkedToTerrainZoneItemSlot before using it.
    /// </summary>
    private TerrainZoneItemSlot TerrainZoneItemSlot;
    public RadiationSourceInfo RadiationSourceInfo = new RadiationSourceInfo();

    public void InitItemContainer(ItemUnitResource itemUnit, TerrainBlock terrainBlock, long timeStamp)
    {
        this.TerrainBlock = terrainBlock;
        // The position must be set before the model and the count icon are created, since both are
        // placed from this transform.
        transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(this.TerrainBlock);
        transform.rotation = Quaternion.identity;
        ItemSlot = new ItemSlot();
        ItemSlot.Init(itemUnit, itemUnit.Item.PSIResource.MaxPerSlot);
        CreateItemOnParent();
        ItemSlot.CreateUIIconItemCountPanelScript(transform.position);
        ItemSlot.UIIconItemCountPanelScript.LinkedItemContainer = this; //linkedpanel always assigned before
        ItemSlot.UpdateUIIconItemCountPanelScript();
        // Taken from NTIdentity, which LoadItemContainer fills in before calling this method, so a
        // loaded container's icon shows the saved owner.
        ItemSlot.UIIconItemCountPanelScript.OwnerID = NTIdentity.OwnerID;
        ItemSlot.UIIconItemCountPanelScript.ReInit();
        ItemContainerDecayController.Init(timeStamp);
        ItemContainerStatusController.Init(this);
        // Marks the block above as occupied; ReInitTerrainBlock and DestroyItemContainer clear
        // this flag again.
        TF.SetTerrainBlockBlockedByItem(TF.TerrainBlockTopBlock(this.TerrainBlock), true);
        ResetTransparency();

        ItemExplorationManager.RecheckItemContainerSpawn(this);
        // A radiation source is registered only for items with a valid radiation definition;
        // removal later is attempted on every destroy.
        if (itemUnit.Item.PSIRadiationSource.IsValid())
        {
            RadiationManager.AddRadiationSource(RadiationSourceInfo, itemUnit.Item.PSIRadiationSource, transform.position, null);
        }

        AIQuestManager.TryReassignAIQuestItemIconLink(itemUnit, this);
    }

    public bool IsNotTransportableWeight()
    {
        // Only a creature carried as an item can be too heavy, so a plain stack always reports
        // false here.
        var creature = ItemSlot.ItemUnit.ReferencedObject as Creature;
        if (creature == null)
        {
            return false;
        }
        return creature.IsNotTransportableWeight();
    }

    public bool IsNotTransportableForbidden()
    {
        // Same test as ItemUnitResource.IsForbid on the slot's unit.
        if (ItemSlot.ItemUnit.Status.TransportType == (byte)ItemStatusTransportType.Forbid)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public bool IsButcherStatic()
    {
        var creature = ItemSlot.ItemUnit.ReferencedObject as Creature;
        if (creature == null)
        {
            return false;
        }
        return creature.IsButcherStatic();
    }

    public bool IsNotTransportableGeneral()
    {
        // Ignores the forbid flag; IsNotTransportableWithForbiddenCheck adds that check.
        return IsNotTransportableWeight();
    }

    public bool IsNotTransportableWithForbiddenCheck()
    {
        return IsNotTransportableWeight() || IsNotTransportableForbidden(); //used in forbiddenarea and pickable to deposite itemcontainerstructure
    }

    public void ResetTransparency()
    {
        BUILD_TRANSPARENT_MODE buildTransparentMode = TransparentLayerManager.GetBuildTransparentMode(TerrainBlock);
        var TRANSPARENT_LAYER = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;
        // The item is shown when the roof mode makes roofs visible, or when its block is active
        // and its chunk's y index is at or below the cave layer. For example, with layer 2, a
        // chunk at y 3 stays hidden unless roofs are visible.
        var isVisible = TransparentLayerManager.IsRoofVisible(buildTransparentMode) || (TerrainBlock.IsActive && !(TRANSPARENT_LAYER < TerrainBlock.TerrainChunk3Y.TerrainChunkIndex.y));
        ItemSlot.SetVisible(isVisible);
        ItemSlot.UIIconItemCountPanelScript.IsVisible = isVisible;
    }

    public void LoadSpecialItem(object referencedObject)
    {
        // Attaches the creature or other object after init, registers the container as special and
        // builds its representation again, this time through the creature's move controller path
        // in ItemSlot.
        ItemSlot.ItemUnit.ReferencedObject = referencedObject;
        MainManager.ItemContainerManager.TryAddSpecialItemContainer(this);
        CreateItemOnParent();
    }

    public void CreateItemOnParent()
    {
        ItemSlot.CreateItemAtItemContainer(transform, this);
    }

    public void LoadItemContainer(SaveItemContainer save)
    {
        ItemContainerStatusController.Init(this);
        // The identity is loaded before InitItemContainer so that the owner ID copied to the icon
        // is the saved one.
        NTIdentity = NTIdentityManager.LoadNTIdentiy(save.SaveNTIdentity, this);
        InitItemContainer(SaveItemUnitResource.ConvertTo(save.SaveItemUnit), NTIdentityManager.GetObjectOfType<TerrainBlock>(save.TerrainBlockIndex), save.SaveItemDecayController.TimeStampStart);
        ItemContainerDecayController.Load(save.SaveItemDecayController); //overrides init
    }

    public SaveItemContainer Save()
    {
        var save = new SaveItemContainer();
        save.SaveNTIdentity = NTIdentityManager.ConvertToSaveNTIdentity(NTIdentity);
        save.TerrainBlockIndex = NTIdentityManager.GetTerrainBlockNTID(TerrainBlock);
        save.SaveItemUnit = SaveItemUnitResource.ConvertFrom(ItemSlot.ItemUnit);
        save.SaveItemDecayController = ItemContainerDecayController.Save();
        return save;
    }

    public void ReInitTerrainBlock(TerrainBlock terrainBlock)
    {
        // The old block's flag is cleared before the field is replaced, because afterwards that
        // block can no longer be reached from here.
        TF.SetTerrainBlockBlockedByItem(TF.TerrainBlockTopBlock(TerrainBlock), false);
        TerrainBlock = terrainBlock;
        TF.SetTerrainBlockBlockedByItem(TF.TerrainBlockTopBlock(TerrainBlock), true);
        transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainBlock);
        transform.rotation = Quaternion.identity;
        ItemSlot.RelinkUIIconItemCountPanelScript(transform.position);
        ResetTransparency();
    }

    public void DestroyItemContainer()
    {
        // Destroys the model and the count icon and clears Item and Count; ReferencedObject stays
        // on the unit, because ItemUnitResource.SetNull does not clear it.
        ItemSlot.SetNull();
        TF.SetTerrainBlockBlockedByItem(TF.TerrainBlockTopBlock(TerrainBlock), false);
        RadiationManager.RemoveRadiationSource(RadiationSourceInfo);
        ItemContainerStatusController.IsDestroyed = true;
        // DestroyImmediate removes the GameObject at once rather than at the end of the frame.
        DestroyImmediate(gameObject);

        // ItemSlot is a plain object, so it is still readable after the GameObject is gone; the
        // unit passed here has a null Item.
        AIQuestManager.TryReassignAIQuestItemIconLink(ItemSlot.ItemUnit, null);
    }

    public void SetCount(int count)
    {
        // ItemUnit is a struct field of the ItemSlot object, so this assignment changes the stored
        // copy; the icon is then refreshed to match.
        ItemSlot.ItemUnit.Count = count;
        ItemSlot.UpdateUIIconItemCountPanelScript();
    }

    public void UpdateUI()
    {
        ItemSlot.UpdateUIIconItemCountPanelScript();
    }

    //ZONE
    public void LinkTerrainZoneItemSlot(TerrainZoneItemSlot terrainZoneItemSlot)
    {
        TerrainZoneItemSlot = terrainZoneItemSlot;
        // Runs for both a link and an unlink (null), so a decomposing creature's owner has zone
        // achievements rechecked either way.
        if (IsDecomposing())
        {
            AIAchievementManager.UpdateZoneAchievements(NTIdentity.OwnerID);
        }
        if (TerrainZoneItemSlot != null)
        {
            // Priority is removed only when the container joins a zone slot.
            ItemFunctions.TryRemoveItemContainerPriority(this);
        }
    }

    public void ReLinkTerrainZoneItemSlot(bool isLink, long timeStamp)
    {
        if (IsLinkedToTerrainZoneItemSlot())
        {
            // Points the slot at this container or clears it, depending on isLink; does nothing
            // when unlinked.
            TerrainZoneItemSlot.RelinkNewItemContainer(isLink ? this : null, timeStamp);
        }
    }

    public void SetLockedNT(object referencedObject, bool isLocked, int ownerID)
    {
        ProgressLockInNpcProgress.SetLockedNT(referencedObject, isLocked, ownerID);
    }

    public void TryRecaluclateValidity()
    {
        if (IsLinkedToTerrainZoneItemSlot())
        {
            TerrainZoneItemSlot.RecaluclateValidity();
        }
    }

    public bool IsLinkedToTerrainZoneItemSlot() //used for nonmultilocked tracking. see above
    {
        return TerrainZoneItemSlot != null;
    }

    public bool IsLockedTerrainZoneSlotRequest()
    {
        return ProgressLockInNpcProgress.IsLocked();
    }

    public bool IsLocked()
    {
        // Locked by either source: the progress lock (including a multi-lock) or a request lock on
        // the linked zone slot.
        if (ProgressLockInNpcProgress.IsLocked())
        {
            return true;
        }
        if (IsLinkedToTerrainZoneItemSlot() && TerrainZoneItemSlot.IsLockedItemContainerRequest())
        {
            return true;
        }
        return false;
    }

    public bool IsMultiLocked()
    {
        // A progress lock whose reference is the multi-lock object itself does not count here, so
        // more multi-lock users can still join. Any other progress lock, or a zone request lock,
        // does count.
        if (ProgressLockInNpcProgress.IsLocked() && !(ProgressLockInNpcProgress.GetReferencedObject() is ItemContainerMultiLock))
        {
            return true;
        }
        if (IsLinkedToTerrainZoneItemSlot() && TerrainZoneItemSlot.IsLockedItemContainerRequest())
        {
            return true;
        }
        return false;
    }

    public bool IsAlreadyInMultiLockUse(object referencedObject)
    {
        return ItemContainerMultiLock.ReferencedObjects.Contains(referencedObject);
    }

    public void SetMultiLockedNT(object referencedObject, bool isLocked, int ownerID)
    {
        if (isLocked)
        {
            ItemContainerMultiLock.ReferencedObjects.Add(referencedObject);
        }
        else
        {
            ItemContainerMultiLock.ReferencedObjects.Remove(referencedObject);
        }
        // The shared progress lock follows transitions of the list. It is taken when the first
        // user is added and the count becomes 1, and released when the last is removed. List.Add
        // accepts duplicates, so an object added twice needs two removals; IsAlreadyInMultiLockUse
        // lets callers check first.
        if (ItemContainerMultiLock.ReferencedObjects.Count == 0 && !isLocked)
        {
            ProgressLockInNpcProgress.SetLockedNT(ItemContainerMultiLock, false, ownerID); //referencedobject null to disable multilock
        }
        else if (ItemContainerMultiLock.ReferencedObjects.Count == 1 && isLocked)
        {
            ProgressLockInNpcProgress.SetLockedNT(ItemContainerMultiLock, true, ownerID);
        }
    }

    public int GetCountMultiLock()
    {
        // Units still free for another user; for example, a stack of 3 with 2 registered users
        // leaves 1. The result goes negative if users outnumber the count.
        return ItemSlot.ItemUnit.Count - ItemContainerMultiLock.ReferencedObjects.Count;
    }

    public bool IsUsingMultiLock()
    {
        return ProgressLockInNpcProgress.GetReferencedObject() is ItemContainerMultiLock;
    }

    public bool IsValidOnTerrainZoneItemSlot() //if badly linked
    {
        if (!IsLinkedToTerrainZoneItemSlot())
        {
            return false;
        }
        return TerrainZoneItemSlot.IsItemValidOnTerrainZoneItemSlot;
    }

    public object GetLockObjectTerrainZoneSlotRequest()
    {
        return ProgressLockInNpcProgress.GetReferencedObject();
    }

    public object GetLockedObject()
    {
        // A zone request lock takes precedence over the progress lock when both are held.
        if (IsLinkedToTerrainZoneItemSlot() && TerrainZoneItemSlot.IsLockedItemContainerRequest())
        {
            return TerrainZoneItemSlot.GetLockObjectItemContainerRequest();
        }
        else if (ProgressLockInNpcProgress.IsLocked())
        {
            return ProgressLockInNpcProgress.GetReferencedObject();
        }
        return null;
    }

    //decay
    public void ReCheckDecayStatus(long timeStamp)
    {
        // Skipped unless the scene is loaded or items are being loaded.
        if (!NTSettings.IS_SCENE_LOADED && !NTSettings.IS_LOADING_ITEMS)
        {
            return;
        }
        // Bakes the decay elapsed under the old start time and old status into StatusDecay. This
        // must come before Init, which resets the start time and so sets the elapsed amount to
        // zero.
        ItemSlot.ItemUnit.Status.StatusDecay = GetDecayValueAtTimeStamp(timeStamp);
        ItemContainerDecayController.Init(timeStamp);
        // Runs with zero elapsed time, so the stage chosen is the one matching the StatusDecay
        // just stored.
        ItemContainerDecayController.RecalculateStatus(ItemSlot.ItemUnit, TerrainBlock, IsLinkedToTerrainZoneItemSlot());
    }

    //1 is fully decayed, 0 is being created.
    public float GetFullDecayValue01()
    {
        // Ratio of remaining decay to the item's full decay; for example, 45 remaining of 60 gives
        // 0.75.
        return GetFullDecayValue() / global::ItemContainerDecayController.GetFullDecayValue(ItemSlot.ItemUnit.Item);
    }

    public float GetFullDecayValue()
    {
        return GetDecayValueAtTimeStamp(NTTimeManager.NTTimeGame);
    }

    public float GetDecayValueAtTimeStamp(long timeStamp)
    {
        // Remaining total decay is the stored value minus the time rotted since the timer started;
        // for example, a stored 60 with 15 elapsed gives 45.
        return ItemSlot.ItemUnit.Status.StatusDecay - ItemContainerDecayController.GetValueAtTimeStamp(timeStamp);
    }

    public float GetCurrentDecayValue()
    {
        return GetCurrentDecayValueAtTimeStamp(NTTimeManager.NTTimeGame);
    }

    public float GetCurrentDecayValueAtTimeStamp(long timeStamp)
    {
        return ItemContainerDecayController.GetCurrentDecayValueAtTimeStamp(ItemSlot.ItemUnit, ItemSlot.ItemUnit.Status.StatusDecay, timeStamp);
    }

    public PSIDecaySingleInfo GetCurrentPSIDecayInfo()
    {
        return ItemContainerDecayController.GetCurrentPSIDecayInfoAtTimeStamp(ItemSlot.ItemUnit, NTTimeManager.NTTimeGame);
    }

    public bool IsDecomposing()
    {
        // Any exception while reaching the creature's status controller is reported as not
        // decomposing.
        try
        {
            if (!ItemSlot.ItemUnit.IsSpecialItem())
            {
                return false; //600 AIQuest has keymap quest in it
            }
            if (!(ItemSlot.ItemUnit.ReferencedObject is Creature))
            {
                return false;
            }
            var statuscontroller = Creature.TryGetStatusControllerOfCreature(ItemSlot.ItemUnit.ReferencedObject);
            if (statuscontroller == null)
            {
                return false;
            }
            return statuscontroller.IsDecomposing();
        }
        catch
        {
            return false;
        }
    }

    //destroyALL
    public void DestroyAll()
    {
        // Unlike DestroyItemContainer, this clears only the slot and the radiation source; the
        // block flag, the status controller and the GameObject are left as they are.
        ItemSlot.SetNull();
        RadiationManager.RemoveRadiationSource(RadiationSourceInfo);
        Log.Writeln("DESTROY ALL ITEMCONTAINER");
    }
}

public class ItemContainerDestroyStruct
{
    public List<ItemContainer> ItemContainers = new List<ItemContainer>();
    public int RemoveCount;
}

public class ItemContainerSpawnStruct
{
    public ItemUnitResource ItemUnitResource;
    public TerrainBlock TerrainBlock;
}

/// <summary>
/// ItemContainer reads only ReferencedObjects, which holds each current user of a multi-locked
/// container.
/// </summary>
public class ItemContainerMultiLock
{
    public List<object> ReferencedObjects = new List<object>();
    public List<int> Values = new List<int>();
    public int FinalValue;

    public List<object> GetMultiLockedListCopy()
    {
        // Returns a copy so that callers can iterate while users are added or removed.
        return new List<object>(ReferencedObjects);
    }
}
