/*
 * Runs an NPC job that walks to an item container, collects a weapon or ammo stack from it, and
 * equips it. CreateJobSelectInfo and CreateJobSelectInfoAI check a candidate container and build
 * an init packet, and CheckNTSValidServer checks that packet again on the server and rebuilds it.
 * CreateFromNTS (through ReInit) or Load builds the live job and locks the collector's containers
 * for the NPC's owner. FinishJob releases that lock. UpdateJobServer moves ProgressState from
 * collecting to equipping to finished, while UpdateJobClient only mirrors the collecting stage.
 */
using System;
using UnityEngine;

public class NpcJobEquip : CreatureJob
{
	/// <summary>
	/// Stored as a byte in the init packet and in saves, then cast back; it picks the validation
	/// path and description text, and it is passed to the equip call.
	/// </summary>
	public enum TYPE : int
	{
		EQUIP_WEAPON,
		EQUIP_AMMO,
	}

	/// <summary>
	/// Stages run in declaration order. ITEMCONTAINER_COLLECTOR is value 0, so a freshly
	/// constructed job starts there.
	/// </summary>
	public enum PROGESSSTATE : int
	{
		ITEMCONTAINER_COLLECTOR,

		EQUIP_UP_ITEM,

		FINISHED,
	}

	/// <summary>
	/// Shared by every instance: passed to base.ReInit and used to build every JobSelectInfo this
	/// class returns.
	/// </summary>
	public static JobInfo NpcJobInfo = new JobInfo()
    {
        TypeJob = typeof(NpcJobEquip),
	    NpcJobIconType = NpcJobManager.NPCJOB_ICONTYPE.EQUIP
    };

    /// <summary>
    /// Holds the target container and the count to take; it stays locked from ReInit or Load until
    /// FinishJob.
    /// </summary>
    public ItemContainerCollector ItemContainerCollector;

    public TYPE Type;
    public PROGESSSTATE ProgressState;

	public NpcJobEquip()
		: base()
	{
    }

    /// <summary>
    /// Builds a live job from a validated packet; ProgressState is not set here, so a new job
    /// begins collecting.
    /// </summary>
    protected void ReInit(Npc npc, NTS_NpcJobEquipInit nts)
    {
        base.ReInit(npc, NpcJobInfo);

        InitNTSAndPath(nts.NTS_NpcJobNpcInit);

        IsItemPickUp = false;

        ItemContainerCollector = new ItemContainerCollector(nts.NTS_ItemContainerCollector);
        // Locking under the NPC's owner ID makes IsLocked true for this container, so the
        // selection methods below reject it for other NPCs while this job runs.
        ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);

        Type = (TYPE) nts.Type;
    }

    /// <summary>
    /// Unlike ReInit, this restores ProgressState, so a job saved between stages resumes at the
    /// same stage; the collector is rebuilt from its own save and locked again.
    /// </summary>
    public void Load(SaveNpcJobEquip save)
    {
        ProgressState = save.ProgressState;

        IsItemPickUp = false;

        ItemContainerCollector = new ItemContainerCollector();
        ItemContainerCollector.Load(save.SaveItemContainerCollector);
        ItemContainerCollector.SetLockedNT(CurrentNpc, true, CurrentNpc.NTIdentity.OwnerID);

        Type = (TYPE) save.Type;
    }

    /// <summary>
    /// Returns null while the client copy is invalid. EQUIP_AMMO with no weapon held falls through
    /// to the base description, because the ammo text also names the held weapon.
    /// </summary>
    public override string GetDescriptionFromJob()
    {
        if (IsClientInvalid)
        {
            return null;
        }

        bool isIgnore = ItemContainerCollector != null && ItemContainerCollector.IsIgnoreForbid;

        if (Type == TYPE.EQUIP_WEAPON)
        {
            return LanguageManager.ReplaceValuesJob(
                LanguageManager.GetEntry("colonist_doing_equip_weapon"),
                ItemContainerCollector.Item.PSIItem.Title);
        }
        else if (Type == TYPE.EQUIP_AMMO && !CurrentNpc.NpcItemUseController.ItemUnitWeapon.IsNull())
        {
            return LanguageManager.ReplaceValuesJob(
                LanguageManager.GetEntry("colonist_doing_equip_ammo"),
                ItemContainerCollector.Item.PSIItem.Title,
                CurrentNpc.NpcItemUseController.ItemUnitWeapon.Item.PSIItem.Title);
        }
        else
        {
            return base.GetDescriptionFromJob();
        }
    }

    /// <summary>
    /// The three checks are separate ifs, not else-ifs. One tick can therefore go from collector
    /// ready to equipped to finished.
    /// </summary>
    public override void UpdateJobServer()
    {
        base.UpdateJobServer();

		if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
		{
            STATUS_PROGRESSSTATE statusProgressState = UpdateNpcJobItemContainerCollectorServer(ItemContainerCollector, false);

            // IS_INVALID leaves ProgressState unchanged and skips the later stages for this tick.
            if(statusProgressState == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            else if(statusProgressState == STATUS_PROGRESSSTATE.IS_READY)
            {
                ProgressState = PROGESSSTATE.EQUIP_UP_ITEM;
            }
		}

        if(ProgressState == PROGESSSTATE.EQUIP_UP_ITEM)
        {
            // Hands the container currently held by the collector, the type as a byte and the
            // collector's RemoveCount to the manager. For ammo, RemoveCount is the clamped count
            // chosen at selection.
            MainManager.ItemContainerManager.EquipItemContainerWeaponServer(CurrentNpc, ItemContainerCollector.GetCurrentItemContainer(), (byte)Type, ItemContainerCollector.RemoveCount);

			// Set straight after the equip call so the FINISHED check below ends the job in this
			// same tick.
			ProgressState = PROGESSSTATE.FINISHED;
        }

        if (ProgressState == PROGESSSTATE.FINISHED)
		{
			NpcJobManager.FinishJobServer(CurrentCreature, JOB_FINISHREASON_FINISHED);
		}
    }

	/// <summary>
	/// The client only advances through the collecting stage. Equipping and finishing are performed
	/// only by UpdateJobServer.
	/// </summary>
	public override void UpdateJobClient()
	{
		base.UpdateJobClient();

        if(CheckClientInvalid())
        {
            return;
        }

		if (ProgressState == PROGESSSTATE.ITEMCONTAINER_COLLECTOR)
		{
            STATUS_PROGRESSSTATE statusProgressState = UpdateNpcJobItemContainerCollectorClient(ItemContainerCollector, false);

            if (statusProgressState == STATUS_PROGRESSSTATE.IS_INVALID)
            {
                return;
            }
            else if (statusProgressState == STATUS_PROGRESSSTATE.IS_READY)
            {
                ProgressState = PROGESSSTATE.EQUIP_UP_ITEM;
            }
		}

		if (ProgressState == PROGESSSTATE.EQUIP_UP_ITEM)
		{
		}

		if (ProgressState == PROGESSSTATE.FINISHED)
		{
		}
	}

    /// <summary>
    /// Short-circuits on the cached IsClientInvalid flag before the base checks run.
    /// </summary>
    protected override bool CheckClientInvalid()
    {
        if(IsClientInvalid)
        {
            return true;
        }

        return base.CheckClientInvalid();
    }

	/// <summary>
	/// A non-null return is a finish reason for the job; null lets it continue. Here the only
	/// reason returned is ITEMCONTAINER_DESTROYED, when the collector's check returns true.
	/// </summary>
	public override JobFinishReason CheckIfJobAlreadyValidServer()
	{
        if(ItemContainerCollector.CheckServerAlreadyValid())
        {
            return JOB_FINISHREASON_ITEMCONTAINER_DESTROYED;
        }

		return null;
	}

	/// <summary>
	/// Releases the lock taken in ReInit or Load, after the base class has finished the job.
	/// </summary>
	public override void FinishJob(JobFinishReason npcJobFinishReason, JobBase nextJob)
	{
		base.FinishJob(npcJobFinishReason, nextJob);

        ItemContainerCollector.SetLockedNT(CurrentNpc, false, CurrentNpc.NTIdentity.OwnerID);
	}

    /// <summary>
    /// The NPC's current job is first cleared with the finish reason carried in the packet, and
    /// only then is the new job installed. That order ends the old job before this one takes over.
    /// </summary>
    public static NpcJobEquip CreateFromNTS(NTS_NpcJobEquipInit nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);

        npc.NpcJobController.SetNewNpcJob(null, GetJobFinishReasonOfIndex(nts.NTS_NpcJobNpcInit.LastFinishReason));

        NpcJobEquip npcJobEquip = new NpcJobEquip();
        npcJobEquip.ReInit(npc, nts);

        npc.NpcJobController.SetNewNpcJob(npcJobEquip, null);

        return npcJobEquip;
    }

    /// <summary>
    /// An unrecognised type returns false without writing to invalid.
    /// </summary>
    public static bool CheckNTSValidServer(ref NTS_NpcJobEquipInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        TYPE type = (TYPE) nts.Type;

        if (type == TYPE.EQUIP_WEAPON)
        {
            return CheckNTSValidServerWeapon(ref nts, ref invalid, ownerID);
        }
        else if(type == TYPE.EQUIP_AMMO)
        {
            return CheckNTSValidServerAmmo(ref nts, ref invalid, ownerID);
        }

        // to catch compiler warning
        return false;
    }

    /// <summary>
    /// Checks run in this order: creature, collector, weapon item, then path. The first one to fail
    /// returns false. Only the first container ID is read for the item check.
    /// </summary>
    private static bool CheckNTSValidServerWeapon(ref NTS_NpcJobEquipInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTS_ItemContainerCollector.NTIdentidyIDs[0]);
        bool isIgnoreOwner = nts.IsIgnoreOwner;

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }

        // Owner checking on the collector is turned off when the packet carries IsIgnoreOwner,
        // which only the AI selection sets.
        if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, !isIgnoreOwner))
        {
            return false;
        }

        Item item = itemContainer.ItemSlot.ItemUnit.Item;

        // Only melee, ranged and block weapons can be equipped; this mirrors the filter in the
        // selection methods.
        if (!(item is ItemWeaponMelee || item is ItemWeaponRange || item is ItemWeaponBlock))
        {
            return false;
        }

        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }

        // The packet is rebuilt from its collector with IsIgnoreOwner cleared, so path points are
        // recomputed from the collector and the ignore flag is not carried forward.
        nts = CreateNTS(
            npc,
            new ItemContainerCollector(nts.NTS_ItemContainerCollector),
            (TYPE) nts.Type,
            isIgnoreOwner: false);

        return true;
    }

    /// <summary>
    /// Ammo needs a held weapon. The ammo-list check applies only when that weapon is an
    /// ItemWeaponRangeAmmo; other held weapons go straight to the ammo-full check.
    /// </summary>
    private static bool CheckNTSValidServerAmmo(ref NTS_NpcJobEquipInit nts, ref JVF.INVALID invalid, int ownerID)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);
        ItemContainer itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTS_ItemContainerCollector.NTIdentidyIDs[0]);
        bool isIgnoreOwner = nts.IsIgnoreOwner;

        if (!JVF.CheckCreatureGeneralValid(npc, ownerID, nts.GetType(), ref invalid, false))
        {
            return false;
        }

        if (!JVF.CheckNTSItemContainerCollectorValid(npc, nts.NTS_ItemContainerCollector, ref invalid, !isIgnoreOwner))
        {
            return false;
        }

        if (npc.NpcItemUseController.ItemUnitWeapon.IsNull())
        {
            invalid = JVF.INVALID.EQUIP_AMMO_WRONG_WEAPON;
            return false;
        }

        if (npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRangeAmmo)
        {
            ItemWeaponRangeAmmo itemWeaponRangeAmmo = (ItemWeaponRangeAmmo) npc.NpcItemUseController.ItemUnitWeapon.Item;
            Item item = itemContainer.ItemSlot.ItemUnit.Item;

            bool found = false;

            // The loop keeps scanning after a match; one matching entry is enough to set found.
            for (int i = 0; i < itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems.Count; i++)
            {
                if (itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems[i].Item == item)
                {
                    found = true;
                }
            }

            if (!found)
            {
                invalid = JVF.INVALID.EQUIP_AMMO_AMMO_INVALID;
                return false;
            }
        }

        if (CombatManager.CheckAmmoFull(npc, itemContainer.ItemSlot.ItemUnit.Item))
        {
            invalid = JVF.INVALID.AMMO_FULL;
            return false;
        }

        if (!JVF.CheckNTSPathNavigatorInitValid(nts.NTS_NpcJobNpcInit.NTS_PathNavigatorInit, npc.NpcMoveController.TPNL, ref invalid))
        {
            return false;
        }

        nts = CreateNTS(
            npc,
            new ItemContainerCollector(nts.NTS_ItemContainerCollector),
            (TYPE) nts.Type,
            isIgnoreOwner: false);

        return true;
    }

    /// <summary>
    /// Weapon selection is tried first. Ammo is tried only when that result is null, so an invalid
    /// weapon result, such as a locked container, is returned as is.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfo(Npc npc, ItemContainer itemContainer)
    {
        JobSelectInfo jobSelectInfo = CreateJobSelectInfoEquipment(npc, itemContainer);

        if(!jobSelectInfo.IsNull)
        {
            return jobSelectInfo;
        }

        jobSelectInfo = CreateJobSelectInfoEquipAmmo(npc, itemContainer);

        return jobSelectInfo;
    }

    /// <summary>
    /// Returns null for anything that is not a weapon, which lets the caller fall back to ammo. For
    /// weapons, the first failing check supplies the message: owner, then pacifist trait, then
    /// forbidden, then locked, then path.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoEquipment(Npc npc, ItemContainer itemContainer)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);

        if (itemContainer == null)
        {
            return jobSelectInfo.RetNull();
        }

        Item item = itemContainer.ItemSlot.ItemUnit.Item;
        string itemUnitName = ItemUnitResource.GetNameOfItemUnit(itemContainer.ItemSlot.ItemUnit);

        if (!(item is ItemWeaponMelee || item is ItemWeaponRange || item is ItemWeaponBlock))
        {
            return jobSelectInfo.RetNull();
        }

        string jobInfo = LanguageManager.ReplaceValues(
            LanguageManager.GetEntry("colonist_job_equip_command"),
            itemUnitName);
        // Built from the same entry and name as jobInfo; the suffix appended per failure carries
        // the reason.
        string jobInfoInvalid = LanguageManager.ReplaceValues(
            LanguageManager.GetEntry("colonist_job_equip_command"),
            itemUnitName);

        if (!JVF.CheckOwner(npc, itemContainer, ref JVF.DEAD_INVALID))
        {
            return jobSelectInfo.RetInvalidWithMsg(jobInfoInvalid + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
        }

        if(NpcTraitManager.CheckTraitPacifist(npc))
        {
            return jobSelectInfo.RetInvalidWithMsg(jobInfoInvalid + JobSelectInfo.MSG_SET(NpcTraitManager.GetNamePacifist()), JVF.INVALID.UNKNOWN);
        }

        if (itemContainer.IsNotTransportableForbidden())
        {
            return jobSelectInfo.RetInvalidWithMsg(jobInfoInvalid + JobSelectInfo.MSG_FORBIDDEN, JVF.INVALID.UNKNOWN);
        }

        if (itemContainer.IsLocked())
        {
            return jobSelectInfo.RetInvalidWithMsg(jobInfoInvalid + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
        }

        bool pathValidOnly = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock);

        if (!pathValidOnly)
        {
            return jobSelectInfo.RetInvalidWithMsg(jobInfoInvalid + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
        }

        // valid			
        jobSelectInfo.NTS = CreateNTS(
            npc,
            new ItemContainerCollector(itemContainer, 1, false),
            TYPE.EQUIP_WEAPON,
            isIgnoreOwner: false);

        return jobSelectInfo.RetValidWithMsg(jobInfo);
    }

    /// <summary>
    /// Returns null when there is no container, no ammo-using weapon is held, or the item is not in
    /// that weapon's ammo list. It returns an invalid result when nothing would be loaded or when
    /// owner, lock or path checks fail.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoEquipAmmo(Npc npc, ItemContainer itemContainer)
	{
		JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);

		if (itemContainer == null)
		{
			return jobSelectInfo.RetNull();
		}

        if(npc.NpcItemUseController.ItemUnitWeapon.IsNull() || !(npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRangeAmmo))
        {
			return jobSelectInfo.RetNull();
        }

        // Starts at 1 and is overwritten for each ammo entry that matches the container's item.
        int countToRemove = 1;

		string itemUnitName = ItemUnitResource.GetNameOfItemUnit(itemContainer.ItemSlot.ItemUnit);

        string jobInfo = LanguageManager.ReplaceValues(
		    LanguageManager.GetEntry("colonist_job_equip_command"),
		    itemUnitName);

        if(npc.NpcItemUseController.ItemUnitWeapon.Item is ItemWeaponRangeAmmo)
        {
            ItemWeaponRangeAmmo itemWeaponRangeAmmo = (ItemWeaponRangeAmmo) npc.NpcItemUseController.ItemUnitWeapon.Item;
            Item item = itemContainer.ItemSlot.ItemUnit.Item;

            bool found = false;

            for(int i = 0; i < itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems.Count; i++)
            {
                if(itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems[i].Item == item)
                {
                    // When the same ammo is already loaded, only the missing amount is taken.
                    // Example: entry Count 30, 12 loaded and a stack of 50 gives Clamp(18, 0, 50)
                    // = 18. With different ammo loaded, the full 30 is asked for, capped at a
                    // stack of 10 to give 10.
                    if(npc.NpcItemUseController.AmmoUseController.GetAmmoItem() == item)
                    {
                        countToRemove = Mathf.Clamp(itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems[i].Count - npc.NpcItemUseController.AmmoUseController.GetCurrentCount(), 0, itemContainer.ItemSlot.ItemUnit.Count);
                    }
                    else
                    {
                        countToRemove = Mathf.Clamp(itemWeaponRangeAmmo.PSIWeaponAmmoItemsInfo.AmmoItems[i].Count, 0, itemContainer.ItemSlot.ItemUnit.Count);
                    }

                    found = true;
                }
            }

            if(!found)
            {
                return jobSelectInfo.RetNull();
            }

            // Zero means the loaded amount already meets the entry's Count, or the stack is empty.
            // Either way the job would move nothing, so it is offered as invalid with the
            // ammo-full message.
            if(countToRemove == 0)
            {
                return jobSelectInfo.RetInvalidWithMsg(jobInfo + JobSelectInfo.MSG_AMMOFULL, JVF.INVALID.UNKNOWN);
            }
        }

		if (!JVF.CheckOwner(npc, itemContainer, ref JVF.DEAD_INVALID))
		{
			return jobSelectInfo.RetInvalidWithMsg(jobInfo + JobSelectInfo.MSG_NOMAIN, JVF.INVALID.UNKNOWN);
		}

		if (itemContainer.IsLocked())
		{
			return jobSelectInfo.RetInvalidWithMsg(jobInfo + JobSelectInfo.MSG_USED(itemContainer.GetLockedObject()), JVF.INVALID.UNKNOWN);
		}

		bool pathValidOnly = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock);

		if (!pathValidOnly)
		{
			return jobSelectInfo.RetInvalidWithMsg(jobInfo + JobSelectInfo.MSG_NOPATH, JVF.INVALID.UNKNOWN);
		}

        // The collector carries the computed count, and this count becomes RemoveCount when
        // UpdateJobServer equips.
        ItemContainerCollector itemContainerCollector = new ItemContainerCollector(itemContainer, countToRemove, false);

        // since count to remove can be modified, we have to recreate the text
        string jobInfoAdvanced = LanguageManager.ReplaceValues(
            LanguageManager.GetEntry("colonist_job_equip_command"),
            itemContainerCollector.GetMsgStr());

        // valid	
		jobSelectInfo.NTS = CreateNTS(
			npc,
			itemContainerCollector,
			TYPE.EQUIP_AMMO,
            isIgnoreOwner: false);
        
		return jobSelectInfo.RetValidWithMsg(jobInfoAdvanced);
	}

    /// <summary>
    /// The AI path considers only weapons, never ammo.
    /// </summary>
    public static JobSelectInfo CreateJobSelectInfoAI(Npc npc, ItemContainer itemContainer)
    {
        JobSelectInfo jobSelectInfo = CreateJobSelectInfoEquipmentAI(npc, itemContainer);

        return jobSelectInfo;
    }

    /// <summary>
    /// Skips the owner, pacifist and forbidden checks, and returns null rather than a message on
    /// any failure. It marks the packet IsIgnoreOwner, which makes server validation skip the
    /// collector owner check.
    /// </summary>
    private static JobSelectInfo CreateJobSelectInfoEquipmentAI(Npc npc, ItemContainer itemContainer)
    {
        JobSelectInfo jobSelectInfo = new JobSelectInfo(NpcJobInfo);

        if (itemContainer == null)
        {
            return jobSelectInfo.RetNull();
        }

        Item item = itemContainer.ItemSlot.ItemUnit.Item;
        string itemUnitName = ItemUnitResource.GetNameOfItemUnit(itemContainer.ItemSlot.ItemUnit);

        if (!(item is ItemWeaponMelee || item is ItemWeaponRange || item is ItemWeaponBlock))
        {
            return jobSelectInfo.RetNull();
        }

        if (itemContainer.IsLocked())
        {
            return jobSelectInfo.RetNull();
        }

        bool pathValidOnly = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController, itemContainer.TerrainBlock);

        if (!pathValidOnly)
        {
            return jobSelectInfo.RetNull();
        }

        // valid			
        jobSelectInfo.NTS = CreateNTS(
            npc,
            new ItemContainerCollector(itemContainer, 1, false),
            TYPE.EQUIP_WEAPON,
            isIgnoreOwner: true);

        return jobSelectInfo.RetValid();
    }

    /// <summary>
    /// Path points for the NPC's walk come from the collector. The type is narrowed to a byte,
    /// matching the casts in ReInit and Load.
    /// </summary>
    public static NTS_NpcJobEquipInit CreateNTS(
        Npc npc,
        ItemContainerCollector itemContainerCollector,
        TYPE type,
        bool isIgnoreOwner = false)
    {
        NTS_NpcJobEquipInit nts = new NTS_NpcJobEquipInit()
        {
            NTS_NpcJobNpcInit = NTS_CreatureJobNpcInit.ConvertFrom(npc, itemContainerCollector.GetPathPoints(), -1f),
            NTS_ItemContainerCollector = itemContainerCollector.CreateNTS(),
            Type = (byte)type,
            IsIgnoreOwner = isIgnoreOwner
        };

        return nts;
    }

    /// <summary>
    /// Locks or unlocks the packet's containers under the NPC's owner ID from the packet alone,
    /// without a live job instance.
    /// </summary>
    public static void LockNTS(NTS_NpcJobEquipInit nts, bool isLock)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTS_NpcJobNpcInit.NTIdentityID);

        NTS_ItemContainerCollector.LockNTS(nts.NTS_ItemContainerCollector, npc, isLock, npc.NTIdentity.OwnerID);
    }

    /// <summary>
    /// Writes the same three values that Load reads back: progress stage, collector save and type
    /// as a byte.
    /// </summary>
    public SaveNpcJobEquip Save()
    {
        SaveNpcJobEquip save = new SaveNpcJobEquip();

        save.ProgressState = ProgressState;

        save.SaveItemContainerCollector = ItemContainerCollector.Save();

        save.Type = (byte)Type;

        return save;
    }
}
