using UnityEngine;

/// <summary>
/// A block shown as a marked cell while an area is selected (for example for destroying build
/// components): whether the action is allowed there and the tint of the cell.
/// </summary>
public struct TerrainBlockVisualize
{
    public TerrainBlock TerrainBlock;
    public bool IsValid;
    public Color Color;
}
