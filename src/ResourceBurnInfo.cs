/// <summary>
/// Resource burning (smelting) jobs of a burner build component: the smelting counterpart of
/// CraftInfo. Only its item info travels in the add/edit job messages so far.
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
}
