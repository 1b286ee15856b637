using System.Collections.Generic;

/// <summary>
/// Resource burning (smelting) jobs of a burner build component: the smelting counterpart of
/// CraftInfo. The jobs are queued in order; the current one is what colonists work on.
/// </summary>
public class ResourceBurnInfo
{
    /// <summary>
    /// One item chosen for a burn job and how it is used (Type), like CraftInfo.CraftItemInfo.
    /// </summary>
    public struct BurnItemInfo
    {
        public int ItemID;
        public byte Type;
    }

    /// <summary>
    /// One queued burn job: what is made (CraftItemID), how often (Count, or without end with
    /// IsInfinity) and the items chosen for it.
    /// </summary>
    public class BurnJob
    {
        public int ID;
        public int CraftItemID;
        public int Count = 1;
        public bool IsInfinity;
        public List<BurnItemInfo> ItemInfos = new List<BurnItemInfo>();
    }

    public List<BurnJob> BurnJobs = new List<BurnJob>();

    public BurnJob CurrentBurnJob;

    /// <summary>
    /// The job with the id, or null.
    /// </summary>
    public BurnJob GetBurnJob(int id)
    {
        foreach (BurnJob burnJob in BurnJobs)
        {
            if (burnJob.ID == id)
            {
                return burnJob;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the job; if it was the current one the next queued job (if any) becomes current.
    /// </summary>
    public void RemoveBurnJob(BurnJob burnJob)
    {
        BurnJobs.Remove(burnJob);
        if (CurrentBurnJob == burnJob)
        {
            CurrentBurnJob = BurnJobs.Count > 0 ? BurnJobs[0] : null;
        }
    }
}
