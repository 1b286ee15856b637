/// <summary>
/// Kinds a roof build order is described with (NTS_BuildRoofInfoTotal): how the roof area is laid
/// out, which tile shape is placed and at which height. The values are sent as int.
/// </summary>
public static class BuildRoofManager
{
    /// <summary>
    /// SINGLE places one tile, AREA fills the rectangle between start and end block, AUTO lets the
    /// tiles follow the walls below.
    /// </summary>
    public enum ROOFBUILDMODE { SINGLE, AREA, AUTO }

    /// <summary>
    /// Tile shapes matching the roof icons: side (S), inner corner (CI), outer corner (CO), top (T)
    /// and base (B).
    /// </summary>
    public enum ROOFTILETYPE { SIDE, CORNER_INNER, CORNER_OUTER, TOP, BASE }

    public enum ROOFHEIGHTTYPE { LOW, MIDDLE, HIGH }
}
