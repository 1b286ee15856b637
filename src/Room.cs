using System.Collections.Generic;

/// <summary>
/// An area of free blocks on one level closed in by walls (or terrain). It counts as indoor when
/// it is closed and every block of it has a roof (or terrain) above.
/// </summary>
public class Room
{
    public List<TerrainBlock> TerrainBlocks = new List<TerrainBlock>();

    public bool IsOutDoor;
}
