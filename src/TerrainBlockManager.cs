using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the kinds of ground block in ID order and the material all terrain chunks are drawn with.
/// The kinds are registered once by the item loader; Init puts their textures into the material.
/// </summary>
public class TerrainBlockManager : MonoBehaviour
{
    #region UnitySetter
    [SerializeField]
    public Material MaterialTerrainBlocks;
    #endregion UnitySetter

    private static List<TerrainBlockTypeInfo> terrainBlockTypeInfos = new List<TerrainBlockTypeInfo>();
    private Texture2DArray texArray = null;

    /// <summary>
    /// The kind gets the next free ID, so IDs follow the order of the terrain block file.
    /// </summary>
    public static void AddTerrainBlockTypeInfo(TerrainBlockTypeInfo terrainBlockTypeInfo)
    {
        terrainBlockTypeInfo.ID = (byte)terrainBlockTypeInfos.Count;
        terrainBlockTypeInfos.Add(terrainBlockTypeInfo);
    }

    /// <summary>
    /// An unknown ID gives null.
    /// </summary>
    public static TerrainBlockTypeInfo GetTerrainBlockTypeInfoByID(byte id)
    {
        if (id >= terrainBlockTypeInfos.Count)
        {
            return null;
        }
        return terrainBlockTypeInfos[id];
    }

    /// <summary>
    /// Soft ground: a kind that plants grow on or that carries grass. Everything else (stone, ore)
    /// counts as hard.
    /// </summary>
    public static bool IsTerrainBlockInfoDirtOrGrass(byte id)
    {
        TerrainBlockTypeInfo terrainBlockTypeInfo = GetTerrainBlockTypeInfoByID(id);
        return terrainBlockTypeInfo != null && (terrainBlockTypeInfo.IsGrowBlock || terrainBlockTypeInfo.IsGrassBlock);
    }

    /// <summary>
    /// Copies the texture of every kind into one array, slice index = ID, and hands it to the
    /// terrain material. All block textures must have the size of the first one.
    /// </summary>
    public void Init()
    {
        if (texArray != null)
        {
            DestroyImmediate(texArray);
            texArray = null;
        }

        if (terrainBlockTypeInfos.Count == 0 || terrainBlockTypeInfos[0].Texture == null)
        {
            return;
        }

        Texture2D first = terrainBlockTypeInfos[0].Texture;
        texArray = new Texture2DArray(first.width, first.height, terrainBlockTypeInfos.Count, TextureFormat.RGBA32, true, false);
        texArray.filterMode = FilterMode.Bilinear;
        texArray.wrapMode = TextureWrapMode.Repeat;
        for (int i = 0; i < terrainBlockTypeInfos.Count; i++)
        {
            if (terrainBlockTypeInfos[i].Texture == null)
            {
                continue;
            }
            texArray.SetPixels(terrainBlockTypeInfos[i].Texture.GetPixels(0), i);
        }
        texArray.Apply();
        MaterialTerrainBlocks.SetTexture("_MainTexArray", texArray);
    }

    /// <summary>
    /// The block kinds come from the item files, not from the save (which carries no block data),
    /// so a load only puts their textures into the material again for the loaded world.
    /// </summary>
    public void Load(SaveTerrainBlocksController save)
    {
        Init();
    }

    public void ResetWorldSizes()
    {
        Vector3Int size = MainManager.TerrainManager.TerrainBlocksSize;
        MaterialTerrainBlocks.SetVector("_WorldSize", new Vector4(size.x, size.y, size.z, 0));
    }
}
