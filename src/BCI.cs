/*
 * Holds the item slots of one build component and keeps their contents in step across the network,
 * in saves and on destruction. Server-side add and remove methods build a message, apply it
 * locally, then send it to clients, which apply the same message through the client methods.
 * Messages marked special go to a disposal component instead of touching the slots. Init must run
 * before use so every slot knows its component, and loading a save fills slots by index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class BCI
{
    public BuildComponent BuildComponent;

    [SerializeField]
    public List<BCItemSlot> BCItemSlots;
    
    /// <summary>
    /// A value of -2 means items spilled on destruction go to the component's owner; any other
    /// value names the owner to use instead.
    /// </summary>
    public int DestroyOwnerIDSpecial = -2;

    public void Init(BuildComponent buildComponent)
    {
        this.BuildComponent = buildComponent;
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            itemSlot.Init(buildComponent);
        }
    }

    public SaveBCI Save()
    {
        SaveBCI save = new SaveBCI();
        // The save has one entry per slot in slot order, so entry i maps back to slot i in Load.
        for (int i = 0; i < BCItemSlots.Count; i++)
        {
            save.SaveItemSlots.Add(SaveItemUnitResource.ConvertFrom(BCItemSlots[i].ItemUnit));
        }
        return save;
    }

    public void LoadSpecialItem(int id, object referencedObject)
    {
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            // After loading, a special item's referenced object holds a numeric ID until the real
            // object exists; this swaps the ID for the object and rebuilds the slot's visual.
            if (itemSlot.ItemUnit.ReferencedObject != null &&
                (int)itemSlot.ItemUnit.ReferencedObject == id)
            {
                itemSlot.ItemUnit.ReferencedObject = referencedObject;
                itemSlot.CreateItemAtParent();
            }
        }
    }

    public void Load(SaveBCI save)
    {
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            // Every slot is emptied first, so any slot with no saved entry ends up empty.
            itemSlot.SetNull();
        }
        for (int i = 0; i < save.SaveItemSlots.Count; i++)
        {
            BCItemSlots[i].SetNull();
            ItemUnitResource itemUnit = SaveItemUnitResource.ConvertTo(save.SaveItemSlots[i]);
            if (!itemUnit.IsNull())
            {
                // New items take the component's current visibility, so hidden components stay
                // hidden.
                BCItemSlots[i].AddAndSet(itemUnit, BuildComponent.BuildComponentTransparentConroller.IsVisible);
            }
        }
    }

    public void SetVisible(bool isVisible)
    {
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            itemSlot.SetVisible(isVisible);
        }
    }

    public void NTAddItemServer(int index, ref ItemUnitResource itemUnit)
    {
        NTS_BuildComponentAddItem nts = new NTS_BuildComponentAddItem() {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDBuildComponent = BuildComponent.NTIdentity.ID,
            NTS_BuildComponentItemSlot = new NTS_BuildComponentItemSlot()
            {
                Index = index,
                NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(itemUnit),
            },
        };

        // The server applies the change to itself before sending, so its own state already matches
        // the message that clients receive.
        NTAddItem(nts);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentAddItem(nts);
    }

    public void NTAddItemSpecialServer(int index, ref ItemUnitResource itemUnit)
    {
        NTS_BuildComponentAddItem nts = new NTS_BuildComponentAddItem()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDBuildComponent = BuildComponent.NTIdentity.ID,
            IsSpecial = true,
            NTS_BuildComponentItemSlot = new NTS_BuildComponentItemSlot()
            {
                Index = index,
                NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(itemUnit),
            },
        };

        NTAddItemSpecial(nts);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentAddItem(nts);
    }

    public void NTAddItemClient(NTS_BuildComponentAddItem nts)
    {
        if (nts.IsSpecial)
        {
            NTAddItemSpecial(nts);
        }
        else
        {
            NTAddItem(nts);
        }
    }

    /// <summary>
    /// This guards indices that arrive in network messages and rejects any outside the slot list.
    /// </summary>
    private bool IsSlotIndexInRange(int index)
    {
        return BCItemSlots != null && index >= 0 && index < BCItemSlots.Count;
    }

    private void NTAddItem(NTS_BuildComponentAddItem nts)
    {
        if (nts.NTS_BuildComponentItemSlot == null || !IsSlotIndexInRange(nts.NTS_BuildComponentItemSlot.Index))
            return;

        // A slot holding a different item is cleared first; only the server spawns the old
        // contents into the world, so every peer ends with an empty slot but the items appear only
        // once.
        if (!BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].IsNull() && BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].ItemUnit.Item.PSIItem.ID != nts.NTS_BuildComponentItemSlot.NTS_ItemUnit.ItemID)
        {
            if (NTSettings.IsServer())
            {
                ItemCreator.TrySpawnItemUnitServer(BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].ItemUnit, BuildComponent.TerrainBlock, BuildComponent.NTIdentity.OwnerID);
            }
            BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].SetNull();
        }

        // A special item already in the slot is also spilled and cleared, so the new unit never
        // stacks onto it.
        if (BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].ItemUnit.IsSpecialItem())
        {
            if (NTSettings.IsServer())
            {
                ItemCreator.TrySpawnItemUnitServer(BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].ItemUnit, BuildComponent.TerrainBlock, BuildComponent.NTIdentity.OwnerID);
            }
            BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].SetNull();
        }

        // AddAndSet then stacks or places the unit: 3 of item A plus an incoming 2 of A gives 5,
        // while an incoming B first spills A and leaves 2 of B.
        BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].AddAndSet(NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit), BuildComponent.BuildComponentTransparentConroller.IsVisible);

        BuildComponent.OnAddItem(NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit));

        PlayerBuildComponentController.TryReInitBuildComponent(BuildComponent);
    }

    private void NTAddItemSpecial(NTS_BuildComponentAddItem nts)
    {
        if (BuildComponent is BuildComponentDisposal)
        {
            ((BuildComponentDisposal)BuildComponent).NT_AddItem(nts);
        }
    }

    public ItemUnitResource GetSpecialItemUnit(int creatureID)
    {
        foreach (BCItemSlot bcis in BCItemSlots)
        {
            if (bcis.IsNull())
                continue;

            if (bcis.ItemUnit.IsSpecialItem())
            {
                // Creatures are matched by network identity ID, and when none matches the result
                // is the null item unit.
                if (bcis.ItemUnit.ReferencedObject is Creature && ((Creature)bcis.ItemUnit.ReferencedObject).NTIdentity.ID == creatureID)
                {
                    return bcis.ItemUnit;
                }
            }
        }

        return ItemUnitResource.Null();
    }

    public void NTRemoveItemServer(int index, ref ItemUnitResource itemUnit)
    {
        // The unit to send is recomputed from the request and the slot's current contents, and the
        // caller sees that value through the ref parameter.
        itemUnit = IF.GetItemUnitWithCount(ref itemUnit, BCItemSlots[index].ItemUnit);

        NTS_BuildComponentRemoveItem nts = new NTS_BuildComponentRemoveItem()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDBuildComponent = BuildComponent.NTIdentity.ID,
            NTS_BuildComponentItemSlot = new NTS_BuildComponentItemSlot()
            {
                Index = index,
                NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(itemUnit),
            },
        };

        NTRemoveItem(nts);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentRemoveItem(nts);
    }

    public void NTRemoveItemSpecialServer(int index, ref ItemUnitResource itemUnit, long timeStamp)
    {
        if (BuildComponent is BuildComponentDisposal)
        {
            // A disposal component supplies the unit from its own state for this index and time
            // stamp, but the message still carries the current game time.
            itemUnit = ((BuildComponentDisposal)BuildComponent).GetItemUnitDisposalAt(index, timeStamp);
        }
        else
        {
            itemUnit = IF.GetItemUnitWithCount(ref itemUnit, BCItemSlots[index].ItemUnit);
        }

        NTS_BuildComponentRemoveItem nts = new NTS_BuildComponentRemoveItem()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDBuildComponent = BuildComponent.NTIdentity.ID,
            IsSpecial = true,
            NTS_BuildComponentItemSlot = new NTS_BuildComponentItemSlot()
            {
                Index = index,
                NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(itemUnit),
            },
        };

        NTRemoveItemSpecial(nts);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentRemoveItem(nts);
    }

    public void NTRemoveItemClient(NTS_BuildComponentRemoveItem nts)
    {
        if (nts.IsSpecial)
        {
            NTRemoveItemSpecial(nts);
        }
        else
        {
            NTRemoveItem(nts);
        }
    }

    private void NTRemoveItem(NTS_BuildComponentRemoveItem nts)
    {
        if (nts.NTS_BuildComponentItemSlot == null || !IsSlotIndexInRange(nts.NTS_BuildComponentItemSlot.Index))
            return;

        // The message's count is subtracted from the slot, which becomes empty when the count
        // reaches zero.
        BCItemSlots[nts.NTS_BuildComponentItemSlot.Index].RemoveAndSet(NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit));

        BuildComponent.OnRemoveItem(NTS_ItemUnitResource.ConvertTo(nts.NTS_BuildComponentItemSlot.NTS_ItemUnit), nts.TimeStamp);

        PlayerBuildComponentController.TryReInitBuildComponent(BuildComponent);
    }

    public void NTRemoveItemFromOtherwhere(int slotindex, int removeCount, long timeStamp)
    {
        // This is a local-only removal: it builds a unit of the slot's current item with the given
        // count and removes it without sending a message.
        ItemUnitResource removeItemUnit = ItemUnitResource.NewItemUnitResource(BCItemSlots[slotindex].ItemUnit.Item, removeCount, null);
        BCItemSlots[slotindex].RemoveAndSet(removeItemUnit);

        BuildComponent.OnRemoveItem(removeItemUnit, timeStamp);

        PlayerBuildComponentController.TryReInitBuildComponent(BuildComponent);
    }

    private void NTRemoveItemSpecial(NTS_BuildComponentRemoveItem nts)
    {
        if (BuildComponent is BuildComponentDisposal)
        {
            ((BuildComponentDisposal)BuildComponent).NT_RemoveItem(nts);
        }
    }

    public void DestroyBCI()
    {
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            if (!itemSlot.IsNull())
            {
                // Contents are queued for spawning, but the slots themselves are not cleared here.
                BuildStructureManager.AddItemUnitSpawn(itemSlot.ItemUnit, BuildComponent.TerrainBlock,
                    DestroyOwnerIDSpecial == -2 ? BuildComponent.NTIdentity.OwnerID : DestroyOwnerIDSpecial);
            }
        }
    }

    public Creature GetCreatureOnFirstSlot()
    {
        // Returns the first slot in list order that holds a creature special item, which need not
        // be slot 0, or null when there is none.
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            if(!itemSlot.IsNull() && 
                itemSlot.ItemUnit.IsSpecialItem() &&
                itemSlot.ItemUnit.ReferencedObject is Creature)
            {
                return (Creature)itemSlot.ItemUnit.ReferencedObject;
            }
        }
        return null;
    }

    public Vector3 GetPositionOnFirstSlot()
    {
        foreach (BCItemSlot itemSlot in BCItemSlots)
        {
            if(!itemSlot.IsNull())
            {
                // Returns the anchor position of the first non-empty slot, or Vector3.zero when
                // every slot is empty.
                return itemSlot.Transform.position;
            }
        }
        return Vector3.zero;
    }

    public int GetValidItemCountOfItem(Item item)
    {
        for (int i = 0; i < BCItemSlots.Count; i++)
        {
            // Only the first slot holding this item counts; later slots with the same item are
            // ignored, and 0 is returned when none match.
            if(BCItemSlots[i].ItemUnit.Item == item)
            {
                return BCItemSlots[i].ItemUnit.Count;
            }
        }

        return 0;
    }
}
