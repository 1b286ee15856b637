/// <summary>
/// The crafting menu's part for a crafting job's items. ButcherType tells apart the two entries a
/// butcher job can hold for one item id (CraftInfo.CraftItemInfo.Type): the item as a resource, and
/// a colonist of that kind, so the player can choose each on its own.
/// </summary>
public static class CraftInfoPanel
{
    public enum ButcherType : byte
    {
        Resource,
        Colonist
    }
}
