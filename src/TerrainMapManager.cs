using UnityEngine;

/// <summary>
/// The settings of the world to create (name, size, seeds, hills, cliffs, resources, animals, AI)
/// and the TerrainMap generated from them. The host sends the settings to every client as an
/// NTS_TerrainMap; each peer then generates the same map from them.
/// </summary>
public class TerrainMapManager : MonoBehaviour
{
    /// <summary>
    /// Side length of the square map in blocks.
    /// </summary>
    public enum MAPSIZE
    {
        SMALL = 128,
        MEDIUM = 192,
        LARGE = 256,
    }

    /// <summary>
    /// Ground level of flat land, in blocks; hills rise above it.
    /// </summary>
    public const int GROUND_HEIGHT = 24;

    public static MAPSIZE CURRENT_MAP_SIZE = MAPSIZE.MEDIUM;
    public static int RANDOMSEED;
    public static string WorldName = "World";

    /// <summary>
    /// Where the main player starts, as a fraction of the map in x and z (0..1).
    /// </summary>
    public static Vector2 START_POSITION_MAINPLAYER = new Vector2(0.5f, 0.5f);

    public static TerrainMap TerrainMap;

    /// <summary>
    /// Every setting of the map; name, seed and size are kept in the fields above.
    /// </summary>
    private static NTS_TerrainMap settings;

    public static int GetMapSize(MAPSIZE mapSize)
    {
        return (int)mapSize;
    }

    #region Init
    public void Init()
    {
        ReInitNewWorld();
    }

    /// <summary>
    /// Fresh settings for a new world: a new seed (and seeds for the features drawn from it) and
    /// default shapes.
    /// </summary>
    public void ReInitNewWorld()
    {
        RANDOMSEED = Random.Range(0, int.MaxValue);
        System.Random random = new System.Random(RANDOMSEED);
        settings = new NTS_TerrainMap
        {
            IsHillBorder = true,
            SeedHills = random.Next(),
            SeedCliffs = random.Next(),
            SeedCaves = random.Next(),
            SeedRes0 = random.Next(),
            HillDensity = 6,
            HillRange = 24,
            HillThicknessIterations = 2,
            HillThicknessFactor = 0.5f,
            HillHeight = 14,
            HillHeightFactor = 1f,
            HillFragmentIterations = 3,
            HillFragmentFactor = 0.5f,
            HillEdgeSmoothIterations = 1,
            HillSmoothIterations = 2,
            CliffDensity = 3,
            CliffRange = 12,
            CliffSmoothIterations = 1,
            ResChunkDensity = 4,
            ResChunkRange = 6,
            ResChunkThickness = 2,
            ResGroundDensity = 4,
            ResGroundRange = 8,
            ResGroundThickness = 2,
            ResMineralDensity = 3,
            ResMineralRange = 4,
            ResMineralThickness = 1,
            AnimalGroups = 6,
            AIDifficulty = 1,
            AIPeaceDays = 3,
        };
        START_POSITION_MAINPLAYER = new Vector2(0.5f, 0.5f);
    }

    /// <summary>
    /// Generates the map for the current settings and shows it in the new game menu.
    /// </summary>
    public void ReInitNewGame()
    {
        CreateTerrainMap();
        ShowTerrainMapInMenu();
    }

    /// <summary>
    /// The world's settings of the save (name, seed, size, features) come back and its map is
    /// generated again from them, since the blocks are built from it.
    /// </summary>
    public void Load(SaveTerrainMapManager save)
    {
        if (save != null)
        {
            settings = save.NTS_TerrainMap;
            WorldName = settings.Name;
            RANDOMSEED = settings.Seed;
            CURRENT_MAP_SIZE = settings.MapSize;
            START_POSITION_MAINPLAYER = save.StartPosition;
        }
        CreateTerrainMap();
    }

    public static SaveTerrainMapManager Save()
    {
        return new SaveTerrainMapManager()
        {
            NTS_TerrainMap = ConvertToNTS(),
            StartPosition = START_POSITION_MAINPLAYER
        };
    }

    public void DestroyAll()
    {
        if (TerrainMap != null && TerrainMap.TextureTreeColorMap != null)
        {
            DestroyImmediate(TerrainMap.TextureTreeColorMap);
        }
        TerrainMap = null;
    }
    #endregion Init

    #region Network
    public static NTS_TerrainMap ConvertToNTS()
    {
        NTS_TerrainMap nts = settings;
        nts.Name = WorldName;
        nts.Seed = RANDOMSEED;
        nts.MapSize = CURRENT_MAP_SIZE;
        return nts;
    }

    /// <summary>
    /// Takes over the host's settings. isCreate is set when the world is about to be built, so the
    /// map is generated at once; otherwise only the new game menu preview follows the change.
    /// </summary>
    public static void SetFromServerNTS(NTS_TerrainMap nts, bool isCreate)
    {
        settings = nts;
        WorldName = nts.Name;
        RANDOMSEED = nts.Seed;
        CURRENT_MAP_SIZE = nts.MapSize;
        CreateTerrainMap();
        if (!isCreate)
        {
            ShowTerrainMapInMenu();
        }
    }

    /// <summary>
    /// The main player picked a start position on the menu map; it is kept and sent to the host
    /// with the next start position update.
    /// </summary>
    public static void NTNewGameSetStartPositionClient(Vector2 position)
    {
        START_POSITION_MAINPLAYER = new Vector2(Mathf.Clamp01(position.x), Mathf.Clamp01(position.y));
        MainManager.NetworkMainManager.NetworkMainLoadManager.TriggerNewGameUpdate();
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameWorldPanelScript.UINewGameWorldTerrainMapPanelScript.ResetPositionTexts();
    }
    #endregion Network

    /// <summary>
    /// The main camera follows the main player once the world is entered, and looks at the main
    /// player's start position in a new world (a loaded one puts the player where it was saved).
    /// </summary>
    public static void CreateMainCamera()
    {
        if (MainManager.MainPlayer == null)
        {
            return;
        }
        MainManager.LinkMainCamera(MainManager.MainPlayer.transform);
        // The view looks down on the player's pivot from behind and above.
        MainManager.MainCamera.transform.localPosition = new Vector3(0f, 20f, -20f);
        MainManager.MainCamera.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
        if (!NpcMainManager.ClientStartInfos.ContainsKey(NTSettings.MAIN_OWNER_ID))
        {
            return;
        }
        Vector2Int start = NpcMainManager.GetMainPlayerStartPosition();
        TerrainBlock ground = TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[start.x, 40, start.y]);
        Vector3 position = ground != null ? TF.GetTerrainBlockGlobalTopMiddlePosition(ground) : new Vector3(start.x, 40, start.y);
        MainManager.MainPlayer.PlayerMoveController.SetParent(position);
        MainManager.MainPlayer.PlayerMoveController.FocusParent();
    }

    #region Create
    /// <summary>
    /// Ground at GROUND_HEIGHT, raised by hills: HillDensity hill centres per 128 x 128 blocks, each
    /// rising HillHeight blocks and falling off over HillRange blocks, roughened by
    /// HillFragmentIterations octaves of noise. With IsHillBorder the map edges rise into a wall of
    /// hills TERRAIN_HILL_BORDER blocks wide. Heights are then smoothed HillSmoothIterations times.
    /// </summary>
    public static void CreateTerrainMap()
    {
        int size = GetMapSize(CURRENT_MAP_SIZE);
        TerrainMap terrainMap = new TerrainMap(size, size);
        float[,] heights = new float[size, size];

        System.Random random = new System.Random(settings.SeedHills);
        int hillCount = Mathf.Max(0, settings.HillDensity * size * size / (128 * 128));
        Vector3[] hills = new Vector3[hillCount];
        for (int i = 0; i < hillCount; i++)
        {
            // x, z: centre; y: height factor of this hill.
            hills[i] = new Vector3(random.Next(size), 0.5f + (float)random.NextDouble() * 0.5f, random.Next(size));
        }

        float range = Mathf.Max(1, settings.HillRange);
        for (int x = 0; x < size; x++)
        {
            for (int z = 0; z < size; z++)
            {
                float hill = 0f;
                foreach (Vector3 h in hills)
                {
                    float dx = (x - h.x) / range;
                    float dz = (z - h.z) / range;
                    float d = dx * dx + dz * dz;
                    if (d < 1f)
                    {
                        float falloff = 1f - d;
                        hill = Mathf.Max(hill, falloff * falloff * h.y);
                    }
                }

                float rough = 0f;
                float amplitude = settings.HillFragmentFactor;
                float frequency = 1f / range;
                for (int o = 0; o < settings.HillFragmentIterations; o++)
                {
                    rough += (ValueNoise(x * frequency, z * frequency, settings.SeedHills + o) - 0.5f) * amplitude;
                    amplitude *= 0.5f;
                    frequency *= 2f;
                }

                float height = GROUND_HEIGHT + (hill + hill * rough) * settings.HillHeight * settings.HillHeightFactor;

                if (settings.IsHillBorder)
                {
                    int edge = Mathf.Min(Mathf.Min(x, size - 1 - x), Mathf.Min(z, size - 1 - z));
                    if (edge < Settings.TERRAIN_HILL_BORDER)
                    {
                        float t = 1f - (float)edge / Settings.TERRAIN_HILL_BORDER;
                        height = Mathf.Max(height, GROUND_HEIGHT + t * settings.HillHeight);
                    }
                }
                heights[x, z] = height;
            }
        }

        for (int i = 0; i < settings.HillSmoothIterations; i++)
        {
            heights = Smooth(heights, size);
        }

        for (int x = 0; x < size; x++)
        {
            for (int z = 0; z < size; z++)
            {
                terrainMap.HeightMap[x, z] = Mathf.Clamp(Mathf.RoundToInt(heights[x, z]), 1, TerrainManager.MAX_Y);
            }
        }

        terrainMap.TextureTreeColorMap = CreateTreeColorMap(size, settings.SeedRes0);
        TerrainMap = terrainMap;
    }

    /// <summary>
    /// Each column becomes the mean of itself and its four neighbours.
    /// </summary>
    private static float[,] Smooth(float[,] heights, int size)
    {
        float[,] smoothed = new float[size, size];
        for (int x = 0; x < size; x++)
        {
            for (int z = 0; z < size; z++)
            {
                float sum = heights[x, z];
                int count = 1;
                if (x > 0) { sum += heights[x - 1, z]; count++; }
                if (x < size - 1) { sum += heights[x + 1, z]; count++; }
                if (z > 0) { sum += heights[x, z - 1]; count++; }
                if (z < size - 1) { sum += heights[x, z + 1]; count++; }
                smoothed[x, z] = sum / count;
            }
        }
        return smoothed;
    }

    /// <summary>
    /// Greens of slightly varying shade in large patches, so forests do not look uniform.
    /// </summary>
    private static Texture2D CreateTreeColorMap(int size, int seed)
    {
        Texture2D texture = new Texture2D(size, size, TextureFormat.RGB24, false);
        Color[] colors = new Color[size * size];
        for (int z = 0; z < size; z++)
        {
            for (int x = 0; x < size; x++)
            {
                float n = ValueNoise(x / 24f, z / 24f, seed);
                colors[x + z * size] = Color.Lerp(new Color(0.35f, 0.55f, 0.2f), new Color(0.55f, 0.6f, 0.25f), n);
            }
        }
        texture.SetPixels(colors);
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// Smooth noise in 0..1: random values on the integer grid, blended between with a smooth
    /// curve. The values come from a hash of the grid point and the seed, so they are the same on
    /// every machine.
    /// </summary>
    private static float ValueNoise(float x, float z, int seed)
    {
        int x0 = Mathf.FloorToInt(x);
        int z0 = Mathf.FloorToInt(z);
        float tx = x - x0;
        float tz = z - z0;
        tx = tx * tx * (3f - 2f * tx);
        tz = tz * tz * (3f - 2f * tz);
        float a = Mathf.Lerp(Hash01(x0, z0, seed), Hash01(x0 + 1, z0, seed), tx);
        float b = Mathf.Lerp(Hash01(x0, z0 + 1, seed), Hash01(x0 + 1, z0 + 1, seed), tx);
        return Mathf.Lerp(a, b, tz);
    }

    private static float Hash01(int x, int z, int seed)
    {
        unchecked
        {
            uint h = (uint)seed;
            h ^= (uint)x * 374761393u;
            h = (h << 13) | (h >> 19);
            h ^= (uint)z * 668265263u;
            h *= 2246822519u;
            h ^= h >> 15;
            h *= 3266489917u;
            h ^= h >> 16;
            return (h & 0xFFFFFF) / (float)0x1000000;
        }
    }

    /// <summary>
    /// Shows the generated map in the new game menu: height as brightness of green, the start
    /// position area as it will be built.
    /// </summary>
    private static void ShowTerrainMapInMenu()
    {
        if (TerrainMap == null || MainManager.UIManager == null)
        {
            return;
        }
        Texture2D texture = new Texture2D(TerrainMap.Width, TerrainMap.Height, TextureFormat.RGB24, false);
        Color[] colors = new Color[TerrainMap.Width * TerrainMap.Height];
        for (int z = 0; z < TerrainMap.Height; z++)
        {
            for (int x = 0; x < TerrainMap.Width; x++)
            {
                float t = Mathf.InverseLerp(GROUND_HEIGHT, GROUND_HEIGHT + Mathf.Max(1, settings.HillHeight), TerrainMap.HeightMap[x, z]);
                colors[x + z * TerrainMap.Width] = Color.Lerp(new Color(0.3f, 0.5f, 0.2f), new Color(0.55f, 0.5f, 0.45f), t);
            }
        }
        texture.SetPixels(colors);
        texture.Apply();
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, TerrainMap.Width, TerrainMap.Height), new Vector2(0.5f, 0.5f));
        MainManager.UIManager.UIMainPanelScript.UINewGamePanelScript.UINewGameWorldPanelScript.UINewGameWorldTerrainMapPanelScript.SetTerrainMap(sprite);
    }
    #endregion Create
}
