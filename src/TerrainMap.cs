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

    public TerrainMap(int width, int height)
    {
        Width = width;
        Height = height;
        HeightMap = new int[width, height];
    }
}
