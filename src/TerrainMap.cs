using UnityEngine;

/// <summary>
/// The generated layout of a world before it is turned into blocks: per column (x, z) the height
/// of the ground, plus the colour map that tints trees. Width is the size in x, Height in z. The
/// same settings and seeds always give the same map, so every peer can build it on its own.
/// </summary>
public class TerrainMap
{
    public int Width;
    public int Height;

    /// <summary>
    /// Number of solid blocks in each column: the ground's top block has y = HeightMap[x, z] - 1.
    /// </summary>
    public int[,] HeightMap;

    /// <summary>
    /// Width x Height, one pixel per column.
    /// </summary>
    public Texture2D TextureTreeColorMap;

    /// <summary>
    /// The map made last, i.e. the map of the current world once it is generated; managers that
    /// rebuild their state from the map on a load read it here.
    /// </summary>
    public static TerrainMap Current;

    public TerrainMap(int width, int height)
    {
        Width = width;
        Height = height;
        HeightMap = new int[width, height];
        Current = this;
    }

    /// <summary>
    /// A number that follows from the heights alone, so the same world gives the same value on
    /// every peer and after every load.
    /// </summary>
    public int GetHeightHash()
    {
        unchecked
        {
            int hash = 17;
            hash = hash * 31 + Width;
            hash = hash * 31 + Height;
            for (int x = 0; x < Width; x++)
            {
                for (int z = 0; z < Height; z++)
                {
                    hash = hash * 31 + HeightMap[x, z];
                }
            }
            return hash;
        }
    }
}
