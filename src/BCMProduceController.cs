using System;

/// <summary>
/// Produce module: the component makes an item over time (ProduceTime per piece) up to MaxCount;
/// the pieces made wait there until they are looted.
/// </summary>
public class BCMProduceController
{
    public enum TYPE { NORMAL, ANIMAL, PLANT }

    public TYPE Type;
    public int ItemID;
    public int MaxCount;
    public float ProduceTime;
    public float LootTime;
    public float ThresholdTriggerLootFactor;

    public int CurrentCount;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives NORMAL.
    /// </summary>
    public static TYPE GetTypeOfKey(string key)
    {
        try
        {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch
        {
            return TYPE.NORMAL;
        }
    }

    public void Init(PSIProduceInfo info)
    {
        this.Type = info.Type;
        this.ItemID = info.ItemID;
        this.MaxCount = info.MaxCount;
        this.ProduceTime = info.ProduceTime;
        this.LootTime = info.LootTime;
        this.ThresholdTriggerLootFactor = info.ThresholdTriggerLootFactor;
        this.CurrentCount = 0;
    }

    /// <summary>
    /// The pieces made so far as an item unit; a null unit when the item is unknown.
    /// </summary>
    public ItemUnitResource GetItemUnit()
    {
        ItemResource item = ItemDataBase.GetItemByID(this.ItemID) as ItemResource;
        if (item == null)
        {
            return ItemUnitResource.Null();
        }
        return ItemUnitResource.NewItemUnitResource(item, this.CurrentCount);
    }
}
