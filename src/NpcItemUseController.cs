/*
 * Manages what an Npc carries and wields: a transported item unit with its spawned model, a main
 * slot for melee or ranged weapons, a block slot, plus ammo and supply-bag state. EquipWeapon
 * routes by item class to a slot routine that first unequips conflicting slots. EquipWeaponBase
 * then spawns the model, initialises its EquipmentBase, adds weapon attributes and sets animation
 * and combat info. Most changes end in GeneralEquipAction to refresh dependent systems. Init must
 * run first, because almost every method goes through Npc.
 */
using UnityEngine;

public class NpcItemUseController : MonoBehaviour
{
    public ItemUnitResource ItemUnitTransport = new ItemUnitResource();
    public ItemUnitResource ItemUnitWeapon = new ItemUnitResource();
    public ItemUnitResource ItemUnitWeaponBlock = new ItemUnitResource();
    public AmmoUseController AmmoUseController = new AmmoUseController();
    public SupplyBagController SupplyBagController = new SupplyBagController();
    /// <summary>
    /// Registered with RadiationManager while the carried item is a valid radiation source, and
    /// removed once nothing is carried; see TryRadiationSourceAction.
    /// </summary>
    public RadiationSourceInfo radiationSourceinfoTransport = new RadiationSourceInfo();

    public ItemHolder ItemHolderTransport;

    public ItemHolder ItemHolderWeapon;
    /// <summary>
    /// Component on ItemHolderWeapon.GOItem, set by EquipWeaponBase and nulled by the unequip
    /// methods; null means no main weapon.
    /// </summary>
    public EquipmentBase EquipmentBaseWeapon;

    public ItemHolder ItemHolderBlock;
    /// <summary>
    /// Same pairing for the block slot with ItemUnitWeaponBlock and ItemHolderBlock.
    /// </summary>
    public EquipmentBase EquipmentBaseBlock;

    /// <summary>
    /// Filled alongside the main weapon when a model is spawned for it, and destroyed with it.
    /// </summary>
    public ItemHolder ItemHolderSpecial;
    public ItemHolder ItemHolderTool;

    private bool isWFSVWeapon;
    private bool isWFSVBlock;

    /// <summary>
    /// Combined with the Npc's visibility in SetVisibile, so false hides the carried item even
    /// while the Npc is shown.
    /// </summary>
    public bool IsItemHolderVisible = true;
    /// <summary>
    /// Counts only while something is carried, as IsTransportPriorityItem checks; Clear resets it.
    /// </summary>
    public bool IsHoldPriorityItem;

    public Npc Npc { get; private set; }

    public bool IsWFSVWeapon()
    {
        return isWFSVWeapon;
    }

    public bool IsWFSVBlock()
    {
        return isWFSVBlock;
    }

    public void SetWFSVWeapon(bool value)
    {
        isWFSVWeapon = value;
    }

    public void SetWFSVBlock(bool value)
    {
        isWFSVBlock = value;
    }

    public void Init(Npc npc)
    {
        Npc = npc;
    }

    /// <summary>
    /// Rebuilds state in a fixed order. The transport model comes first, then both weapon slots go
    /// through EquipWeapon so each lands where its item class puts it. Ammo follows, then the
    /// controller matching the spawned weapon's type.
    /// </summary>
    public void Load(SaveNpcItemUseController save)
    {
        if (!save.SaveItemUnitTransport.IsNull)
        {
            ItemUnitTransport = SaveItemUnitResource.ConvertTo(save.SaveItemUnitTransport);
            ItemHolderTransport.GOItem = ItemCreator.TrySpawnItemUnitOnTransportHolder(ItemUnitTransport, ItemHolderTransport.Transform, Npc);
        }

        if (!save.SaveItemUnitWeapon0.IsNull)
        {
            EquipWeapon(SaveItemUnitResource.ConvertTo(save.SaveItemUnitWeapon0), NTTimeManager.NTTimeGame);
        }

        if (!save.SaveItemUnitWeapon1.IsNull)
        {
            EquipWeapon(SaveItemUnitResource.ConvertTo(save.SaveItemUnitWeapon1), NTTimeManager.NTTimeGame);
        }

        // Must follow the equips: equipping a flamethrower or rocket launcher resets the ammo
        // mode, and this restores the saved values over it.
        AmmoUseController.Load(save.SaveAmmoUseController);
        SupplyBagController.Load(save.SaveSupplyBagController);

        // EquipmentBaseWeapon exists only after the equips above, so controller state loads last.
        if (EquipmentBaseWeapon is WeaponControllerBow)
        {
            ((WeaponControllerBow)EquipmentBaseWeapon).Load(save.SaveWeaponBowController);
        }
        if (EquipmentBaseWeapon is WeaponControllerPistol)
        {
            ((WeaponControllerPistol)EquipmentBaseWeapon).Load(save.SaveWeaponGunController);
        }
        if (EquipmentBaseWeapon is WeaponControllerRocketLauncher)
        {
            ((WeaponControllerRocketLauncher)EquipmentBaseWeapon).Load(save.SaveWeaponRPGController);
        }

        // Shows the loaded aiming state of the weapon on the name panel.
        if (EquipmentBaseWeapon != null)
        {
            Npc.UIIconNpcNamePanelScript.SetAimingActive(EquipmentBaseWeapon.IsAiming);
        }

        IsItemHolderVisible = save.IsItemHolderVisible;
        IsHoldPriorityItem = save.IsHoldPriorityItem;
    }

    /// <summary>
    /// Weapon0 is the main slot and Weapon1 the block slot. Only the controller record matching the
    /// main weapon's type is filled; the others are left unset.
    /// </summary>
    public SaveNpcItemUseController Save()
    {
        SaveNpcItemUseController ret = new SaveNpcItemUseController()
        {
            SaveItemUnitTransport = SaveItemUnitResource.ConvertFrom(ItemUnitTransport),
            SaveItemUnitWeapon0 = SaveItemUnitResource.ConvertFrom(ItemUnitWeapon),
            SaveItemUnitWeapon1 = SaveItemUnitResource.ConvertFrom(ItemUnitWeaponBlock),
            SaveAmmoUseController = AmmoUseController.Save(),
            SaveSupplyBagController = SupplyBagController.Save(),
            IsItemHolderVisible = IsItemHolderVisible,
            IsHoldPriorityItem = IsHoldPriorityItem
        };

        if (EquipmentBaseWeapon is WeaponControllerBow)
        {
            ret.SaveWeaponBowController = ((WeaponControllerBow)EquipmentBaseWeapon).Save();
        }
        else if (EquipmentBaseWeapon is WeaponControllerPistol)
        {
            ret.SaveWeaponGunController = ((WeaponControllerPistol)EquipmentBaseWeapon).Save();
        }
        else if (EquipmentBaseWeapon is WeaponControllerRocketLauncher)
        {
            ret.SaveWeaponRPGController = ((WeaponControllerRocketLauncher)EquipmentBaseWeapon).Save();
        }

        return ret;
    }

    /// <summary>
    /// Looks in the main weapon's attribute list first, then the block's, comparing with ==.
    /// Returns the first equipment holding n, or null when neither slot does.
    /// </summary>
    public ItemEquipment GetItemOfAttributeInfo(NpcAttributeInfo n)
    {
        if (EquipmentBaseWeapon != null)
        {
            for (int i = 0; i < EquipmentBaseWeapon.ItemEquipment.PSIEquipment.NpcAttributeInfos.Count; i++)
            {
                if (n == EquipmentBaseWeapon.ItemEquipment.PSIEquipment.NpcAttributeInfos[i])
                {
                    return EquipmentBaseWeapon.ItemEquipment;
                }
            }
        }
        if (EquipmentBaseBlock != null)
        {
            for (int i = 0; i < EquipmentBaseBlock.ItemEquipment.PSIEquipment.NpcAttributeInfos.Count; i++)
            {
                if (n == EquipmentBaseBlock.ItemEquipment.PSIEquipment.NpcAttributeInfos[i])
                {
                    return EquipmentBaseBlock.ItemEquipment;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The block is armed even without a main weapon; the early return only skips the main weapon.
    /// </summary>
    public void SetWeaponArmed(bool isArmed)
    {
        Npc.NpcAnimationController.SetModeWeaponArmed00(isArmed);
        Npc.NpcLookController.ResetLookController();
        if (EquipmentBaseBlock != null)
        {
            EquipmentBaseBlock.SetArmed(isArmed);
        }
        if (EquipmentBaseWeapon == null)
        {
            return;
        }
        EquipmentBaseWeapon.SetArmed(isArmed);
    }

    /// <summary>
    /// The combat flag and name panel follow isAiming for any loadout, but this method only ever
    /// switches the animation aim mode off. ReInitAiming receives timeStamp and seed before
    /// SetAiming applies the state.
    /// </summary>
    public void SetAimingAtTimeStamp(bool isAiming, long timeStamp, int seed)
    {
        Npc.CreatureCombatController.IsAiming = isAiming;
        Npc.UIIconNpcNamePanelScript.SetAimingActive(isAiming);
        if (!isAiming)
        {
            Npc.NpcAnimationController.SetModeWeaponAim00(isAiming);
        }
        if (EquipmentBaseWeapon == null)
        {
            return;
        }
        EquipmentBaseWeapon.ReInitAiming(isAiming, timeStamp, seed);
        EquipmentBaseWeapon.SetAiming(isAiming);
    }

    public void SetAllSpeeds()
    {
        if (EquipmentBaseWeapon != null)
        {
            EquipmentBaseWeapon.SetAllSpeeds();
        }
        if (EquipmentBaseBlock != null)
        {
            EquipmentBaseBlock.SetAllSpeeds();
        }
    }

    #region Ammo
    /// <summary>
    /// The ammo unit is read before and after the change so the weapon receives both the old and
    /// the new loadout; with no main weapon only AmmoUseController changes.
    /// </summary>
    public void EquipAmmo(ItemUnitResource itemUnit, long timeStamp)
    {
        ItemUnitResource unitOld = AmmoUseController.GetItemUnitAmmo();

        AmmoUseController.EquipAmmo(itemUnit, timeStamp);

        ItemUnitResource unitNew = AmmoUseController.GetItemUnitAmmo();
        if (EquipmentBaseWeapon != null)
        {
            EquipmentBaseWeapon.EquipAmmo(unitOld, unitNew, timeStamp);
        }
        GeneralEquipAction();
    }

    public void RemoveAmmoItem(int count)
    {
        AmmoUseController.RemoveAmmoTypeItem(count);
        GeneralEquipAction();
    }

    public void UnequipAmmo()
    {
        AmmoUseController.UnequipAmmo();
        GeneralEquipAction();
    }

    /// <summary>
    /// Stopping fuel use with an empty tank also clears the ammo unit inside AmmoUseController.
    /// </summary>
    public void SetFuelAmmo(bool isActive, long timeStamp)
    {
        AmmoUseController.SetFuelUseActive(timeStamp, isActive);
        GeneralEquipAction();

    }
    #endregion

    #region Equip Weapon

    /// <summary>
    /// Items that are not melee, ranged or block leave the slots unchanged, but GeneralEquipAction
    /// still runs.
    /// </summary>
    public void EquipWeapon(ItemUnitResource itemUnit, long timeStamp)
    {
        if (itemUnit.Item is ItemWeaponMelee)
        {
            EquipWeaponMelee(itemUnit, timeStamp);
        }
        else if (itemUnit.Item is ItemWeaponRange)
        {
            EquipWeaponRange(itemUnit, timeStamp);
        }
        else if (itemUnit.Item is ItemWeaponBlock)
        {
            EquipWeaponBlock(itemUnit, timeStamp);
        }
        GeneralEquipAction();
    }

    /// <summary>
    /// A block replaces any block and any ranged weapon but keeps a melee weapon.
    /// </summary>
    private void EquipWeaponBlock(ItemUnitResource itemUnit, long timeStamp)
    {
        UnEquipWeaponBlock(timeStamp);
        UnEquipWeaponRange(timeStamp);
        EquipWeaponBase(itemUnit, timeStamp);
        SetVisibile(Npc.currentVisibility);
    }

    /// <summary>
    /// The two unequip calls together clear the main slot whatever it holds, since each returns
    /// early for the other class; the block slot is kept.
    /// </summary>
    private void EquipWeaponMelee(ItemUnitResource itemUnit, long timeStamp)
    {
        UnEquipWeaponMelee(timeStamp);
        UnEquipWeaponRange(timeStamp);
        EquipWeaponBase(itemUnit, timeStamp);
        NpcTraitManager.TryMakeTraitActionOnWeapon(Npc, timeStamp);

        // Matches the new model to the Npc's current visibility.
        SetVisibile(Npc.currentVisibility);
    }

    /// <summary>
    /// Ranged weapons clear all slots, so these routines never leave a ranged weapon next to a
    /// block.
    /// </summary>
    private void EquipWeaponRange(ItemUnitResource itemUnit, long timeStamp)
    {
        UnEquipWeaponMelee(timeStamp);
        UnEquipWeaponRange(timeStamp);
        UnEquipWeaponBlock(timeStamp);
        EquipWeaponBase(itemUnit, timeStamp);
        NpcTraitManager.TryMakeTraitActionOnWeapon(Npc, timeStamp);

        SetVisibile(Npc.currentVisibility);
    }

    /// <summary>
    /// Casts the item to ItemEquipment and expects the spawned object to carry an EquipmentBase; a
    /// null unit is ignored.
    /// </summary>
    private void EquipWeaponBase(ItemUnitResource itemUnit, long timeStamp)
    {
        if (itemUnit.IsNull())
        {
            return;
        }

        ItemEquipment it = (ItemEquipment)itemUnit.Item;

        if (itemUnit.Item is ItemWeaponBlock)
        {
            // The unit is stored before spawning because Init reads the item back from
            // ItemUnitWeaponBlock.
            ItemUnitWeaponBlock = itemUnit;
            ItemHolderBlock.GOItem = ItemCreator.TrySpawnItemOnWeaponHolder(itemUnit.Item, ItemHolderBlock.Transform);

            EquipmentBaseBlock = ItemHolderBlock.GOItem.GetComponent<EquipmentBase>();
            EquipmentBaseBlock.Init(Npc, (ItemEquipment)ItemUnitWeaponBlock.Item);

            SetAttributes(EquipmentBaseBlock, true, timeStamp);

            // Only shields switch the animation and set block combat info; other block types just
            // get attributes and armed state.
            if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.SHIELD)
            {
                Npc.NpcAnimationController.SetStateWeaponMelee00();
                Npc.CreatureCombatController.SetCombatInfoBlock(((ItemWeaponBlock)it).PSICombatInfoDefence);
            }
            // New gear takes the armed state from whether the Npc is currently in combat.
            SetWeaponArmed(Npc.CreatureCombatController.IsInCombatState);
        }
        else
        {

            ItemUnitWeapon = itemUnit;
            ItemHolderWeapon.GOItem = ItemCreator.TrySpawnItemOnWeaponHolder(itemUnit.Item, ItemHolderWeapon.Transform);
            // The special holder may stay empty; InitSpecialEquipment runs only when something was
            // spawned into it.
            ItemHolderSpecial.GOItem = ItemCreator.TrySpawnItemOnSpecialHolder(itemUnit.Item, ItemHolderSpecial.Transform);

            EquipmentBaseWeapon = ItemHolderWeapon.GOItem.GetComponent<EquipmentBase>();
            EquipmentBaseWeapon.Init(Npc, (ItemEquipment)ItemUnitWeapon.Item);
            if (ItemHolderSpecial.GOItem != null)
            {
                EquipmentBaseWeapon.InitSpecialEquipment(ItemHolderSpecial.GOItem.GetComponent<EquipmentSpecial>());
            }
            SetAttributes(EquipmentBaseWeapon, true, timeStamp);

            if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.MELEE)
            {
                Npc.NpcAnimationController.SetStateWeaponMelee00();
                Npc.CreatureCombatController.SetCombatInfoMelee(((ItemWeaponMelee)it).PSICombatInfoDefence, ((ItemWeaponMelee)it).PSICombatInfoMelee);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.BOW)
            {
                Npc.NpcAnimationController.SetStateWeaponBow00();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.CROSSBOW)
            {
                Npc.NpcAnimationController.SetStateWeaponCrossBow00();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.PISTOL)
            {
                Npc.NpcAnimationController.SetStateWeaponPistol00();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.SHOTGUN)
            {
                // Shotgun and machine gun share the same animation state.
                Npc.NpcAnimationController.SetStateWeaponMP5();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.MACHINEGUN)
            {
                Npc.NpcAnimationController.SetStateWeaponMP5();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.ROCKETLAUNCHER)
            {
                Npc.NpcAnimationController.SetStateWeaponRocketLauncher00();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
                // Only rocket launchers and flamethrowers switch the ammo mode; other weapon types
                // keep the previous one.
                AmmoUseController.ReInitItem();
            }
            else if (it.PSIEquipment.EquipmentType == EquipmentBase.EQUIPMENTTYPE.FLAMETHROWER)
            {
                Npc.NpcAnimationController.SetStateWeaponFlameThrower00();
                Npc.CreatureCombatController.SetCombatInfoRange(((ItemWeaponRange)it).PSICombatInfoDefence, ((ItemWeaponRange)it).PSICombatInfoMelee, ((ItemWeaponRange)it).PSICombatInfoRange);
                AmmoUseController.ReInitFuel((ItemWeaponRangeFlamethrower)it);
            }
        }
        Npc.CreatureCombatController.TryResetWeaponssArmed();
    }

    public void UnEquipWeaponMelee(long timeStamp)
    {
        // Does nothing unless the main slot holds a melee weapon, which lets equip routines call
        // it unconditionally.
        if (ItemUnitWeapon.IsNull() || !(ItemUnitWeapon.Item is ItemWeaponMelee))
        {
            return;
        }

        Npc.CreatureCombatController.SetCombatInfoMelee(null, null);
        // Attributes are removed before EquipmentBaseWeapon is nulled, since SetAttributes reads
        // them from it.
        SetAttributes(EquipmentBaseWeapon, false, timeStamp);

        EquipmentBaseWeapon.DestroyEquipmentBase();

        ItemHolderWeapon.Destroy();
        ItemHolderSpecial.Destroy();

        ItemUnitWeapon.SetNull();

        EquipmentBaseWeapon = null;

        // Refresh and trait checks run after the slot is empty, so they see the unequipped state.
        GeneralEquipAction();
        NpcTraitManager.TryMakeTraitActionOnWeapon(Npc, timeStamp);
    }

    public void UnEquipWeaponRange(long timeStamp)
    {
        if (ItemUnitWeapon.IsNull() || !(ItemUnitWeapon.Item is ItemWeaponRange))
        {
            return;
        }
        Npc.CreatureCombatController.SetCombatInfoRange(null, null, null);
        SetAttributes(EquipmentBaseWeapon, false, timeStamp);

        EquipmentBaseWeapon.DestroyEquipmentBase();
        ItemHolderWeapon.Destroy();
        ItemHolderSpecial.Destroy();

        ItemUnitWeapon.SetNull();

        EquipmentBaseWeapon = null;

        GeneralEquipAction();
        NpcTraitManager.TryMakeTraitActionOnWeapon(Npc, timeStamp);
    }

    /// <summary>
    /// Unlike the main-slot checks, this clears any block item regardless of its class.
    /// </summary>
    public void UnEquipWeaponBlock(long timeStamp)
    {
        if (ItemUnitWeaponBlock.IsNull())
        {
            return;
        }

        Npc.CreatureCombatController.SetCombatInfoBlock(null);
        SetAttributes(EquipmentBaseBlock, false, timeStamp);

        EquipmentBaseBlock.DestroyEquipmentBase();
        ItemHolderBlock.Destroy();

        ItemUnitWeaponBlock.SetNull();

        EquipmentBaseBlock = null;

        GeneralEquipAction();
        NpcTraitManager.TryMakeTraitActionOnWeapon(Npc, timeStamp);
    }
    #endregion


    /// <summary>
    /// Destroys the equipment components of both slots but does not null the references or clear
    /// the item units here.
    /// </summary>
    public void DestroyAll()
    {
        if (EquipmentBaseWeapon != null)
        {
            EquipmentBaseWeapon.DestroyEquipmentBase();
        }
        if (EquipmentBaseBlock != null)
        {
            EquipmentBaseBlock.DestroyEquipmentBase();
        }
    }

    /// <summary>
    /// Each attribute is tagged with the WEAPON cause before it is added or removed, so the
    /// attribute objects keep that cause afterwards.
    /// </summary>
    private void SetAttributes(EquipmentBase w, bool add, long timeStamp)
    {
        foreach (NpcAttributeInfo v in w.NpcAttributeInfos)
        {
            v.AttrCause = NpcAttributeManager.ATT_MOD_CAUSE.WEAPON;
            if (add)
            {
                NpcAttributeManager.AddNpcAttributeInfoWeapon(Npc, v, timeStamp);
            }
            else
            {
                NpcAttributeManager.RemoveNpcAttributeInfoWeapon(Npc, v, timeStamp);
            }
        }
    }

    /// <summary>
    /// Reinitialises the creature, refreshes the top panel when one exists, and rechecks colony
    /// defence for the Npc's owner.
    /// </summary>
    private void GeneralEquipAction()
    {
        PlayerNpcController.TryReInitExistingCreatureS(Npc);

        if (Npc.UITopNpcSectionMainPanelScript != null)
        {
            Npc.UITopNpcSectionMainPanelScript.RecheckWeapons();
        }
        MoodFunctions.CheckGlobalDefenceColonists(Npc.NTIdentity.OwnerID, false);
    }

    #region Transport

    /// <summary>
    /// Respawns the transport model only when the unit exists but its object is gone, then
    /// reapplies visibility.
    /// </summary>
    public void TryResetItemUnitTransport()
    {
        if (ItemUnitTransport.IsNull())
        {
            return;
        }

        if (ItemHolderTransport.GOItem == null)
        {
            ItemHolderTransport.GOItem = ItemCreator.TrySpawnItemUnitOnTransportHolder(ItemUnitTransport, ItemHolderTransport.Transform, Npc);
        }
        PlayerNpcController.TryReInitExistingCreatureS(Npc);

        SetVisibile(Npc.currentVisibility);
    }

    public void LoadSpecialItemTransport(object referencedObject)
    {
        ItemUnitTransport.ReferencedObject = referencedObject;
        ItemHolderTransport.GOItem = ItemCreator.TrySpawnItemUnitOnTransportHolder(ItemUnitTransport, ItemHolderTransport.Transform, Npc);
    }

    /// <summary>
    /// Only the server spawns the carried unit onto the current terrain block; Clear runs in every
    /// case, so the unit is removed even when nothing is spawned.
    /// </summary>
    public void DropDownItemContainer()
    {
        if (!ItemUnitTransport.IsNull() && !ItemUnitTransport.IsZero() && NTSettings.IsServer())
        {
            ItemCreator.TrySpawnItemUnitServer(ItemUnitTransport, Npc.NpcMoveController.GetCurrentTerrainBlock(), Npc.NTIdentity.OwnerID);
        }
        Clear();
    }

    public bool IsAnyWeaponEquiped()
    {
        return EquipmentBaseWeapon != null || EquipmentBaseBlock != null;
    }
    #endregion


    #region TransportSpecialItem

    /// <summary>
    /// Radiation is handled after the unit is nulled, so TryRadiationSourceAction takes its removal
    /// branch.
    /// </summary>
    public void Clear()
    {
        ItemHolderTransport.Destroy();
        ItemUnitTransport.SetNull();
        TryRadiationSourceAction();
        IsHoldPriorityItem = false;

        PlayerNpcController.TryReInitExistingCreatureS(Npc);
    }

    /// <summary>
    /// Items without a valid radiation source change nothing; a valid one is attached at the
    /// transport holder with zero offset.
    /// </summary>
    public void TryRadiationSourceAction()
    {
        if (ItemUnitTransport.IsNull())
        {
            RadiationManager.RemoveRadiationSource(radiationSourceinfoTransport);
        }
        else if (ItemUnitTransport.Item.PSIRadiationSource.IsValid())
        {
            RadiationManager.AddRadiationSource(radiationSourceinfoTransport, ItemUnitTransport.Item.PSIRadiationSource, Vector3.zero, ItemHolderTransport.Transform);
        }
    }
    #endregion

    /// <summary>
    /// Special items skip the model toggle, and a carried Creature gets the combined flag instead.
    /// Example: a visible Npc with IsItemHolderVisible false hides the carried model.
    /// </summary>
    public void SetVisibile(bool isVisible)
    {
        if (EquipmentBaseWeapon != null)
        {
            EquipmentBaseWeapon.SetVisible(isVisible);
        }
        if (EquipmentBaseBlock != null)
        {
            EquipmentBaseBlock.SetVisible(isVisible);
        }

        if (!ItemUnitTransport.IsNull() && !ItemUnitTransport.IsSpecialItem() && ItemHolderTransport.GOItem != null)
        {
            ItemHolderTransport.GOItem.SetActive(isVisible && IsItemHolderVisible);
        }
        if (!ItemUnitTransport.IsNull() && ItemUnitTransport.ReferencedObject is Creature)
        {
            ((Creature)ItemUnitTransport.ReferencedObject).SetVisible(isVisible && IsItemHolderVisible);
        }
    }

    /// <summary>
    /// A set flag counts only while the transport unit is neither null nor zero.
    /// </summary>
    public bool IsTransportPriorityItem()
    {
        if (ItemUnitTransport.IsNullOrZero())
        {
            return false;
        }
        return IsHoldPriorityItem;
    }

    /// <summary>
    /// Example: a non-special unit of 5 yields its name followed by " (5)". Special items show only
    /// the name, and a zero count yields an empty string.
    /// </summary>
    public string GetMsgStrTransport()
    {
        if (ItemUnitTransport.Count == 0)
        {
            return string.Empty;
        }

        string msg = ItemUnitResource.GetNameOfItemUnit(ItemUnitTransport);
        if (!ItemUnitTransport.IsSpecialItem())
        {
            msg += " (" + ItemUnitTransport.Count + ")";
        }
        return msg;
    }

    public string GetMsgStrTransportWithOutCount()
    {
        if (ItemUnitTransport.Count == 0)
        {
            return string.Empty;
        }

        string msg = ItemUnitResource.GetNameOfItemUnit(ItemUnitTransport);
        return msg;
    }

    /// <summary>
    /// Pairs a spawn anchor with the object currently spawned under it.
    /// </summary>
    [System.Serializable]
    public class ItemHolder
    {
        public Transform Transform;
        public GameObject GOItem;

        /// <summary>
        /// DestroyImmediate removes the object at once and the reference is cleared, so a second
        /// call does nothing.
        /// </summary>
        public void Destroy()
        {
            if (GOItem != null)
            {
                GameObject.DestroyImmediate(GOItem);
                GOItem = null;
            }
        }
    }
}
