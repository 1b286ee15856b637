/*
 * Plain value type for an item stack or, when ReferencedObject is set, a special item such as a
 * creature; it also carries health and an infection factor.
 */
using UnityEngine;

public struct ItemUnit
{
    public ItemResource Item;
    public object ReferencedObject;
    public int Count;
    public float CurrentHealth;
    public float CurrentInfectionFactor; //0-1

    public void SetNull()
    {
        Item = null;
        ReferencedObject = null;
        Count = 0;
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

    public bool IsSpecialItem()
    {
        return ReferencedObject != null;
    }

    public bool IsInfected()
    {
        // Infected only at exactly 1; any lower factor counts as not infected.
        return !IsNull() && CurrentInfectionFactor == 1f;
    }

    public int GetNpcMaxCount()
    {
        // Caps at the slot maximum; for example, a count of 25 with a maximum of 20 gives 20.
        return Count > Item.PSIResource.MaxPerSlot ? Item.PSIResource.MaxPerSlot : Count;
    }

    public static string GetNameOfItemUnit(ItemUnit itemUnit)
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
}
