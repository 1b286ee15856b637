using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A furnace-like station that burns (smelts) resources: colonists bring the items of its current
/// burn job and work it while it has fuel. The building manager lists it with the crafting
/// stations, and it shares the crafting stations' state update (IsAutoSwitch).
/// </summary>
public class BuildComponentResourceBurner : BuildComponentConsumer
{
    public ResourceBurnInfo ResourceBurnInfo = new ResourceBurnInfo();

    /// <summary>
    /// Whether the station moves on to the next queued job by itself when one is done.
    /// </summary>
    public bool IsAutoSwitch = true;

    public BuildComponentResourceBurner()
    {

    }

    public ItemBuildComponentResourceBurner ItemBuildComponentResourceBurner
    {
        get
        {
            return this.ItemBuildComponent as ItemBuildComponentResourceBurner;
        }
    }

    /// <summary>
    /// True while a burn job is chosen as the current one.
    /// </summary>
    public bool IsRecourceBurnJobSelected()
    {
        return this.ResourceBurnInfo.CurrentBurnJob != null;
    }

    public int JobIDCounter;
    private long timeStampProduce;

    /// <summary>
    /// The player's order (no panel of its own: `call BuildComponentResourceBurner.SendAddRBJob`):
    /// a burn job that burns the item itemID into count pieces of craftItemID, sent to the host as
    /// BuildComponentCraft.SendAddCraftJob sends a craft job.
    /// </summary>
    public void SendAddRBJob(int itemID, int craftItemID, int count)
    {
        NTS_BuildComponentRecouceBurnAddRBJob nts = new NTS_BuildComponentRecouceBurnAddRBJob { NTIdentityIDBuildComponent = this.NTIdentity.ID, CraftJobID = this.JobIDCounter++, CraftItemID = craftItemID,
            Count = count, ItemInfos = new ResourceBurnInfo.BurnItemInfo[] { new ResourceBurnInfo.BurnItemInfo { ItemID = itemID } } };
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentRecouceBurnAddRBJob(nts);
    }

    /// <summary>
    /// The job is queued; with none current it becomes the current one.
    /// </summary>
    public void SetAddRBJob(NTS_BuildComponentRecouceBurnAddRBJob nts)
    {
        ResourceBurnInfo.BurnJob burnJob = new ResourceBurnInfo.BurnJob { ID = nts.CraftJobID, CraftItemID = nts.CraftItemID, Count = nts.Count, IsInfinity = nts.IsInfinity, ItemInfos = new List<ResourceBurnInfo.BurnItemInfo>(nts.ItemInfos) };
        this.ResourceBurnInfo.BurnJobs.Add(burnJob);
        this.ResourceBurnInfo.CurrentBurnJob = this.ResourceBurnInfo.CurrentBurnJob ?? burnJob;
        Log.Writeln(Log.INFO, "Burn job " + burnJob.ID + " of " + this.ItemBuildComponent.PSIItem.Title + ": " + burnJob.Count + " of item " + burnJob.CraftItemID);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// On the server, while a colonist works it with the current job and fuel: every produce time
    /// the fuel burns down (all of it in its FullConsumeTime) and a piece of the job's items in its
    /// slots becomes a piece of its produce; the job's count made, it is finished.
    /// </summary>
    private void Update()
    {
        if (!NTSettings.IsServer() || !this.BCM.IsInUseColonist || !this.IsRecourceBurnJobSelected() || !this.BCM.IsFuelValid())
        {
            this.timeStampProduce = 0;
            return;
        }
        ResourceBurnInfo.BurnJob burnJob = this.ResourceBurnInfo.CurrentBurnJob;
        BCMProduceController produce = this.BCM.BCMProduceControllers.Find(p => p.ItemID == burnJob.CraftItemID);
        if (produce == null || this.timeStampProduce == 0)
        {
            this.timeStampProduce = produce == null ? 0 : NTTimeManager.NTTimeGame + (long)(produce.ProduceTime * 1000f);
            return;
        }
        if (NTTimeManager.NTTimeGame < this.timeStampProduce)
        {
            return;
        }
        this.timeStampProduce = 0;
        foreach (BCMFuelController fuel in this.BCM.BCMFuelControllers)
        {
            fuel.CurrentCount = Mathf.Max(0f, fuel.CurrentCount - produce.ProduceTime * fuel.MaxCount / fuel.FullConsumeTime);
            this.OnBCMFuelChangeAction(fuel);
        }
        BCItemSlot slot = this.BCI.BCItemSlots.Find(s => !s.ItemUnit.IsNullOrZero() && burnJob.ItemInfos.Exists(i => i.ItemID == s.ItemUnit.Item.PSIItem.ID));
        if (slot == null || produce.CurrentCount >= produce.MaxCount)
        {
            return;
        }
        slot.RemoveAndSet(ItemUnitResource.NewItemUnitResource(slot.ItemUnit.Item, 1));
        produce.CurrentCount++;
        burnJob.Count--;
        Log.Writeln(Log.INFO, "Burner " + this.ItemBuildComponent.PSIItem.Title + " produced item " + produce.ItemID + ": " + produce.CurrentCount + " of " + produce.MaxCount);
        if (!burnJob.IsInfinity && burnJob.Count <= 0)
        {
            NTS_BuildComponentRecouceBurnFinishRBJob nts = new NTS_BuildComponentRecouceBurnFinishRBJob { TimeStamp = NTTimeManager.NTTimeGame, NTIdentityIDBuildComponent = this.NTIdentity.ID };
            this.NTFinishRBJob(nts);
            MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentRecouceBurnFinishRBJob(nts);
        }
    }

    /// <summary>
    /// The current job is done and goes; the next queued one becomes current.
    /// </summary>
    public void NTFinishRBJob(NTS_BuildComponentRecouceBurnFinishRBJob nts)
    {
        Log.Writeln(Log.INFO, "Burn job " + this.ResourceBurnInfo.CurrentBurnJob.ID + " of " + this.ItemBuildComponent.PSIItem.Title + " finished");
        this.ResourceBurnInfo.RemoveBurnJob(this.ResourceBurnInfo.CurrentBurnJob);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Shared with the crafting stations: the sender's auto switch setting.
    /// </summary>
    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentCraft nts)
    {
        this.IsAutoSwitch = nts.IsAutoSwitch;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// A destroyed station keeps no jobs.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        this.ResourceBurnInfo.BurnJobs.Clear();
        this.ResourceBurnInfo.CurrentBurnJob = null;
    }
}
