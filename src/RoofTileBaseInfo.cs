/// <summary>
/// Kinds of the base tile under a roof: its shape and its height.
/// </summary>
public static class RoofTileBaseInfo
{
    public enum BASETILETYPE { NULL, SIDE, CORNER_INNER, CORNER_OUTER, FULL }

    public enum BASEHEIGHTTYPE { LOW, MIDDLE, HIGH }
}
