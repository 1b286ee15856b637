/// <summary>
/// One kind of item a blueprint, repair or refuel still needs: what was delivered so far
/// (ItemUnitResource, its Count) against RequiredCount, and the lock of the colonist bringing it.
/// </summary>
public class BCIBSlot
{
    public ItemUnitResource ItemUnitResource;
    public int RequiredCount;
    public TProgressLock ProgressLock = new TProgressLock();

    public bool IsFull()
    {
        return this.ItemUnitResource.Count >= this.RequiredCount;
    }

    public int GetMissingCount()
    {
        int missing = this.RequiredCount - this.ItemUnitResource.Count;
        return missing < 0 ? 0 : missing;
    }
}
