/*
 * Runs a crafting station whose ComponentType picks one of three rule sets: kitchen jobs use
 * food-type lists with a RequiredCount each, butcher jobs use butcher item lists with a count of
 * 1, and every other type uses the job's ItemUnitsCraft list. CraftInfo holds the job queue and
 * the current job. The Send* methods set a waiting flag and send a request, and the matching
 * Set*Server or Set*Client handlers apply the change through CraftInfo, clear the flag and refresh
 * the player's view via TryReInitBuildComponentCraft. NPC supply runs go through
 * GetICC_FromDirectJob, which pairs a target slot with an item container collector.
 * NTFinishCraftJobServer finishes a job locally and broadcasts it, and NTFinishCraftJobClient
 * replays the same shared finish on clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildComponentCraft : BuildComponentConsumer
{
	/// <summary>
	/// Kept at one past the largest job ID seen in add messages, and saved and loaded. With the
	/// counter at 3, an incoming ID of 7 raises it to 8, and an incoming ID of 1 leaves it at 3.
	/// </summary>
	public int JobIDCounter;
	/// <summary>
	/// Set to true by each Send* method that sends a request. It is cleared by the matching
	/// Set*Server/Set*Client handler or by InValidFromNTS. While it is true, further Send* calls
	/// return without sending, so at most one request is pending.
	/// </summary>
	private bool isWFSV;

	[SerializeField]
	public BuildComponentCraft.COMPONENT_TYPE ComponentType;
	/// <summary>
	/// Must be bound with Init(this) before use. InitBuildComponentCraft does this for a new
	/// component, and Load does it before loading.
	/// </summary>
	public CraftInfo CraftInfo = new CraftInfo();
	/// <summary>
	/// Saved and loaded with the component. TryReInitItemButcher re-initialises it with the butcher
	/// job's new progress time.
	/// </summary>
	public NTProgressController NTProgressController = new NTProgressController();
	/// <summary>
	/// Flipped by ChangeAutoSwitchClient, set from NTStateUpdateFromNTS, and persisted in the save.
	/// </summary>
	public bool IsAutoSwitch = true;

	/// <summary>
	/// A scratch list reused by ClearFromOverItems. It is cleared at the start of each call, filled
	/// with units to eject, then passed to the item spawner.
	/// </summary>
	private List<ItemUnitResource> itemUnits = new List<ItemUnitResource>();

	public BuildComponentCraft()
	{

	}

	public void InitBuildComponentCraft()
	{
		CraftInfo.Init(this);
	}

	/// <summary>
	/// CraftInfo.Init must come before CraftInfo.Load so the loaded queue is bound to this
	/// component. The final call uses BCM.IsInUseColonist, so kitchen pan visuals match the loaded
	/// in-use state.
	/// </summary>
	public void Load(SaveBuildComponentCraft save)
	{
		IsAutoSwitch = save.IsAutoSwitch;
		NTProgressController.Load(save.SaveNTProgressController);

		CraftInfo.Init(this);
		CraftInfo.Load(save);
		JobIDCounter = save.SaveJobIDCounter;

		TryReplaceFoodItems(BCM.IsInUseColonist, 0);
	}

	/// <summary>
	/// IsBeforeCheck is always written as false, whatever the current state is.
	/// </summary>
	public void Save(ref SaveBuildComponentCraft save)
	{
		save.IsAutoSwitch = IsAutoSwitch;
		save.IsBeforeCheck = false;
		save.SaveNTProgressController = NTProgressController.Save();
		save.SaveJobIDCounter = JobIDCounter;
		CraftInfo.Save(ref save);
	}

	/// <summary>
	/// The same modifier goes to the base component and to the BCM effects.
	/// </summary>
	public override void SetAllSpeeds(float speedModifier)
	{
		base.SetAllSpeeds(speedModifier);
		BCM.SetBCMEffectSpeeds(speedModifier);
	}

	/// <summary>
	/// After the base bookkeeping, the kitchen slot visuals are refreshed to match the new in-use
	/// state.
	/// </summary>
	public override void SetInUseColonist(bool isInUse, long timeStamp)
	{
		base.SetInUseColonist(isInUse, timeStamp);
		TryReplaceFoodItems(isInUse, timeStamp);
	}

	/// <summary>
	/// Only kitchens act here. While in use, each slot whose item is an ingredient of the current
	/// job gets a replacement pan object, and its own item object is hidden. The null check on
	/// GoReplace keeps repeated calls from creating a second pan. In every other case the pan is
	/// destroyed and the item object is shown again. With no current job, IsOfNeededItemICC_Cook
	/// returns false, so every slot takes the restore branch.
	/// </summary>
	private void TryReplaceFoodItems(bool isInUse, long timeStamp)
	{
		if (ComponentType != COMPONENT_TYPE.KITCHEN)
			return;

		foreach (BCItemSlot bcis in BCI.BCItemSlots)
		{
			bool isType = IsOfNeededItemICC_Cook(bcis.ItemUnit.Item, CraftInfo.CurrentCraftJob);
			if (isInUse && isType)
			{
				if (bcis.GoReplace == null)
				{
					bcis.GoReplace = MainManager.ItemFoodManager.GetRightPan(bcis.Transform, bcis.ItemUnit.Item).gameObject;
					// The pan is turned to face the colonist working the station; if none can be
					// found, the rotation is zero.
					Vector3 rotation = TryGetRotationOfConnectedColonist();
					bcis.GoReplace.transform.rotation = Quaternion.Euler(rotation);
					bcis.SetVisible(BuildComponentTransparentConroller.IsVisible);
				}

				if (!bcis.IsNull())
				{
					bcis.ItemGo.SetActive(false);
				}
			}
			else
			{
				if (bcis.GoReplace != null)
					GameObject.DestroyImmediate(bcis.GoReplace);

				if (!bcis.IsNull())
				{
					bcis.ItemGo.SetActive(true);
					bcis.SetVisible(BuildComponentTransparentConroller.IsVisible);
				}
			}
		}
	}

	/// <summary>
	/// Returns zero unless the object locked in ProgressLockInNpcProgress is an Npc whose current
	/// job is a CRAFT-type NpcJobBuildComponentAction with a TerrainPathNavigator. Otherwise it
	/// adds 180 degrees to the navigator's end Y rotation: an EndRotationY of 90 gives a yaw of
	/// 270.
	/// </summary>
	private Vector3 TryGetRotationOfConnectedColonist()
	{
		if (!(ProgressLockInNpcProgress.GetReferencedObject() is Npc npc))
			return Vector3.zero;

		if (!(npc.NpcJobController.CurrentJob is NpcJobBuildComponentAction job))
			return Vector3.zero;

		if (job.Type != NpcJobBuildComponentAction.TYPE.CRAFT)
			return Vector3.zero;

		NpcJobBuildComponentAction jbc = (NpcJobBuildComponentAction)npc.NpcJobController.CurrentJob;
		if (jbc.TerrainPathNavigator == null)
			return Vector3.zero;

		return new Vector3(0, 180 + jbc.TerrainPathNavigator.EndRotationY, 0);
	}

	/// <summary>
	/// True only when the effect's LinkedID indexes an existing slot and that slot holds an
	/// ingredient of the current kitchen job. A LinkedID at or past the slot count gives false.
	/// </summary>
	public override bool OnSetInColonistItemUseActionFromBCM(BCMEffectBase b)
	{
		if (b.LinkedID < BCI.BCItemSlots.Count)
		{
			if (IsOfNeededItemICC_Cook(BCI.BCItemSlots[b.LinkedID].ItemUnit.Item, CraftInfo.CurrentCraftJob))
			{
				return true;
			}
		}

		return false;
	}

	public override void DestroyBuildComponent(long timeStamp)
	{
		base.DestroyBuildComponent(timeStamp);
	}

	/// <summary>
	/// Runs on the server only. It returns early while the fuel is still valid, so only a loss of
	/// fuel ends the affected NPC jobs, and that happens before the base handler runs.
	/// </summary>
	public override void OnBCMFuelChangeAction(BCMFuelController bcm)
	{
		if (!NTSettings.IsServer())
			return;

		if (BCM.IsFuelValid())
			return;

		NpcJobFinishController njf = NpcJobManager.NpcJobFinishControllerServer;
		NpcJobManager.GetAllNpcsAffectedByFuelEmpty(this, njf);
		NpcJobManager.ExecuteNpcJobFinishController(njf);

		base.OnBCMFuelChangeAction(bcm);
	}

	/// <summary>
	/// Follows the same pattern as the fuel handler. The server ends the affected NPC jobs only
	/// once power becomes invalid, then calls the base handler.
	/// </summary>
	public override void OnBCMPowerChangeAction(long timeStamp)
	{
		if (!NTSettings.IsServer())
			return;

		if (BCM.IsPowerValid())
			return;

		NpcJobFinishController njf = NpcJobManager.NpcJobFinishControllerServer;
		NpcJobManager.GetAllNpcsAffectedByPowerEmpty(this, njf);
		NpcJobManager.ExecuteNpcJobFinishController(njf);

		base.OnBCMPowerChangeAction(timeStamp);
	}

	public void SetIsWFSV(bool isWaiting)
	{
		isWFSV = isWaiting;
	}

	public bool IsWFSV()
	{
		return isWFSV;
	}

	/// <summary>
	/// A butcher shows the name of the creature item found in its slots. Otherwise, or if no such
	/// item is found, it shows the current job's output, which requires a current job.
	/// </summary>
	public string GetCraftItemName()
	{
		if (ComponentType == COMPONENT_TYPE.BUTCHER)
		{
			ItemUnitResource itemUnit = GetValidItemUnitButcher();
			if (!itemUnit.IsNull())
			{
				return ItemUnitResource.GetNameOfItemUnit(itemUnit);
			}
		}

		return ItemUnitResource.GetNameOfItemUnit(CraftInfo.CurrentCraftJob.CraftItem.ItemUnit);
	}

	/// <summary>
	/// The result of GetRequiredItemContainerTerrainZoneTargetCraft. NULL means nothing needs to
	/// leave the slot, VALID means a target was filled in, and NO_TARGET_FOUND means there is a
	/// surplus but nowhere to put it.
	/// </summary>
	public enum ITEMTARGET_RETURN_TYPE
	{
		NULL,
		VALID,
		NO_TARGET_FOUND
	}

	public ITEMTARGET_RETURN_TYPE GetRequiredItemContainerTerrainZoneTarget(Npc npc, int itemIndex, ref ItemContainerTerrainZoneTarget iCTT, ref ItemUnitResource itemUnit)
	{
		return GetRequiredItemContainerTerrainZoneTargetCraft(npc, itemIndex, ref iCTT, ref itemUnit);
	}

	/// <summary>
	/// The complement of NPCIsCraftValid while a job is selected: NPCs should carry items in until
	/// the inputs are satisfied. With no job selected, both return false.
	/// </summary>
	public bool NPCIsTransportToValid()
	{
		if (!IsCraftJobSelected())
			return false;

		return !IsCraftValid();
	}

	public bool NPCIsCraftValid()
	{
		if (!IsCraftJobSelected())
			return false;

		return IsCraftValid();
	}

	public bool NPCIsCraftSwitchValid()
	{
		if (!IsCraftJobSelected())
			return false;

		return true;
	}

	public bool JVFIsTransportFromValid()
	{
		return true;
	}

	/// <summary>
	/// Kitchen: each cook info needs at least one slot whose item is in that food type's list and
	/// whose count is at least RequiredCount. Counts in different slots are not added together, so
	/// a RequiredCount of 3 fails against two slots of 2. Butcher: the animal and insect types need
	/// one slot with at least 1 item from their butcher list, and the human type needs a slot
	/// holding the colonist item. Any other butcher type passes. Other types: every ItemUnitsCraft
	/// entry needs a single slot with the same item and at least its count.
	/// </summary>
	private bool IsCraftValid()
	{
		if (CraftInfo.CurrentCraftJob == null)
			return false;

		if (ComponentType == COMPONENT_TYPE.KITCHEN)
		{
			List<PSIFoodCookInfo> foodCookInfos = ((ItemFood)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;

			foreach (PSIFoodCookInfo info in foodCookInfos)
			{
				List<Item> itemsForFood = ItemDataBase.GetFoodTypeItemListSL(info.FoodType);
				bool isChecked = false;
				for (int j = 0; j < itemsForFood.Count; j++)
				{
					for (int i = 0; i < BCI.BCItemSlots.Count; i++)
					{
						if (BCI.BCItemSlots[i].ItemUnit.Item == itemsForFood[j])
						{
							if (BCI.BCItemSlots[i].ItemUnit.Count >= info.RequiredCount)
							{
								isChecked = true;
							}
						}
					}
				}
				if (!isChecked)
				{
					return false;
				}
			}
		}
		else if (ComponentType == COMPONENT_TYPE.BUTCHER)
		{
			// Assumes the current job's output item is an ItemButcher.
			ItemButcher ib = (ItemButcher)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item;

			if (ib.PSIButcher.ButcherType == ItemFoodManager.BUTCHER_TYPE.ANIMAL)
			{
				List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(ib.PSIButcher.ButcherType);
				bool isChecked = false;
				for (int j = 0; j < itemsForFood.Count; j++)
				{
					for (int i = 0; i < BCI.BCItemSlots.Count; i++)
					{
						if (BCI.BCItemSlots[i].ItemUnit.Item == itemsForFood[j])
						{
							if (BCI.BCItemSlots[i].ItemUnit.Count >= 1)
							{
								isChecked = true;
							}
						}
					}
				}
				if (!isChecked)
				{
					return false;
				}
			}
			else if (ib.PSIButcher.ButcherType == ItemFoodManager.BUTCHER_TYPE.INSECT)
			{
				List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(ib.PSIButcher.ButcherType);
				bool isChecked = false;
				for (int j = 0; j < itemsForFood.Count; j++)
				{
					for (int i = 0; i < BCI.BCItemSlots.Count; i++)
					{
						if (BCI.BCItemSlots[i].ItemUnit.Item == itemsForFood[j])
						{
							if (BCI.BCItemSlots[i].ItemUnit.Count >= 1)
							{
								isChecked = true;
							}
						}
					}
				}
				if (!isChecked)
				{
					return false;
				}
			}	
			else if (ib.PSIButcher.ButcherType == ItemFoodManager.BUTCHER_TYPE.HUMAN)
			{
				Item itemsForFood = ItemDataBase.GetItemColonist();
				bool isChecked = false;
				for (int i = 0; i < BCI.BCItemSlots.Count; i++)
				{
					if (BCI.BCItemSlots[i].ItemUnit.Item == itemsForFood)
					{
						if (BCI.BCItemSlots[i].ItemUnit.Count >= 1)
						{
							isChecked = true;
						}
					}
				}
				if (!isChecked)
				{
					return false;
				}
			}
		}
		else
		{
			// Example: a requirement of 4 planks passes with one slot of 5 planks but fails with
			// two slots of 2 each.
			for (int i = 0; i < CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft.Count; i++)
			{
				bool isChecked = false;
				for (int j = 0; j < BCI.BCItemSlots.Count; j++)
				{
					if (BCI.BCItemSlots[j].ItemUnit.Item == CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[i].Item)
					{
						if (BCI.BCItemSlots[j].ItemUnit.Count >= CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[i].Count)
						{
							isChecked = true;
						}
					}
				}

				if (!isChecked)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Cancelling needs a selected job, and it is refused when CraftInfo reports the current job as
	/// the first one.
	/// </summary>
	public bool IsCancelValid()
	{
		if (!IsCraftJobSelected())
			return false;

		return !CraftInfo.IsCurrentJobFirst();
	}

	public bool IsCraftJobSelected()
	{
		return CraftInfo.CurrentCraftJob != null;
	}

	/// <summary>
	/// Read from CraftItem.CraftType. NTFinishCraftJob uses it to decide how output is placed in
	/// the slots.
	/// </summary>
	public enum CRAFT_TYPE
	{
		CRAFT,
		DISMANTLE,
		COOK,
		BUTCHER,
	}

	/// <summary>
	/// With no current job this reports CRAFT as a default.
	/// </summary>
	public CRAFT_TYPE GetCraftType()
	{
		if (CraftInfo.CurrentCraftJob == null)
			return CRAFT_TYPE.CRAFT;

		return CraftInfo.CurrentCraftJob.CraftItem.CraftType;
	}

	/// <summary>
	/// The message, including the skill sync computed from the job's SkillValue, is built before
	/// NTFinishCraftJob advances to the next job. Creatures are destroyed and surplus or foreign
	/// items are ejected before the slots are emptied. The job is then finished locally and the
	/// message is broadcast to clients.
	/// </summary>
	public void NTFinishCraftJobServer(Npc npc)
	{
		NTS_BuildComponentCraftFinishCraftJob nt = new NTS_BuildComponentCraftFinishCraftJob
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			NTIdentityIDBuildComponent = NTIdentity.ID,
			NTS_NpcSkillSyncInfo = NpcAttributeManager.ASV_CraftingServer(npc, CraftInfo.CurrentCraftJob.CraftItem.SkillValue)
		};

		DismantleCreatures(NTTimeManager.NTTimeGame);

		ClearFromOverItems();
		NTFinishCraftJob(nt);
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftFinishCraftJob(nt);
	}

	/// <summary>
	/// The client applies the server's skill sync first, then runs the same finish steps the server
	/// ran.
	/// </summary>
	public void NTFinishCraftJobClient(NTS_BuildComponentCraftFinishCraftJob nts)
	{
		NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfo);
		NTFinishCraftJob(nts);
	}

	/// <summary>
	/// The server has already destroyed the butchered creatures in NTFinishCraftJobServer, so only
	/// clients do it here. All slots are then emptied and refilled from the job's output. CRAFT and
	/// COOK put the output unit in slot 0. BUTCHER and DISMANTLE put ItemUnitsDismantle[i] into
	/// slot i, which needs at least that many slots. Finally the job is advanced, the view is
	/// refreshed, and SetInUseColonist(false) also restores the kitchen visuals.
	/// </summary>
	private void NTFinishCraftJob(NTS_BuildComponentCraftFinishCraftJob nts)
	{
		if (!NTSettings.IsServer())
		{
			DismantleCreatures(nts.TimeStamp);
		}

		//Clear Items
		foreach (BCItemSlot bcis in BCI.BCItemSlots)
		{
			bcis.SetNull();
		}

		//Add Items
		if (CraftInfo.CurrentCraftJob.CraftItem.CraftType == CRAFT_TYPE.CRAFT)
		{
			// Because every slot was emptied just above, the output never merges with leftover
			// inputs.
			BCI.BCItemSlots[0].AddAndSet(CraftInfo.CurrentCraftJob.CraftItem.ItemUnit, BuildComponentTransparentConroller.IsVisible);
		}
		else if (CraftInfo.CurrentCraftJob.CraftItem.CraftType == CRAFT_TYPE.COOK)
		{
			BCI.BCItemSlots[0].AddAndSet(CraftInfo.CurrentCraftJob.CraftItem.ItemUnit, BuildComponentTransparentConroller.IsVisible);
		}
		else if (CraftInfo.CurrentCraftJob.CraftItem.CraftType == CRAFT_TYPE.BUTCHER)
		{
			for (int i = 0; i < CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle.Count; i++)
			{
				BCI.BCItemSlots[i].AddAndSet(CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle[i], BuildComponentTransparentConroller.IsVisible);
			}
		}
		else if (CraftInfo.CurrentCraftJob.CraftItem.CraftType == CRAFT_TYPE.DISMANTLE)
		{
			for (int i = 0; i < CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle.Count; i++)
			{
				BCI.BCItemSlots[i].AddAndSet(CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle[i], BuildComponentTransparentConroller.IsVisible);
			}
		}

		CraftInfo.FinishCurrentJob();
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
		SetInUseColonist(false, nts.TimeStamp);
	}

	/// <summary>
	/// Acts only for BUTCHER jobs. Each occupied slot that references a Creature records one
	/// statistic entry for the item ID and runs the mood check for a butchered NPC. The creature is
	/// then destroyed and the slot emptied, so the finish step does not see it again.
	/// </summary>
	private void DismantleCreatures(long timeStamp)
	{
		if (CraftInfo.CurrentCraftJob.CraftItem.CraftType != CRAFT_TYPE.BUTCHER)
			return;

		foreach (BCItemSlot bcis in BCI.BCItemSlots)
		{
			if (!bcis.IsNull() && bcis.ItemUnit.ReferencedObject is Creature)
			{
				AIStatisticsManager.AddAIPlayerStatisticCreatureFromObject(ProgressLockInNpcProgress.GetReferencedObject(), bcis.ItemUnit.Item.PSIItem.ID, 1, 0);
				MoodFunctions.CheckNpcDestroyed((Creature)bcis.ItemUnit.ReferencedObject, GetLockedObject(), transform.position, timeStamp, MoodFunctions.NPC_DESTROY_TYPE.BUTCHERED);
				MainManager.NpcManager.DestroyCreature((Creature)bcis.ItemUnit.ReferencedObject, timeStamp);
				bcis.SetNull();
			}
		}
	}

	/// <summary>
	/// Clearing the waiting flag lets the user send a new request after the server rejected the
	/// last one.
	/// </summary>
	public void InValidFromNTS(NTS_BuildComponentCraftJobActionInvalid nts)
	{
		SetIsWFSV(false);
		Log.Writeln(Log.NTERR, "BuildComponentCraft - JobAction Invalid");
	}

	/// <summary>
	/// Search order is the butcher list first, then slots, so the earliest list item that is
	/// present wins. It returns Null when there is no job, when the job's output is not an
	/// ItemButcher, or when nothing matches.
	/// </summary>
	public ItemUnitResource GetValidItemUnitButcher()
	{
		if ((CraftInfo.CurrentCraftJob == null) || !(CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item is ItemButcher))
			return ItemUnitResource.Null();

		ItemButcher ib = (ItemButcher)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item;
		List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(ib.PSIButcher.ButcherType);

		foreach (Item iiitem in itemsForFood)
		{
			for (int i = 0; i < BCI.BCItemSlots.Count; i++)
			{
				if (BCI.BCItemSlots[i].ItemUnit.Item == iiitem)
				{
					return BCI.BCItemSlots[i].ItemUnit;
				}
			}
		}

		return ItemUnitResource.Null();
	}

	/// <summary>
	/// For each occupied slot, kitchen slots are compared with the food-type lists and every other
	/// type with ItemUnitsCraft. A matching slot keeps its required amount, and the excess is
	/// passed to IF.GetPartOfItemUnit, whose result is queued. For example, a RequiredCount of 2
	/// against a slot of 5 gives an excess of 3. A slot matching nothing is queued whole and
	/// emptied. Everything queued is spawned at GetTerrainBlockItemSpawn under the owner's ID. With
	/// no current job, nothing is spawned.
	/// </summary>
	public void ClearFromOverItems()
	{
		itemUnits.Clear();
		if (CraftInfo.CurrentCraftJob == null)
			return;

		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (BCI.BCItemSlots[i].IsNull())
				continue;

			bool slotCorrect = false;

			if (ComponentType == COMPONENT_TYPE.KITCHEN)
			{
				List<PSIFoodCookInfo> foodCookInfos = ((ItemFood)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;

				foreach (PSIFoodCookInfo info in foodCookInfos)
				{
					List<Item> itemsForFood = ItemDataBase.GetFoodTypeItemListSL(info.FoodType);
					for (int j = 0; j < itemsForFood.Count; j++)
					{
						if (BCI.BCItemSlots[i].ItemUnit.Item == itemsForFood[j])
						{
							slotCorrect = true;
							int diff = BCI.BCItemSlots[i].ItemUnit.Count - info.RequiredCount;
							if (diff > 0)
							{
								ItemUnitResource iun = IF.GetPartOfItemUnit(ref BCI.BCItemSlots[i].ItemUnit, diff);
								itemUnits.Add(iun);
							}
						}
					}
				}
			}
			else
			{
				for (int j = 0; j < CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft.Count; j++)
				{
					if (BCI.BCItemSlots[i].ItemUnit.Item == CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[j].Item)
					{
						slotCorrect = true;
						int diff = BCI.BCItemSlots[i].ItemUnit.Count - CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[j].Count;
						if (diff > 0)
						{
							ItemUnitResource iun = IF.GetPartOfItemUnit(ref BCI.BCItemSlots[i].ItemUnit, diff);
							itemUnits.Add(iun);
						}
					}
				}
			}

			if (!slotCorrect)
			{
				ItemUnitResource iun = BCI.BCItemSlots[i].ItemUnit;
				itemUnits.Add(iun);
				BCI.BCItemSlots[i].SetNull();
			}
		}

		ItemCreator.TrySpawnItemUnitServer(itemUnits, GetTerrainBlockItemSpawn(), NTIdentity.OwnerID);
	}

	/// <summary>
	/// Does nothing while a request is pending. The local queue does not change here; it changes
	/// only when SetAddCraftJobServer or SetAddCraftJobClient handles the message.
	/// </summary>
	public void SendAddCraftJob()
	{
		if (IsWFSV())
			return;

		SetIsWFSV(true);
		NTS_BuildComponentCraftAddCraftJob nts = CraftInfo.CreateNTSAddCraftJob();
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftAddCraftJob(nts);
	}

	/// <summary>
	/// Raises JobIDCounter past the received ID, so IDs created later cannot repeat it, then adds
	/// the job to CraftInfo.
	/// </summary>
	public void SetAddCraftJobServer(ref NTS_BuildComponentCraftAddCraftJob nts)
	{
		SetIsWFSV(false);
		JobIDCounter = Math.Max(JobIDCounter, nts.CraftJobID + 1);
		CraftInfo.AddCraftJobFromNTS(nts);
		AddCraftJob(nts);
	}

	/// <summary>
	/// Mirrors the server handler exactly, so both sides keep the same counter and queue.
	/// </summary>
	public void SetAddCraftJobClient(NTS_BuildComponentCraftAddCraftJob nts)
	{
		SetIsWFSV(false);
		JobIDCounter = Math.Max(JobIDCounter, nts.CraftJobID + 1);
		CraftInfo.AddCraftJobFromNTS(nts);
		AddCraftJob(nts);
	}

	/// <summary>
	/// After the next job is selected, a butcher whose current job is the newly added one looks for
	/// the first occupied, non-zero slot whose item ID appears in the job's ItemInfos. The job is
	/// then rebuilt from that item, so the creature already in the station sets its time, skill and
	/// outputs.
	/// </summary>
	private void AddCraftJob(NTS_BuildComponentCraftAddCraftJob nts)
	{
		CraftInfo.SelectNextCraftJob();
		if ((CraftInfo.CurrentCraftJob != null) && (ComponentType == COMPONENT_TYPE.BUTCHER) && (CraftInfo.CurrentCraftJob.ID == nts.CraftJobID))
		{
			bool found = false;
			for (int i = 0; i < BCI.BCItemSlots.Count; i++)
			{
				if (BCI.BCItemSlots[i].IsNull() || BCI.BCItemSlots[i].IsZero())
					continue;

				foreach (CraftInfo.CraftItemInfo ciinfo in CraftInfo.CurrentCraftJob.ItemInfos)
				{
					if (ciinfo.ItemID == BCI.BCItemSlots[i].ItemUnit.Item.PSIItem.ID)
					{
						TryReInitItemButcher(BCI.BCItemSlots[i].ItemUnit);
						found = true;
						break;
					}
				}

				if (found)
					break;
			}
		}
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// Does nothing while a request is pending. The job is removed only when the handlers process
	/// the message.
	/// </summary>
	public void SendDeleteCraftJob(CraftInfo.CraftJob craftJob)
	{
		if (IsWFSV())
			return;

		SetIsWFSV(true);
		NTS_BuildComponentCraftDeleteCraftJob nts = CraftInfo.CreateNTSDeleteCraftJob(craftJob);
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftDeleteCraftJob(nts);
	}

	/// <summary>
	/// Whether the deleted job was current must be read before deletion. If CraftInfo rejects the
	/// delete, the method returns false and leaves the waiting flag set. If the current job was
	/// deleted, every NPC working on it has its job finished with the craft-job-cancel reason.
	/// </summary>
	public bool SetDeleteCraftJobServer(ref NTS_BuildComponentCraftDeleteCraftJob nts)
	{
		bool jobIsCurrentJob = CraftInfo.IsCraftJobCurrentCraftJob(nts.CraftJobID);
		if (!CraftInfo.DeleteCraftJobFromNTS(nts))
			return false;
		SetIsWFSV(false);
		CraftInfo.SelectNextCraftJob();
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
		if (jobIsCurrentJob)
		{
			List<Creature> creatures = MainManager.NpcJobManager.GetAllNpcsAffectedByBuildComponentCraftJob(this);
			NpcJobManager.FinishJobsServer(creatures, JobBase.JOB_FINISHREASON_CRAFTJOB_CANCEL);
		}

		return true;
	}

	/// <summary>
	/// Applies the delete without the NPC job handling, which only the server performs.
	/// </summary>
	public void SetDeleteCraftJobClient(NTS_BuildComponentCraftDeleteCraftJob nts)
	{
		SetIsWFSV(false);
		CraftInfo.DeleteCraftJobFromNTS(nts);
		CraftInfo.SelectNextCraftJob();
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// Does nothing while a request is pending. The edit content comes from
	/// CraftInfo.CreateNTSEditCraftJob.
	/// </summary>
	public void SendEditCraftJob()
	{
		if (IsWFSV())
			return;

		SetIsWFSV(true);
		NTS_BuildComponentCraftEditCraftJob nts = CraftInfo.CreateNTSEditCraftJob();
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftEditCraftJob(nts);
	}

	/// <summary>
	/// Returns false when CraftInfo rejects the edit, leaving the waiting flag set.
	/// </summary>
	public bool SetEditCraftJobServer(ref NTS_BuildComponentCraftEditCraftJob nts)
	{
		bool jobIsCurrentJob = CraftInfo.IsCraftJobCurrentCraftJob(nts.CraftJobID);
		if (CraftInfo.EditCraftJobFromNTS(nts) == false)
			return false;
		SetIsWFSV(false);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);

		return true;
	}

	public void SetEditCraftJobClient(NTS_BuildComponentCraftEditCraftJob nts)
	{
		SetIsWFSV(false);
		CraftInfo.EditCraftJobFromNTS(nts);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// The neighbour lookup comes first. Moving the top job up or the bottom job down finds no
	/// neighbour and returns before the waiting flag is touched.
	/// </summary>
	public void SendSwapCraftJob(CraftInfo.CraftJob craftJob0, bool isUp)
	{
		CraftInfo.CraftJob craftJob1 = CraftInfo.GetCraftJobUpDown(craftJob0, isUp);
		if (craftJob1 == null)
			return;

		if (IsWFSV())
			return;

		SetIsWFSV(true);
		NTS_BuildComponentCraftSwapCraftJob nts = CraftInfo.CreateNTSSwapCraftJob(craftJob0.ID, craftJob1.ID);
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftSwapCraftJob(nts);
	}

	/// <summary>
	/// Returns false when CraftInfo rejects the swap, without clearing the waiting flag.
	/// </summary>
	public bool SetSwapCraftJobServer(ref NTS_BuildComponentCraftSwapCraftJob nts)
	{
		if (!CraftInfo.SwapCraftJobFromNTS(nts))
			return false;
		SetIsWFSV(false);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);

		return true;
	}

	public void SetSwapCraftJobClient(NTS_BuildComponentCraftSwapCraftJob nts)
	{
		SetIsWFSV(false);
		CraftInfo.SwapCraftJobFromNTS(nts);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// Requires a selected job and no pending request before sending.
	/// </summary>
	public void SendCancelCraftJob()
	{
		if (!IsCraftJobSelected())
			return;

		if (IsWFSV())
			return;

		SetIsWFSV(true);
		NTS_BuildComponentCraftCancelCraftJob nts = CraftInfo.CreateNTSCancelCraftJob();
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftCancelCraftJob(nts);
	}

	/// <summary>
	/// On an accepted cancel, all NPCs working on this station's craft job have their jobs
	/// finished, and then the view is refreshed.
	/// </summary>
	public bool SetCancelCraftJobServer(ref NTS_BuildComponentCraftCancelCraftJob nts)
	{
		if (!CraftInfo.CancelCraftJobFromNTS(nts))
			return false;
		SetIsWFSV(false);
		List<Creature> creatures = MainManager.NpcJobManager.GetAllNpcsAffectedByBuildComponentCraftJob(this);
		NpcJobManager.FinishJobsServer(creatures, JobBase.JOB_FINISHREASON_CRAFTJOB_CANCEL);

		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);

		return true;
	}

	public void SetCancelCraftJobClient(NTS_BuildComponentCraftCancelCraftJob nts)
	{
		SetIsWFSV(false);
		CraftInfo.CancelCraftJobFromNTS(nts);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// For a butcher, each added item rebuilds the current job's timing and outputs from that item.
	/// This expects a current job to exist.
	/// </summary>
	public override void OnAddItem(ItemUnitResource itemUnit)
	{
		base.OnAddItem(itemUnit);

		if (ComponentType == COMPONENT_TYPE.BUTCHER)
		{
			TryReInitItemButcher(itemUnit);
		}
	}

	/// <summary>
	/// ProgressTime and SkillValue are copied from the item's dismantle data. ItemUnitsDismantle is
	/// rebuilt with one unit per spawned entry, using that entry's item ID and count. The progress
	/// controller restarts with the new time. These outputs are what NTFinishCraftJob later places
	/// into the slots.
	/// </summary>
	private void TryReInitItemButcher(ItemUnitResource itemUnit)
	{
		CraftInfo.CurrentCraftJob.CraftItem.ProgressTime = itemUnit.Item.PSIDismantle.ProgressTime;
		CraftInfo.CurrentCraftJob.CraftItem.SkillValue = itemUnit.Item.PSIDismantle.SkillValue;

		CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle.Clear();
		foreach (PSIItemUnit psiiu in itemUnit.Item.PSIDismantle.PropertyStructItemUnitsSpawned)
		{
			CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsDismantle.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(psiiu.IDItem), psiiu.Count, null, new ItemUnitResource.StatusX()));
		}

		NTProgressController.ReInit(CraftInfo.CurrentCraftJob.CraftItem.ProgressTime);
	}

	/// <summary>
	/// The server applies the switch locally, then sends the same message to clients.
	/// </summary>
	public void SendSwitchCurrentCraftJobServer(CraftInfo.CraftJob craftJob)
	{
		NTS_BuildComponentCraftSwitchCurrentJob nts = new NTS_BuildComponentCraftSwitchCurrentJob
		{
			NTIdentityIDBuildComponent = NTIdentity.ID,
			CraftJobID = craftJob.ID,
		};
		SwitchCurrentCraftJobServer(nts);
		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentCraftSwitchCurrentJob(nts);
		Log.Writeln("AutoSwitch sent : CRAFT");
	}

	/// <summary>
	/// Clients apply the received switch through the same private method the server uses.
	/// </summary>
	public void SwitchCurrentCraftJobServerClient(NTS_BuildComponentCraftSwitchCurrentJob nts)
	{
		SwitchCurrentCraftJobServer(nts);
	}

	private void SwitchCurrentCraftJobServer(NTS_BuildComponentCraftSwitchCurrentJob nts)
	{
		CraftInfo.SelectSpecificCraftJob(nts.CraftJobID);
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// Flips the flag, then sends the new value through the state update path.
	/// </summary>
	public void ChangeAutoSwitchClient()
	{
		IsAutoSwitch = !IsAutoSwitch;
		SendNTStateUpdateClient();
	}

	/// <summary>
	/// The new state is applied locally before it is queued, keyed by this component's identity ID,
	/// so the local view updates at once.
	/// </summary>
	public void SendNTStateUpdateClient()
	{
		NTS_StateUpdateBuildComponentCraft nts = new NTS_StateUpdateBuildComponentCraft
		{
			NTIdentityIDBuildComponent = NTIdentity.ID,
			IsAutoSwitch = IsAutoSwitch
		};

		NTStateUpdateFromNTS(nts);
		MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBuildComponentCraft.AddStateUpdate(NTIdentity.ID, nts);
	}

	public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentCraft nts)
	{
		IsAutoSwitch = nts.IsAutoSwitch;
		MainManager.MainPlayer.PlayerBuildComponentController.TryReInitBuildComponentCraft(this);
	}

	/// <summary>
	/// NULL means no decision or no slot was found. VALID means iCC and slotIndex are set. FULL
	/// means the slot already holds enough. NO_RES_FOUND means no source container was found.
	/// </summary>
	public enum ITEMCONTAINER_RETURN_TYPE
	{
		NULL,
		VALID,
		FULL,
		NO_RES_FOUND
	}

	/// <summary>
	/// A null craftJob falls back to the current job. Kitchens and butchers use typeIndex, while
	/// every other type uses ItemUnitsCraft and isSearchMaxCount instead.
	/// </summary>
	public ITEMCONTAINER_RETURN_TYPE GetICC_FromDirectJob(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, byte typeIndex, ref ItemContainerCollector iCC, ref int slotIndex, bool isSearchMaxCount = false)
	{
		if (craftJob == null)
		{
			craftJob = CraftInfo.CurrentCraftJob;
		}

		if (ComponentType == COMPONENT_TYPE.KITCHEN)
		{
			return GetICC_CookFromDirectJob(npc, craftJob, itemIndex, typeIndex, ref iCC, ref slotIndex);
		}
		else if (ComponentType == COMPONENT_TYPE.BUTCHER)
		{
			return GetICC_ButcherFromDirectJob(npc, craftJob, itemIndex, typeIndex, ref iCC, ref slotIndex);
		}


		return GetICC_Craft(npc, craftJob, itemIndex, ref iCC, ref slotIndex, isSearchMaxCount);
	}

	private bool ContainsItem(CraftInfo.CraftJob cj, int id, byte typeIndex)
	{
		return CraftInfo.ContainsItemInfo(cj.ItemInfos, id, typeIndex);
	}

	/// <summary>
	/// The item's type byte comes from ItemContainerManager.IsType for the given owner. That type
	/// and the item ID must both appear in the job's ItemInfos.
	/// </summary>
	private bool IsOfNeededItem(CraftInfo.CraftJob cj, ItemUnitResource itemUnit, int ownerID)
	{
		if (itemUnit.IsNull())
			return false;

		byte type = ItemContainerManager.IsType(itemUnit, ownerID);
		return CraftInfo.ContainsItemInfo(cj.ItemInfos, itemUnit.Item.PSIItem.ID, type);
	}

	/// <summary>
	/// Returns false when there is no current job, or when a butcher item already sits in a slot,
	/// so no second creature is fetched. It also returns false when the container's item is not
	/// listed in ItemInfos for its type. Otherwise the result depends on whether the NPC has a
	/// valid path to the container's terrain block.
	/// </summary>
	public bool CheckItemContainerValidButcher(Npc npc, ItemContainer itemContainer)
	{
		if (CraftInfo.CurrentCraftJob == null)
			return false;

		ItemUnitResource itemUnit = GetValidItemUnitButcher();
		if (!itemUnit.IsNull())
			return false;

		if (!IsOfNeededItem(CraftInfo.CurrentCraftJob, itemContainer.ItemSlot.ItemUnit, npc.NTIdentity.OwnerID))
			return false;

		bool valid = TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController.GetCurrentTerrainBlock(), itemContainer.TerrainBlock, npc.NpcMoveController.TPNL);
		return valid;
	}

	/// <summary>
	/// Tries the Type of each ItemInfos entry in order, calling TryCreateICC_0 before each attempt.
	/// It writes itemIndex as 0 and typeIndex as the type being tried. The first VALID result wins;
	/// otherwise the last result is returned, or NULL when the job is null or has no entries.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_ButcherFromJobSearch(Npc npc, CraftInfo.CraftJob craftJob, ref ItemContainerCollector iCC, ref int slotIndex, ref int itemIndex, ref byte typeIndex)
	{
		ITEMCONTAINER_RETURN_TYPE itemContainerReturnTypeNull = ITEMCONTAINER_RETURN_TYPE.NULL;
		if (craftJob == null)
			return itemContainerReturnTypeNull;

		for (int i = 0; i < craftJob.ItemInfos.Count; i++)
		{
			MainManager.ItemContainerManager.TryCreateICC_0();

			itemIndex = 0;
			typeIndex = craftJob.ItemInfos[i].Type;
			itemContainerReturnTypeNull = GetICC_Butcher(npc, craftJob, 0, craftJob.ItemInfos[i].Type, ref iCC, ref slotIndex);
			if (itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.VALID)
				return itemContainerReturnTypeNull;
		}

		return itemContainerReturnTypeNull;
	}

	/// <summary>
	/// TryCreateICC_0 runs before GetICC_Butcher, the same order GetICC_ButcherFromJobSearch uses.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_ButcherFromDirectJob(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, byte typeIndex, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		MainManager.ItemContainerManager.TryCreateICC_0();

		return GetICC_Butcher(npc, craftJob, itemIndex, typeIndex, ref iCC, ref slotIndex);
	}

	/// <summary>
	/// If a slot already holds an item from the butcher list, that slot decides the result: FULL,
	/// or VALID with a collector. Otherwise each list item that the job's ItemInfos accepts under
	/// typeIndex becomes a 1-count unit. It is tried against an existing slot, then a new slot, and
	/// the loop stops at the first VALID.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_Butcher(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, byte typeIndex, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		ITEMCONTAINER_RETURN_TYPE itemContainerReturnTypeNull = ITEMCONTAINER_RETURN_TYPE.NULL;
		if (craftJob == null)
			return itemContainerReturnTypeNull;

		ItemButcher ib = (ItemButcher)craftJob.CraftItem.ItemUnit.Item;

		List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(ib.PSIButcher.ButcherType);

		// This static filter is set only around TryCreateICC_1 and is reset to ICVALIDTYPENULL
		// right after. Without the reset, later container searches would still filter by this
		// type.
		ItemContainerManager.ICVALID_ISLOOKINGFORTYPE = new ItemContainerManager.ICValidType
		{
			IsSpecial = false,
			Type = typeIndex
		};
		MainManager.ItemContainerManager.TryCreateICC_1(npc.NpcMoveController.GetCurrentTerrainBlock(), itemsForFood, npc.NTIdentity.OwnerID, ItemContainerManager.ICValidFunctionAll);
		//taking all

		//DefaultValues
		ItemContainerManager.ICVALID_ISLOOKINGFORTYPE = ItemContainerManager.ICVALIDTYPENULL;

		itemContainerReturnTypeNull = IsItemAlreadyThereICC_Butcher(npc, ref iCC, itemsForFood, 1, ref slotIndex);
		if (itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.VALID || itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.FULL)
			return itemContainerReturnTypeNull;

		for (int i = 0; i < itemsForFood.Count; i++)
		{
			if (!ContainsItem(craftJob, itemsForFood[i].PSIItem.ID, typeIndex))
				continue;

			ItemUnitResource iun = ItemUnitResource.NewItemUnitResource((ItemResource)itemsForFood[i], 1, null, new ItemUnitResource.StatusX());

			itemContainerReturnTypeNull = CheckICC_ButcherCraftSlotAlreadyExists(npc, iun, ref iCC, ref slotIndex);
			if (itemContainerReturnTypeNull != ITEMCONTAINER_RETURN_TYPE.NULL)
				return itemContainerReturnTypeNull;

			itemContainerReturnTypeNull = SearchICC_ButcherNewSlot(craftJob, npc, iun, ref iCC, ref slotIndex);
			if (itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.VALID)
				break;
		}

		return itemContainerReturnTypeNull;
	}

	/// <summary>
	/// The first slot holding the same item decides. The amount still needed is the wanted count
	/// minus the present count: with 1 wanted and 1 present the result is FULL, and with 3 wanted
	/// and 1 present a collector is requested for 2.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE CheckICC_ButcherCraftSlotAlreadyExists(Npc npc, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (!BCI.BCItemSlots[i].IsNull() && BCI.BCItemSlots[i].ItemUnit.Item == itemUnit.Item)
			{
				slotIndex = i;
				int diff = itemUnit.Count - BCI.BCItemSlots[i].ItemUnit.Count;
				if (diff <= 0)
				{
					return ITEMCONTAINER_RETURN_TYPE.FULL;
				}
				iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, true, diff);
				if (iCC == null)
				{
					return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
				}
				return ITEMCONTAINER_RETURN_TYPE.VALID;
			}
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// Takes the first slot that is empty or holds something outside the butcher list, and requests
	/// a collector for the unit's full count.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE SearchICC_ButcherNewSlot(CraftInfo.CraftJob craftJob, Npc npc, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (!BCI.BCItemSlots[i].IsNull() && IsOfNeededItemICC_Butcher(BCI.BCItemSlots[i].ItemUnit.Item, craftJob))
			{
				continue;
			}

			slotIndex = i;
			iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, true, itemUnit.Count);
			if (iCC == null)
			{
				return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
			}

			return ITEMCONTAINER_RETURN_TYPE.VALID;
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// True when the item is an ItemButcher listed under its own butcher type. The job is only
	/// checked for null.
	/// </summary>
	private bool IsOfNeededItemICC_Butcher(Item item, CraftInfo.CraftJob craftJob)
	{
		if (craftJob == null)
			return false;

		if (!(item is ItemButcher))
			return false;

		ItemButcher itembutcher = (ItemButcher)item;

		List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(itembutcher.PSIButcher.ButcherType);
		for (int i = 0; i < itemsForFood.Count; i++)
		{
			if (itemsForFood[i] == item)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Slots form the outer loop and items the inner loop, so the lowest slot holding any listed
	/// item decides. The result is FULL when that slot already holds count or more.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE IsItemAlreadyThereICC_Butcher(Npc npc, ref ItemContainerCollector iCC, List<Item> items, int count, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			foreach (Item item in items)
			{
				if (!BCI.BCItemSlots[i].IsNull() && BCI.BCItemSlots[i].ItemUnit.Item == item)
				{
					slotIndex = i;
					int diff = count - BCI.BCItemSlots[i].ItemUnit.Count;
					if (diff <= 0)
					{
						return ITEMCONTAINER_RETURN_TYPE.FULL;
					}

					iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, (ItemResource)item, npc.NTIdentity.OwnerID, true, count);
					if (iCC == null)
					{
						return ITEMCONTAINER_RETURN_TYPE.NULL;
					}

					return ITEMCONTAINER_RETURN_TYPE.VALID;
				}
			}
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// TryCreateICC_0 runs before GetICC_Cook, the same order the butcher path uses.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_CookFromDirectJob(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, byte typeIndex, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		MainManager.ItemContainerManager.TryCreateICC_0();

		return GetICC_Cook(npc, craftJob, itemIndex, typeIndex, ref iCC, ref slotIndex);
	}


	/// <summary>
	/// itemIndex selects one cook info; an index past the end returns NULL. Containers holding that
	/// food type's items are loaded through TryCreateICC_1. A slot already holding one of those
	/// items decides the result at once, using RequiredCount. Otherwise candidates are tried
	/// against an existing slot and then a new slot, stopping at the first VALID.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_Cook(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, byte typeIndex, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		ITEMCONTAINER_RETURN_TYPE itemContainerReturnTypeNull = ITEMCONTAINER_RETURN_TYPE.NULL;

		if (craftJob == null)
			return itemContainerReturnTypeNull;

		List<PSIFoodCookInfo> foodCookInfos = ((ItemFood)craftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;
		if (foodCookInfos.Count <= itemIndex)
			return itemContainerReturnTypeNull;

		List<Item> itemsForFood = ItemDataBase.GetFoodTypeItemListSL(foodCookInfos[itemIndex].FoodType);
		MainManager.ItemContainerManager.TryCreateICC_1(npc.NpcMoveController.GetCurrentTerrainBlock(), itemsForFood, npc.NTIdentity.OwnerID, ItemContainerManager.ICValidFunctionAll);
		//taking all

		itemContainerReturnTypeNull = IsItemAlreadyThereICC_Cook(npc, ref iCC, itemsForFood, foodCookInfos[itemIndex].RequiredCount, ref slotIndex);
		if (itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.VALID || itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.FULL)
			return itemContainerReturnTypeNull;

		for (int i = 0; i < itemsForFood.Count; i++)
		{
			if (ContainsItem(craftJob, itemsForFood[i].PSIItem.ID, typeIndex))
				continue;

			ItemUnitResource iun = ItemUnitResource.NewItemUnitResource((ItemResource)itemsForFood[i], foodCookInfos[itemIndex].RequiredCount, null, new ItemUnitResource.StatusX());

			itemContainerReturnTypeNull = CheckICC_CookCraftSlotAlreadyExists(npc, iun, ref iCC, ref slotIndex);
			if (itemContainerReturnTypeNull != ITEMCONTAINER_RETURN_TYPE.NULL)
				return itemContainerReturnTypeNull;

			itemContainerReturnTypeNull = SearchICC_CookNewSlot(craftJob, npc, iun, ref iCC, ref slotIndex);
			if (itemContainerReturnTypeNull == ITEMCONTAINER_RETURN_TYPE.VALID)
				break;
		}

		return itemContainerReturnTypeNull;
	}

	/// <summary>
	/// Example: with a RequiredCount of 3 and a slot holding 1 of the same item, a collector is
	/// requested for 2. With 3 or more present, the result is FULL.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE CheckICC_CookCraftSlotAlreadyExists(Npc npc, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (!BCI.BCItemSlots[i].IsNull() && BCI.BCItemSlots[i].ItemUnit.Item == itemUnit.Item)
			{
				slotIndex = i;
				int diff = itemUnit.Count - BCI.BCItemSlots[i].ItemUnit.Count;
				if (diff <= 0)
				{
					return ITEMCONTAINER_RETURN_TYPE.FULL;
				}
				iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, true, diff);
				if (iCC == null)
				{
					return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
				}
				return ITEMCONTAINER_RETURN_TYPE.VALID;
			}
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// The first slot that is empty or holds a non-ingredient of the job becomes the target, and a
	/// collector is requested for the unit's full count.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE SearchICC_CookNewSlot(CraftInfo.CraftJob craftJob, Npc npc, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (!BCI.BCItemSlots[i].IsNull() && IsOfNeededItemICC_Cook(BCI.BCItemSlots[i].ItemUnit.Item, craftJob))
			{
				continue;
			}

			slotIndex = i;
			iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, true, itemUnit.Count);
			if (iCC == null)
			{
				return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
			}

			return ITEMCONTAINER_RETURN_TYPE.VALID;
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// True when the item appears in the food-type list of any cook info of the job's ItemFood
	/// output. A null job gives false.
	/// </summary>
	private bool IsOfNeededItemICC_Cook(Item item, CraftInfo.CraftJob craftJob)
	{
		if (craftJob == null)
			return false;

		List<PSIFoodCookInfo> foodCookInfos = ((ItemFood)craftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;
		foreach (PSIFoodCookInfo info in foodCookInfos)
		{
			List<Item> listOfItems = ItemDataBase.GetFoodTypeItemListSL(info.FoodType);
			for (int j = 0; j < listOfItems.Count; j++)
			{
				if (listOfItems[j] == item)
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Follows the same slot-first search as the butcher version: the first slot holding any listed
	/// item decides, and it gives FULL when it already holds count or more.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE IsItemAlreadyThereICC_Cook(Npc npc, ref ItemContainerCollector iCC, List<Item> items, int count, ref int slotIndex)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			foreach (Item item in items)
			{
				if (!BCI.BCItemSlots[i].IsNull() && BCI.BCItemSlots[i].ItemUnit.Item == item)
				{
					slotIndex = i;
					int diff = count - BCI.BCItemSlots[i].ItemUnit.Count;
					if (diff <= 0)
					{
						return ITEMCONTAINER_RETURN_TYPE.FULL;
					}

					iCC = MainManager.ItemContainerManager.TryCreateICC_2(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, (ItemResource)item, npc.NTIdentity.OwnerID, true, count);
					if (iCC == null)
					{
						return ITEMCONTAINER_RETURN_TYPE.NULL;
					}

					return ITEMCONTAINER_RETURN_TYPE.VALID;
				}
			}
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	/// <summary>
	/// itemIndex selects one ItemUnitsCraft requirement; an index past the end gives NULL. A slot
	/// that already holds the item takes priority, and a new slot is searched only when none does.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE GetICC_Craft(Npc npc, CraftInfo.CraftJob craftJob, int itemIndex, ref ItemContainerCollector iCC, ref int slotIndex, bool isSearchMaxCount)
	{
		ITEMCONTAINER_RETURN_TYPE itemContainerReturnTypeNull = ITEMCONTAINER_RETURN_TYPE.NULL;

		if (craftJob == null)
			return itemContainerReturnTypeNull;

		if (craftJob.CraftItem.ItemUnitsCraft.Count <= itemIndex)
			return itemContainerReturnTypeNull;

		ItemUnitResource iun = craftJob.CraftItem.ItemUnitsCraft[itemIndex];

		itemContainerReturnTypeNull = CheckCraftSlotAlreadyExists(npc, iun, ref iCC, ref slotIndex, isSearchMaxCount);
		if (itemContainerReturnTypeNull != ITEMCONTAINER_RETURN_TYPE.NULL)
			return itemContainerReturnTypeNull;


		itemContainerReturnTypeNull = SearchNewSlot(npc, craftJob, iun, ref iCC, ref slotIndex, isSearchMaxCount);


		return itemContainerReturnTypeNull;
	}

	/// <summary>
	/// Example: a requirement of 5 against a slot of 2 requests a collector for 3, while a slot of
	/// 5 or more gives FULL. isSearchMaxCount is passed straight to the collector search.
	/// </summary>
	private ITEMCONTAINER_RETURN_TYPE CheckCraftSlotAlreadyExists(Npc npc, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int itemSlot, bool isSearchMaxCount)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			if (!BCI.BCItemSlots[i].IsNull() && BCI.BCItemSlots[i].ItemUnit.Item == itemUnit.Item)
			{
				itemSlot = i;

				int diff = itemUnit.Count - BCI.BCItemSlots[i].ItemUnit.Count;
				if (diff <= 0)
				{
					return ITEMCONTAINER_RETURN_TYPE.FULL;
				}

				iCC = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, isSearchMaxCount, ItemContainerManager.ICValidFunctionAll, diff, false);
				if (iCC == null)
				{
					return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
				}
				return ITEMCONTAINER_RETURN_TYPE.VALID;
			}
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	private ITEMCONTAINER_RETURN_TYPE SearchNewSlot(Npc npc, CraftInfo.CraftJob craftJob, ItemUnitResource itemUnit, ref ItemContainerCollector iCC, ref int itemSlot, bool isSearchMaxCount)
	{
		for (int i = 0; i < BCI.BCItemSlots.Count; i++)
		{
			// The cast selects the overload that checks ItemUnitsCraft, not the ItemInfos overload
			// that takes an ItemUnitResource.
			if (!BCI.BCItemSlots[i].IsNull() && IsOfNeededItem(craftJob, (Item)BCI.BCItemSlots[i].ItemUnit.Item))
			{
				continue;
			}

			itemSlot = i;
			iCC = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForItem(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, itemUnit.Item, npc.NTIdentity.OwnerID, isSearchMaxCount, ItemContainerManager.ICValidFunctionAll, itemUnit.Count, false);
			if (iCC == null)
			{
				return ITEMCONTAINER_RETURN_TYPE.NO_RES_FOUND;
			}
			return ITEMCONTAINER_RETURN_TYPE.VALID;
		}

		return ITEMCONTAINER_RETURN_TYPE.NULL;
	}

	private bool IsOfNeededItem(CraftInfo.CraftJob craftJob, Item item)
	{
		for (int i = 0; i < craftJob.CraftItem.ItemUnitsCraft.Count; i++)
		{
			if (craftJob.CraftItem.ItemUnitsCraft[i].Item == item)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Works out how much of slot itemIndex should be carried away. An empty slot gives NULL. With
	/// no job, the whole stack goes. Otherwise the amount starts as the whole count and is reduced
	/// by the first matching requirement: RequiredCount for kitchens, 1 for butchers, or the
	/// ItemUnitsCraft count. For example, a requirement of 4 against a slot of 6 moves 2, while a
	/// slot of 4 gives NULL. An item that matches no requirement moves as a whole stack.
	/// </summary>
	private ITEMTARGET_RETURN_TYPE GetRequiredItemContainerTerrainZoneTargetCraft(Npc npc, int itemIndex, ref ItemContainerTerrainZoneTarget iCTT, ref ItemUnitResource itemUnit)
	{
		if (BCI.BCItemSlots[itemIndex].IsNull())
		{
			return ITEMTARGET_RETURN_TYPE.NULL;
		}

		if (CraftInfo.CurrentCraftJob == null)
		{
			iCTT = ItemContainerManager.TryCreateItemContainerTerrainZoneTarget(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, BCI.BCItemSlots[itemIndex].ItemUnit, BCI.BCItemSlots[itemIndex].ItemUnit.Count, npc.NTIdentity.OwnerID);
			if (iCTT != null)
			{
				// The returned unit is a new unit with the slot's item and count.
				itemUnit = ItemUnitResource.NewItemUnitResource(BCI.BCItemSlots[itemIndex].ItemUnit.Item, BCI.BCItemSlots[itemIndex].ItemUnit.Count, null, new ItemUnitResource.StatusX());
				return ITEMTARGET_RETURN_TYPE.VALID;
			}
			return ITEMTARGET_RETURN_TYPE.NO_TARGET_FOUND;
		}

		int diff = BCI.BCItemSlots[itemIndex].ItemUnit.Count;
		if (ComponentType == COMPONENT_TYPE.KITCHEN)
		{
			List<PSIFoodCookInfo> foodCookInfos = ((ItemFood)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item).PSIFood.PSIFoodCookInfos;

			foreach (PSIFoodCookInfo info in foodCookInfos)
			{
				List<Item> itemsForFood = ItemDataBase.GetFoodTypeItemListSL(info.FoodType);
				bool isChecked = false;
				for (int j = 0; j < itemsForFood.Count; j++)
				{
					if (itemsForFood[j] == BCI.BCItemSlots[itemIndex].ItemUnit.Item)
					{
						diff = BCI.BCItemSlots[itemIndex].ItemUnit.Count - info.RequiredCount;
						isChecked = true;
						break;
					}
				}
				if (isChecked)
					break;
			}
		}
		else if (ComponentType == COMPONENT_TYPE.BUTCHER)
		{
			ItemButcher ib = (ItemButcher)CraftInfo.CurrentCraftJob.CraftItem.ItemUnit.Item;
			List<Item> itemsForFood = ItemDataBase.GetButcherItemListSL(ib.PSIButcher.ButcherType);

			foreach (Item iiitem in itemsForFood)
			{
				if (iiitem == BCI.BCItemSlots[itemIndex].ItemUnit.Item)
				{
					diff = BCI.BCItemSlots[itemIndex].ItemUnit.Count - 1;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft.Count; i++)
			{
				if (CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[i].Item == BCI.BCItemSlots[itemIndex].ItemUnit.Item)
				{
					diff = BCI.BCItemSlots[itemIndex].ItemUnit.Count - CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[i].Count;
					break;
				}
			}
		}

		if (diff <= 0)
		{
			return ITEMTARGET_RETURN_TYPE.NULL;
		}

		iCTT = ItemContainerManager.TryCreateItemContainerTerrainZoneTarget(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NpcMoveController.TPNL, BCI.BCItemSlots[itemIndex].ItemUnit, diff, npc.NTIdentity.OwnerID);
		if (iCTT != null)
		{
			// The reported unit carries the surplus count, not the slot's full count.
			itemUnit = BCI.BCItemSlots[itemIndex].ItemUnit;
			itemUnit.Count = diff;
			return ITEMTARGET_RETURN_TYPE.VALID;
		}
		return ITEMTARGET_RETURN_TYPE.NO_TARGET_FOUND;
	}

	/// <summary>
	/// Expects a current job. It compares only the job ID.
	/// </summary>
	public bool JVFCheckCraftJobID(int id)
	{
		return CraftInfo.CurrentCraftJob.ID == id;
	}

	/// <summary>
	/// Valid only when the slot is occupied and holds exactly the given item and count.
	/// </summary>
	public bool JVFCheckCraftJobRemoveValid(int slotIndex, Item item, int count)
	{
		if (BCI.BCItemSlots[slotIndex].IsNull())
			return false;

		if (BCI.BCItemSlots[slotIndex].ItemUnit.Item != item || BCI.BCItemSlots[slotIndex].ItemUnit.Count != count)
			return false;

		return true;
	}

	/// <summary>
	/// Compares the given item with the ItemUnitsCraft requirement at the same index as the slot.
	/// </summary>
	public bool JVFCheckCraftSlotValid(int slotIndex, Item item)
	{
		if (CraftInfo.CurrentCraftJob.CraftItem.ItemUnitsCraft[slotIndex].Item == item)
			return true;

		return false;
	}

	/// <summary>
	/// Selects the rule set used throughout: KITCHEN uses cook infos, BUTCHER uses butcher lists,
	/// and CRAFT uses ItemUnitsCraft.
	/// </summary>
	public enum COMPONENT_TYPE
	{
		CRAFT,
		KITCHEN,
		BUTCHER,
	}
}
