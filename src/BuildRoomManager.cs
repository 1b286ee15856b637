using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds rooms: from a free block it fills the level over free blocks, stopped by terrain and by
/// wall parts (walls, frames, doors, windows). A fill that grows over MAX_ROOM_BLOCKS is open
/// land. Rooms are found on demand and kept until a wall, roof or door changes.
/// </summary>
public class BuildRoomManager : MonoBehaviour
{
    public const int MAX_ROOM_BLOCKS = 400;

    /// <summary>
    /// How far above a block a roof (or terrain) is searched for.
    /// </summary>
    public const int MAX_ROOF_HEIGHT = 6;

    private Dictionary<TerrainBlock, Room> roomsByTerrainBlock = new Dictionary<TerrainBlock, Room>();

    private static readonly Vector3Int[] DIRECTIONS4 = { new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1) };

    /// <summary>
    /// After a game is loaded: rooms of the old state are dropped and found again when asked.
    /// </summary>
    public void Load()
    {
        ResetRooms();
    }

    /// <summary>
    /// Forgets all rooms; called whenever building changes what encloses them.
    /// </summary>
    public void ResetRooms()
    {
        roomsByTerrainBlock.Clear();
    }

    /// <summary>
    /// The room the free block is part of; null for a block that is terrain or a wall part.
    /// </summary>
    public Room TryGetRoomAtTerrainBlock(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null || IsRoomBorder(terrainBlock))
        {
            return null;
        }
        Room room;
        if (roomsByTerrainBlock.TryGetValue(terrainBlock, out room))
        {
            return room;
        }
        room = CreateRoom(terrainBlock);
        foreach (TerrainBlock roomBlock in room.TerrainBlocks)
        {
            roomsByTerrainBlock[roomBlock] = room;
        }
        return room;
    }

    /// <summary>
    /// A block holding a door or window counts for an item zone when it leads into an indoor room.
    /// </summary>
    public bool IsRoomConnectorValidItemZone(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return false;
        }
        if (MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentDoor>(terrainBlock) == null
            && MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWindow>(terrainBlock) == null)
        {
            return false;
        }
        foreach (Vector3Int direction in DIRECTIONS4)
        {
            Room room = TryGetRoomAtTerrainBlock(TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + direction));
            if (room != null && !room.IsOutDoor)
            {
                return true;
            }
        }
        return false;
    }

    private Room CreateRoom(TerrainBlock terrainBlockStart)
    {
        Room room = new Room();
        HashSet<TerrainBlock> visited = new HashSet<TerrainBlock>();
        Queue<TerrainBlock> open = new Queue<TerrainBlock>();
        visited.Add(terrainBlockStart);
        open.Enqueue(terrainBlockStart);
        bool isOpenLand = false;
        while (open.Count > 0)
        {
            TerrainBlock terrainBlock = open.Dequeue();
            room.TerrainBlocks.Add(terrainBlock);
            if (room.TerrainBlocks.Count > MAX_ROOM_BLOCKS)
            {
                isOpenLand = true;
                break;
            }
            foreach (Vector3Int direction in DIRECTIONS4)
            {
                TerrainBlock neighbour = TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + direction);
                if (neighbour == null)
                {
                    // The border of the world is open land.
                    isOpenLand = true;
                    continue;
                }
                if (visited.Contains(neighbour) || IsRoomBorder(neighbour))
                {
                    continue;
                }
                visited.Add(neighbour);
                open.Enqueue(neighbour);
            }
        }
        room.IsOutDoor = isOpenLand || !IsRoofed(room);
        return room;
    }

    private static bool IsRoofed(Room room)
    {
        foreach (TerrainBlock terrainBlock in room.TerrainBlocks)
        {
            if (!HasRoofAbove(terrainBlock))
            {
                return false;
            }
        }
        return true;
    }

    private static bool HasRoofAbove(TerrainBlock terrainBlock)
    {
        for (int y = 0; y <= MAX_ROOF_HEIGHT; y++)
        {
            TerrainBlock above = TF.GetTerrainBlockAtIndex(terrainBlock.TerrainBlockIndex + new Vector3Int(0, y, 0));
            if (above == null)
            {
                return false;
            }
            if (y > 0 && above.IsActive)
            {
                return true;
            }
            if (MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentRoof>(above) != null)
            {
                return true;
            }
            if (y > 0 && MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentFoundation>(above) != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Terrain and wall parts close a room in.
    /// </summary>
    private static bool IsRoomBorder(TerrainBlock terrainBlock)
    {
        if (terrainBlock.IsActive)
        {
            return true;
        }
        TerrainBlockInfoDataBase dataBase = MainManager.TerrainBlockInfoDataBase;
        return dataBase.GetEntryAsType<BuildComponentConstructionWall>(terrainBlock) != null
            || dataBase.GetEntryAsType<BuildComponentDoor>(terrainBlock) != null
            || dataBase.GetEntryAsType<BuildComponentWindow>(terrainBlock) != null;
    }
}
