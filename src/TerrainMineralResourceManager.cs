using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mineral deposits in the ground of a world. Init scatters them over the map's columns, drawn
/// from the map's heights, so a world has the same deposits whenever it is built or loaded; each
/// deposit is one kind of MINERAL_RESOURCE_TYPE with a richness from 0 to 1 that falls off from
/// its centre. Deep drills and resource scanners work on these kinds.
/// </summary>
public class TerrainMineralResourceManager : MonoBehaviour
{
    /// <summary>
    /// NONE is what an omitted or unknown json key stands for.
    /// </summary>
    public enum MINERAL_RESOURCE_TYPE { NONE, IRON, COPPER, COAL, GOLD, URANIUM, OIL, WATER }

    /// <summary>
    /// Deposits per 128 x 128 columns.
    /// </summary>
    public const int DEPOSITS_PER_AREA = 6;
    public const int DEPOSIT_RADIUS_MIN = 3;
    public const int DEPOSIT_RADIUS_MAX = 8;

    /// <summary>
    /// One column of a deposit: its kind and how rich it is there (0 to 1).
    /// </summary>
    public struct MineralResourceColumn
    {
        public MINERAL_RESOURCE_TYPE Type;
        public float Richness;
    }

    /// <summary>
    /// The columns that hold a mineral, by (x, z).
    /// </summary>
    public Dictionary<Vector2Int, MineralResourceColumn> MineralResourceColumns = new Dictionary<Vector2Int, MineralResourceColumn>();

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives NONE.
    /// </summary>
    public static MINERAL_RESOURCE_TYPE GetMineralResourceTypeOfKey(string key)
    {
        MINERAL_RESOURCE_TYPE type;
        if (key != null && Enum.TryParse(key.ToUpper(), out type))
        {
            return type;
        }
        return MINERAL_RESOURCE_TYPE.NONE;
    }

    /// <summary>
    /// Scatters the deposits over the map. Where deposits overlap, the richer one holds the column.
    /// </summary>
    public void Init(TerrainMap terrainMap)
    {
        MineralResourceColumns.Clear();
        if (terrainMap == null || terrainMap.Width <= 0 || terrainMap.Height <= 0)
        {
            return;
        }

        // Drawn from the map's heights, which follow from the world seed.
        System.Random random = new System.Random(terrainMap.GetHeightHash());
        Array types = Enum.GetValues(typeof(MINERAL_RESOURCE_TYPE));
        int depositCount = Mathf.Max(1, DEPOSITS_PER_AREA * terrainMap.Width * terrainMap.Height / (128 * 128));

        for (int i = 0; i < depositCount; i++)
        {
            // Index 0 is NONE, which is no deposit.
            MINERAL_RESOURCE_TYPE type = (MINERAL_RESOURCE_TYPE)types.GetValue(1 + random.Next(types.Length - 1));
            int centreX = random.Next(terrainMap.Width);
            int centreZ = random.Next(terrainMap.Height);
            int radius = random.Next(DEPOSIT_RADIUS_MIN, DEPOSIT_RADIUS_MAX + 1);

            for (int x = Mathf.Max(0, centreX - radius); x <= Mathf.Min(terrainMap.Width - 1, centreX + radius); x++)
            {
                for (int z = Mathf.Max(0, centreZ - radius); z <= Mathf.Min(terrainMap.Height - 1, centreZ + radius); z++)
                {
                    float dist = Mathf.Sqrt((x - centreX) * (x - centreX) + (z - centreZ) * (z - centreZ));
                    if (dist > radius)
                    {
                        continue;
                    }
                    float richness = 1f - dist / (radius + 1);
                    Vector2Int column = new Vector2Int(x, z);
                    MineralResourceColumn existing;
                    if (MineralResourceColumns.TryGetValue(column, out existing) && existing.Richness >= richness)
                    {
                        continue;
                    }
                    MineralResourceColumns[column] = new MineralResourceColumn { Type = type, Richness = richness };
                }
            }
        }
    }

    /// <summary>
    /// The deposits follow from the world seed, so a load scatters them again over the loaded map;
    /// the save carries no data of its own.
    /// </summary>
    public void Load(SaveTerrainMineralResourceManager save)
    {
        Init(TerrainMap.Current);
    }

    public void DestroyAll()
    {
        MineralResourceColumns.Clear();
    }
}
