/// <summary>
/// Whether one item may be stored in a stockpile zone. ATIs holds one entry per sort state type:
/// index 0 for the item in its normal form, index 1 for its special form (a unit carrying a
/// creature, such as a corpse).
/// </summary>
public class TerrainZoneItemAllowedInfo
{
    public const byte TYPE_DEFAULT = 0;
    public const byte TYPE_SPECIAL = 1;

    public class AllowedTypeInfo
    {
        public bool IsAllowed = true;
        public bool IsSpecial;
    }

    public int ItemID;
    public AllowedTypeInfo[] ATIs;

    /// <summary>
    /// A new entry allows the item in both forms.
    /// </summary>
    public TerrainZoneItemAllowedInfo(int itemID)
    {
        ItemID = itemID;
        ATIs = new AllowedTypeInfo[]
        {
            new AllowedTypeInfo { IsAllowed = true, IsSpecial = false },
            new AllowedTypeInfo { IsAllowed = true, IsSpecial = true },
        };
    }
}
