/*
 * Tracks the ammunition loaded into a weapon in one of two modes. ITEM keeps a plain count in
 * ItemUnitAmmo. FUEL stores a level at a start stamp and works out the live level as elapsed
 * seconds times a per-second loss rate, clamped to maxCount. ReInitItem or ReInitFuel picks the
 * mode, while EquipAmmo and SetFuelUseActive change the stored level. Each fuel read works the
 * level out again from NTTimeGame.
 */
using UnityEngine;

[System.Serializable]
public class AmmoUseController
{
    public ItemUnitResource ItemUnitAmmo = new ItemUnitResource();
    public ItemWeaponRangeFlamethrower ItemWeaponFuel;

    /// <summary>
    /// Left unset, this is ITEM, the enum's first member.
    /// </summary>
    public TYPE Type;
    /// <summary>
    /// In milliseconds, since GetActiveUsedUnits divides the difference by 1000 to get seconds.
    /// </summary>
    private long timeStampStartFuel;
    private bool isActiveFuel;

    /// <summary>
    /// Fuel cap, which EquipAmmo resets to 10 before looking up the ammo entry.
    /// </summary>
    private float maxCount = 10;
    /// <summary>
    /// Fuel level as of timeStampStartFuel, not the live level; read it through
    /// GetCurrentUnitsAtTimeStamp.
    /// </summary>
    private float currentUnitsFuel;
    private float itemLossPerSecond;

    public void ReInitItem()
    {
        Type = TYPE.ITEM;
    }

    public void ReInitFuel(ItemWeaponRangeFlamethrower item)
    {
        Type = TYPE.FUEL;
        ItemWeaponFuel = item;
        itemLossPerSecond = ItemWeaponFuel.PSIWeaponFlamethrowerInfo.ItemLossPerSecond;
    }

    #region Save	
    public void Load(SaveAmmoUseController save)
    {
        ItemUnitAmmo = SaveItemUnitResource.ConvertTo(save.SaveItemUnitAmmo);
        // -1 in the save stands for no flamethrower, mirroring Save.
        ItemWeaponFuel = save.ItemWeaponFuel == -1 ? null : ItemDataBase.GetItemByID<ItemWeaponRangeFlamethrower>(save.ItemWeaponFuel);
        Type = save.Type;

        timeStampStartFuel = save.TimeStampStartFuel;
        isActiveFuel = save.IsActiveFuel;
        currentUnitsFuel = save.CurrentUnitsFuel;
        itemLossPerSecond = save.ItemLossPerSecond;
        maxCount = save.MaxCount;
    }

    public SaveAmmoUseController Save()
    {
        var ret = new SaveAmmoUseController()
        {
            SaveItemUnitAmmo = SaveItemUnitResource.ConvertFrom(ItemUnitAmmo),
            ItemWeaponFuel = ItemWeaponFuel == null ? -1 : ItemWeaponFuel.PSIItem.ID,
            Type = Type,
            TimeStampStartFuel = timeStampStartFuel,
            IsActiveFuel = isActiveFuel,
            CurrentUnitsFuel = currentUnitsFuel,
            ItemLossPerSecond = itemLossPerSecond,
            MaxCount = maxCount,
        };

        return ret;
    }
    #endregion

    public void RemoveAmmoTypeItem(int count)
    {
        ItemUnitAmmo.Count -= count;
        ItemUnitAmmo.SetNullWhenZero();
    }

    #region ItemEquipment
    public void EquipAmmo(ItemUnitResource itemUnit, long timeStamp)
    {
        if (Type == TYPE.ITEM)
        {
            ItemUnitAmmo.Item = itemUnit.Item;
            ItemUnitAmmo.Count += itemUnit.Count;
            ItemUnitAmmo.Status = itemUnit.Status;
        }
        else if (Type == TYPE.FUEL)
        {
            // Fuel not listed in the weapon's AmmoItems keeps this default cap; when several
            // entries match, the last one wins.
            maxCount = 10;
            if (ItemWeaponFuel != null)
            {
                foreach (var t in ItemWeaponFuel.PSIWeaponAmmoItemsInfo.AmmoItems)
                {
                    if (itemUnit.Item == t.Item)
                    {
                        maxCount = t.Count;
                    }
                }
            }
            ItemUnitAmmo.Item = itemUnit.Item;
            // The drain so far is applied first, so adding fuel while firing does not bring back
            // what was spent. timeStampStartFuel is then moved to timeStamp.
            currentUnitsFuel = GetCurrentUnitsAtTimeStamp(timeStamp);
            timeStampStartFuel = timeStamp;
            // Example: 6 units left plus 7 equipped under maxCount 10 gives 13, clamped to 10.
            currentUnitsFuel = Mathf.Clamp(currentUnitsFuel + itemUnit.Count, 0, maxCount);
            ItemUnitAmmo.Status = itemUnit.Status;
        }
    }

    public void UnequipAmmo()
    {
        ItemUnitAmmo.SetNull();
        currentUnitsFuel = 0;
    }
    #endregion

    #region UI
    public bool IsNull()
    {
        return ItemUnitAmmo.IsNull();
    }

    public Sprite GetSprite()
    {
        return IsNull() ? null : ItemUnitAmmo.Item.PSIItem.ItemSprite;
    }

    public string GetCountAsString()
    {
        if (Type == TYPE.ITEM)
        {
            return ItemUnitAmmo.Count.ToString();
        }
        if (Type == TYPE.FUEL)
        {
            // Fuel shows at most one decimal, e.g. 6.5 as "6.5" and 6.0 as "6".
            return GetCurrentUnitsAtTimeStamp(NTTimeManager.NTTimeGame).ToString("0.#");
        }
        return string.Empty;
    }

    public ItemUnitResource GetItemUnitAmmo()
    {
        if (Type == TYPE.ITEM)
        {
            return ItemUnitAmmo;
        }
        if (Type == TYPE.FUEL)
        {
            var ret = ItemUnitAmmo;
            // The fuel level is truncated to whole units for Count, e.g. 6.9 becomes 6.
            ret.Count = (int)GetCurrentUnitsAtTimeStamp(NTTimeManager.NTTimeGame);
            return ret;
        }
        return ItemUnitAmmo;
    }

    public int GetCurrentCount()
    {
        if (Type == TYPE.ITEM)
        {
            return ItemUnitAmmo.Count;
        }
        if (Type == TYPE.FUEL)
        {
            return (int)GetCurrentUnitsAtTimeStamp(NTTimeManager.NTTimeGame);
        }
        return 0;
    }

    public Item GetAmmoItem()
    {
        return ItemUnitAmmo.Item;
    }

    public bool IsAmmoEmpty()
    {
        if (Type == TYPE.ITEM)
        {
            return ItemUnitAmmo.IsNull();
        }
        if (Type == TYPE.FUEL)
        {
            // An exact comparison works because the clamp yields exactly 0 once drain reaches the
            // stored level.
            return GetCurrentUnitsAtTimeStamp(NTTimeManager.NTTimeGame) == 0;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Stopping folds the drain so far into currentUnitsFuel and clears the ammo unit when nothing
    /// is left. Starting only moves the stamp, so drain counts from timeStamp.
    /// </summary>
    public void SetFuelUseActive(long timeStamp, bool isActive)
    {
        if (!isActive)
        {
            currentUnitsFuel = GetCurrentUnitsAtTimeStamp(timeStamp);
            if (currentUnitsFuel == 0)
            {
                ItemUnitAmmo.SetNull();
            }
        }
        isActiveFuel = isActive;
        timeStampStartFuel = timeStamp;
    }

    private float GetCurrentUnitsAtTimeStamp(long timeStamp)
    {
        // Example: 8 units stored, 0.5 per second, active for 4000 ms gives 8 - 2 = 6; after 20000
        // ms it would be -2, clamped to 0.
        return Mathf.Clamp(currentUnitsFuel - GetActiveUsedUnits(timeStamp), 0, maxCount);
    }
    private float GetActiveUsedUnits(long timeStamp)
    {
        // Inactive fuel never drains, however old the stamp is.
        if (!isActiveFuel)
        {
            return 0;
        }
        var startTimeMili = timeStamp - timeStampStartFuel;
        return ((float)startTimeMili / 1000f) * itemLossPerSecond;
    }

    public enum TYPE
    {
        ITEM,
        FUEL,
    }
}
