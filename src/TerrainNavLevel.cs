using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the navigation grid. On the lowest level (0) a node stands for one walkable block,
/// linked to the blocks a creature can step to from it. Every lowest node has a parent on level 1
/// that stands for the whole connected area it belongs to, so two blocks are connected when their
/// highest levels are the same node.
/// </summary>
public class TerrainNavLevel
{
    public int Level;

    /// <summary>
    /// The walkable block of a lowest node; for a higher node the first block of its area.
    /// </summary>
    public TerrainBlock TerrainBlock;
    public List<TerrainNavLevel> TerrainNavLevelLinks = new List<TerrainNavLevel>(8);
    public TerrainNavLevel TerrainNavLevelParent;

    /// <summary>
    /// Which path groups may enter this node (a bit mask compared with a mover's TPNL); all by
    /// default, narrowed for example by locked doors.
    /// </summary>
    public uint TPNL = Settings.TPNL_ALL;

    public TerrainNavLevel(int level, TerrainBlock terrainBlock)
    {
        Level = level;
        TerrainBlock = terrainBlock;
    }

    public Vector3Int TerrainBlockIndex
    {
        get { return TerrainBlock.TerrainBlockIndex; }
    }
}
