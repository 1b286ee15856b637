/// <summary>
/// Where a group of visitors comes into the map (TerrainBlockStart, on the border) and where it
/// walks to (TerrainBlockTarget, at the visited colony).
/// </summary>
public class AIMF_Info
{
    public TerrainBlock TerrainBlockStart;

    public TerrainBlock TerrainBlockTarget;
}
