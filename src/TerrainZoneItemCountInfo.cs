/// <summary>
/// How many units of one item an owner has stored in its stockpile zones.
/// </summary>
public class TerrainZoneItemCountInfo
{
    public Item Item;
    public int Count;
}
