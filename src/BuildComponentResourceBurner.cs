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
