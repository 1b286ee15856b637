/*
 * Value type that moves an item stack through slots, containers and saves. It holds the item
 * definition, a count, a StatusX block with decay, transport flag and quality, and an optional
 * runtime object that marks it special. As a struct it is copied on assignment, so changes only
 * persist when made through the field that owns it.
 */
using System;
using UnityEngine;

public struct ItemUnitResource
{
    public const int SI_STATUS = 0;
    public const int SI_FUELROD = 1;
    public ItemResource Item;
    public int Count;
    public ItemUnitResource.StatusX Status;
    public object ReferencedObject;  //NOT serialized or saved or anything. may request lock purpose from terrainzoneitemslot. assigned when special item or npc is created

    public void SetNull()
    {
        // Clears only Item and Count; ReferencedObject and Status keep their values.
        Item = null;
        Count = 0;
    }

    public bool IsNullOrZero()
    {
        return IsNull() || IsZero();
    }

    public bool IsNull()
    {
        return Item == null;
    }

    public bool IsZero()
    {
        return Count <= 0;
    }

    public bool IsMax()
    {
        return Count >= Item.PSIResource.MaxPerSlot;
    }

    public void SetNullWhenZero()
    {
        // A zero or negative count empties the unit.
        if (IsZero())
        {
            SetNull();
        }
    }

    public int GetNpcMaxCount()
    {
        return Count > Item.PSIResource.MaxPerSlot ? Item.PSIResource.MaxPerSlot : Count;
    }

    public bool IsSpecialItem()
    {
        return ReferencedObject != null;
    }

    public bool IsForbid()
    {
        // Forbid and Priority are values of the same TransportType byte, so a unit can be only one
        // of them.
        return Status.TransportType == (byte)ItemStatusTransportType.Forbid;
    }

    public bool IsPriority()
    {
        return Status.TransportType == (byte)ItemStatusTransportType.Priority;
    }

    public static ItemUnitResource Null()
    {
        return new ItemUnitResource
        {
            Item = null,
        };
    }

    public static string GetNameOfItemUnit(ItemUnitResource itemUnit)
    {
        if (itemUnit.IsSpecialItem())
        {
            return Creature.TryGetNemeOfCreature(itemUnit.ReferencedObject);
        }
        else if (itemUnit.Item != null)
        {
            return itemUnit.Item.PSIItem.Title;
        }
        else
        {
            return "Unknown";
        }
    }

    public string GetMsgString()
    {
        if (IsSpecialItem())
        {
            return Creature.TryGetNemeOfCreature(ReferencedObject);
        }
        else if (Item != null)
        {
            return Item.PSIItem.Title + " (" + Count + ")";
        }
        else
        {
            return "Unknown";
        }
    }


    public string GetMsgStringWithOutCount()
    {
        if (IsSpecialItem())
        {
            return Creature.TryGetNemeOfCreature(ReferencedObject);
        }
        else if (Item != null)
        {
            return Item.PSIItem.Title;
        }
        else
        {
            return "Unknown";
        }
    }

    public string GetName()
    {
        if (Item != null)
        {
            return Item.PSIItem.Title;
        }
        else
        {
            return "Unknown";
        }
    }

    public static ItemUnitResource NewItemUnitResource(ItemResource item, int count, object referencedObject = null, StatusX status = new StatusX())
    {
        var itemUnit = new ItemUnitResource()
        {
            Item = item,
            Count = count,
            ReferencedObject = referencedObject,
            Status = status,
        };

        // A StatusDecay of 0 is treated as unset: the full decay is filled in, for example 60 for
        // stages of 10, 20 and 30, and Status2 becomes 1.
        if (status.StatusDecay == 0)
        {
            itemUnit.Status.StatusDecay = ItemContainerDecayController.GetFullDecayValue(item);
            itemUnit.Status.Status2 = 1f;
        }
        else
        {
            itemUnit.Status = status;
        }
        return itemUnit;
    }

    public bool IsDecomposing()
    {
        if (ReferencedObject == null)
        {
            return false;
        }
        if (!(ReferencedObject is Creature))
        {
            return false;
        }
        var statuscontroller = Creature.TryGetStatusControllerOfCreature(ReferencedObject);
        return statuscontroller.IsDecomposing();
    }

    [System.Serializable]
    public struct StatusX
    {
        /// <summary>
        /// Remaining decay time, counted down by the container's decay controller while the item
        /// rots.
        /// </summary>
        public float StatusDecay; //decay in seconds
        public float Status2; //unused
        public byte TransportType;
        public byte Quality;

        public byte RelatedControllerType;
        public int RelatedControllerTypeID;
    }
}
