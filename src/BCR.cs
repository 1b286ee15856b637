/*
 * Tracks the repair state of one build component. After damage it sets the health and computes the
 * repair duration from the lost health fraction. It picks the item stage whose units the repair
 * must first collect, and starts a cooldown that blocks repair. It keeps the component listed in
 * the building manager's repair list. Damage is also credited per AI player through
 * `BCRAIPlayerDamageInfo`. Items are added through a network message that the server applies
 * locally and then sends. `Init` must set `buildComponent` before `Load`, which reads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BCR {
	public BuildComponent buildComponent;
	public NTProgressController NTProgressControllerRepair = new NTProgressController();
	/// <summary>
	/// Repair stays invalid until this timer finishes; each call to `DamageBuildComponent` restarts
	/// it.
	/// </summary>
	public NTTimerExpire NTTimerExpireRepairInvalid = new NTTimerExpire();
	/// <summary>
	/// The item units for repair to make the build component completly repair
	/// </summary>
	public BCIB BCIB = new BCIB();
	public BCRAIPlayerDamageInfo BCRAIPlayerDamageInfo = new BCRAIPlayerDamageInfo();

	public BCR()
	{
	}

	public void Init(BuildComponent b, float repairInvalidTime, long timeStamp)
	{
		buildComponent = b;
		// The time is given in seconds and stored in milliseconds: 2.5 becomes 2500.
		NTTimerExpireRepairInvalid.ReInit(0, (long)(repairInvalidTime * 1000));
		ReCalculateEffectInfos(timeStamp);
	}

	public void Load(SaveBCR save)
	{
		// A saved health of 0 is read as full health.
		buildComponent.BuildComponentStatusController.CurrentHealth = save.CurrentHealth == 0 ? buildComponent.BuildComponentStatusController.MaxHealth : save.CurrentHealth;

		// Chooses the required-items stage from the restored health before `BCIB.Load` puts the
		// saved progress into it.
		TryReInitBCIB();

		BCIB.Load(save.SaveBCIB);
		NTProgressControllerRepair.Load(save.NTProgressControllerRepair);
		NTTimerExpireRepairInvalid.Load(save.NTTimerExpireRepairInvalid);
		ReCalculateEffectInfos(NTTimeManager.NTTimeGame);
		BCRAIPlayerDamageInfo.Load(save.BCRAIPlayerDamageInfo);

		// The `Contains` check keeps the component from being listed twice.
		if(IsToRepair() && !MainManager.BuildingManager.BuildComponentsToRepair.Contains(buildComponent)) MainManager.BuildingManager.BuildComponentsToRepair.Add(buildComponent);
	}

	public SaveBCR Save()
	{
		return new SaveBCR()
		{
			NTProgressControllerRepair 		= NTProgressControllerRepair.Save(),
			NTTimerExpireRepairInvalid 		= NTTimerExpireRepairInvalid.Save(),
			CurrentHealth			 		= buildComponent.BuildComponentStatusController.CurrentHealth,
			SaveBCIB				 		= BCIB.Save(),
			BCRAIPlayerDamageInfo			= BCRAIPlayerDamageInfo.Save()
		};
	}

	public void DestroyBuildComponent(object damageDealer)
	{
		// Credits all remaining health as damage to the dealer; the health itself is left
		// unchanged here.
		BCRAIPlayerDamageInfo.AddAIPlayerDamageInfo(buildComponent.BuildComponentStatusController.CurrentHealth, damageDealer);
		AICF.AICF_BuildComponentDamageActionServer(buildComponent, damageDealer, buildComponent.BuildComponentStatusController.CurrentHealth);
	}

	/// <summary>
	/// The buildComponent got damaged
	/// </summary>
	/// <param name="health">Health.</param>
	public void DamageBuildComponent(float health, long timeStamp, object damageDealer)
	{
		// `health` is the new absolute health, so the damage credited is current minus new, and it
		// must be computed before the assignment below.
		BCRAIPlayerDamageInfo.AddAIPlayerDamageInfo(buildComponent.BuildComponentStatusController.CurrentHealth - health, damageDealer);
		AICF.AICF_BuildComponentDamageActionServer(buildComponent, damageDealer, buildComponent.BuildComponentStatusController.CurrentHealth - health);

		buildComponent.BuildComponentStatusController.CurrentHealth = health;
		// Repair duration is lost fraction × build time ÷ repair speed: health 0.25, build time
		// 100 and speed 2 give 0.75 × 100 × 0.5 = 37.5.
		NTProgressControllerRepair.ReInit((1 - buildComponent.BuildComponentStatusController.GetHealthValue01()) * buildComponent.ItemBuildComponent.PSIBuildInfo.BuildTime * (1 / buildComponent.ItemBuildComponent.PSIBuildRepairInfo.RepairSpeed));
		ReCalculateEffectInfos(timeStamp);
		TryReInitBCIB();
		ResetNTTimerInvalid(timeStamp);

		if(IsToRepair())
		{
			if(!MainManager.BuildingManager.BuildComponentsToRepair.Contains(buildComponent))
				MainManager.BuildingManager.BuildComponentsToRepair.Add(buildComponent);
		}

		BCMEffectTypeController.TryRecheckEffectOnBuildComponent(buildComponent);

		PlayerBuildComponentController.TryReInitBuildComponentOpen(buildComponent);
	}

	public void NTSetRepaired(long timeStamp)
	{
		BCRAIPlayerDamageInfo.Clear();
		BCIB.ReInitNull();
		buildComponent.BuildComponentStatusController.CurrentHealth = buildComponent.BuildComponentStatusController.MaxHealth;
		MainManager.BuildingManager.BuildComponentsToRepair.Remove(buildComponent);
		ReCalculateEffectInfos(timeStamp);
		PlayerBuildComponentController.TryReInitBuildComponent(buildComponent);
	}

	private void TryReInitBCIB()
	{
		// Keeps stages whose threshold is at or above the health fraction and not above the
		// running minimum. With stages 0.75, 0.5, 0.25 and health 0.4, it applies 0.75 and then
		// 0.5, and skips 0.25. If no stage qualifies, `IsFull` stays true and items do not block
		// the repair.
		float percentage = GetHealthValue01();
		float curMinPerc = 1.0f;
		BCIB.IsFull = true;
		foreach(PSIBuildRepairStageInfo info in buildComponent.ItemBuildComponent.PSIBuildRepairInfo.PSIBuildRepairStageInfos)
		{
			if(info.WhenValueLower < percentage)
				continue;
			
			if(curMinPerc < info.WhenValueLower)
				continue;

			curMinPerc = info.WhenValueLower;

			BCIB.ReInitExisting(info.RequiredItemUnits);
		}
	}

	public bool IsRepairBlocked()
	{
		return buildComponent.IsRepairBlocked();
	}

	public int GetRepairSkillValue()
	{
		// Scales with missing health and truncates, with a floor of 1: skill 10 at health 0.65
		// gives 3, and full health gives 1.
		float skillValueFloat = buildComponent.ItemBuildComponent.PSIBuildInfo.SkillValue * (1 - GetHealthValue01());
		return Mathf.Clamp((int)skillValueFloat, 1, int.MaxValue);
	}

	public void ResetNTTimerInvalid(long timeStamp)
	{
		NTTimerExpireRepairInvalid.ReInitWithOldMax(timeStamp);
	}

	public float GetHealthValue01()
	{
		return buildComponent.BuildComponentStatusController.GetHealthValue01();
	}

	public bool IsToRepair()
	{
		return !buildComponent.BuildComponentStatusController.IsMaxHealth();
	}

	/// <summary>
	/// Can BC be repaired?
	/// </summary>
	/// <returns>If true the BC can get repaired.</returns>
	public bool IsRepairValid()
	{
		return NTTimerExpireRepairInvalid.IsFinished() && BCIB.IsFull;
	}

	public void ReCalculateEffectInfos(long timeStamp)
	{
		buildComponent.BCM.BCMEffectTypeController.RecalcualteEffectTypesRepair(timeStamp);
	}

	public void AddFromItemContainerCollectorServer(ItemContainerCollector itemContainerCollector, ref ItemUnitResource itemUnitNpc, int slotIndex)
	{
		ItemUnitResource itemUnitReq = BCIB.GetRequiredItemUnit(slotIndex);

        // Moves the smaller of the two counts: the NPC holds 5, 3 are required, so 3 move and 2
        // stay with the NPC.
        int itemCount = itemUnitNpc.Count <= itemUnitReq.Count ? itemUnitNpc.Count : itemUnitReq.Count;

        itemUnitNpc.Count -= itemCount;

		NTS_BuildComponentBCIBAddItem nts;

		nts = new NTS_BuildComponentBCIBAddItem();
		// The message is applied locally and then sent, so the server and the receivers go through
		// the same `AddItemFromNTS` path.
		nts.Type = 1;
		nts.NTIdentityID = buildComponent.NTIdentity.ID;
		nts.NTS_ItemUnit = NTS_ItemUnitResource.ConvertFrom(ItemUnitResource.NewItemUnitResource(itemContainerCollector.Item, itemCount, null, itemUnitNpc.Status));
		// The slot index is cast to a byte, so it must be below 256.
		nts.SlotIndex = (byte)slotIndex;

		AddItemFromNTS(nts);

		MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentBCIBAddItemServer(nts);
	}

	public void AddItemFromNTS(NTS_BuildComponentBCIBAddItem nts)
	{
		BCIB.AddCountToBuildComponentItemUseInfo(NTS_ItemUnitResource.ConvertTo(nts.NTS_ItemUnit),
		                                         nts.SlotIndex);
		BCIB.RecalculateItemProgress();
		PlayerBuildComponentController.TryReInitBuildComponent(buildComponent);
	}
}
