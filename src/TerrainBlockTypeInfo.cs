using UnityEngine;

/// <summary>
/// One kind of ground block (dirt, grass, stone, ...) as read from the terrain block file. The ID is
/// the position in the order the kinds were registered with TerrainBlockManager.
/// </summary>
public class TerrainBlockTypeInfo
{
    public byte ID;

    public string Title;
    public string Description;
    public Texture2D Texture;

    /// <summary>
    /// Plants and trees may grow on top of this kind.
    /// </summary>
    public bool IsGrowBlock;

    /// <summary>
    /// Grass is placed on top of this kind.
    /// </summary>
    public bool IsGrassBlock;

    /// <summary>
    /// Work needed to mine one block of this kind.
    /// </summary>
    public float MineValue;

    /// <summary>
    /// Chance that mining drops SpawnItemCount items of SpawnItemID.
    /// </summary>
    public float Probability;
    public int SkillValue;
    public int SpawnItemID;
    public float SpawnItemCount;
}
