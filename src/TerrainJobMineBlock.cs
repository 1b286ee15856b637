using System.Collections.Generic;

/// <summary>
/// Blocks marked to be mined out, or a rock to be broken. TerrainBlocks are the blocks taken away
/// together (a column of up to three); TerrainBlockIndicator is the block the mark is shown on.
/// </summary>
public class TerrainJobMineBlock : TerrainJobBase
{
    public TerrainRock TerrainRock;
    public List<TerrainBlock> TerrainBlocks = new List<TerrainBlock>();
    public TerrainBlock TerrainBlockIndicator;
}
