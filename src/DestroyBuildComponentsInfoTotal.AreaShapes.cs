using System.Collections.Generic;

/// <summary>
/// The shapes collected from the dragged destroy area, by kind, so their destroy previews can be
/// drawn; the constructor of the other part makes the collections.
/// </summary>
public partial class DestroyBuildComponentsInfoTotal
{
    public List<BuildPowerCableInfoSingle> BuildPowerCableInfosSingle;

    public List<BuildConstructionInfoSingle> BuildConstructionInfosRoof;

    public List<BuildConstructionInfoSingle> BuildConstructionInfosFloor;

    public Dictionary<TerrainBlock, BuildWallInfoSingle> BuildWallInfosWall;

    public Dictionary<TerrainBlock, BuildWallInfoSingle> BuildWallInfosWindowFrame;

    public Dictionary<TerrainBlock, BuildWallInfoSingle> BuildWallInfosDoorFrame;

    public List<BuildConstructionInnerInfoSingle> BuildConstructionInnnerInfos;

    /// <summary>
    /// Buffer for the wall visibility recheck; entries are written back after each pass.
    /// </summary>
    private List<BuildWallInfoSingle> bsCheck;
}
