using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the terrain of a world: the block grid from the generated TerrainMap, the chunks that
/// draw it, the trees and plants of the vegetation map, the shadow casters and fake trees around
/// the border. Loading builds the same from the saved world settings.
/// </summary>
public class TerrainCreator : MonoBehaviour
{
    #region UnitySetter
    /// <summary>
    /// Prefab of one chunk; without it a bare chunk object is made.
    /// </summary>
    [SerializeField]
    public GameObject PrefabTerrainChunk3Y;
    #endregion UnitySetter

    /// <summary>
    /// Height of the border shadow casters above the highest ground at the border.
    /// </summary>
    public const float SHADOW_CASTER_HEIGHT_EXTRA = 8f;

    /// <summary>
    /// Length of the border one fake tree piece covers (its fake trees stand from -8 to 6).
    /// </summary>
    public const int TREE_BORDER_PIECE_LENGTH = 16;
    /// <summary>
    /// Under the grass top block lie this many dirt blocks, then stone down to the bottom.
    /// </summary>
    public const int DIRT_DEPTH = 3;

    /// <summary>
    /// Columns are filled in slices of this many x rows per frame.
    /// </summary>
    private const int ROWS_PER_FRAME = 16;

    /// <summary>
    /// Fills MainManager.TerrainManager.TerrainBlocks with Width x YHEIGHT x Height blocks. In each
    /// column the blocks below the map's height are solid: grass on top, dirt below it, stone under
    /// that; the rest is air. Every block exists, solid or not, so the grid has no holes.
    /// </summary>
    public IEnumerator CreateTerrainBlocksFromHeightMap(TerrainMap terrainMap)
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        terrainManager.TerrainBlocksSize = new Vector3Int(terrainMap.Width, TerrainManager.YHEIGHT, terrainMap.Height);
        terrainManager.TerrainBlocks = new TerrainBlock[terrainMap.Width, TerrainManager.YHEIGHT, terrainMap.Height];

        TerrainBlockTypeInfo grass = FindTerrainBlockTypeInfo(true, true);
        TerrainBlockTypeInfo dirt = FindTerrainBlockTypeInfo(true, false);
        TerrainBlockTypeInfo stone = FindTerrainBlockTypeInfo(false, false);
        // A missing kind falls back to the next softer one, so every solid block gets a kind.
        dirt = dirt ?? grass ?? stone;
        grass = grass ?? dirt;
        stone = stone ?? dirt;

        for (int x = 0; x < terrainMap.Width; x++)
        {
            for (int z = 0; z < terrainMap.Height; z++)
            {
                int height = Mathf.Clamp(terrainMap.HeightMap[x, z], 0, TerrainManager.YHEIGHT);
                for (int y = 0; y < TerrainManager.YHEIGHT; y++)
                {
                    TerrainBlockTypeInfo typeInfo;
                    if (y == height - 1)
                    {
                        typeInfo = grass;
                    }
                    else if (y >= height - 1 - DIRT_DEPTH)
                    {
                        typeInfo = dirt;
                    }
                    else
                    {
                        typeInfo = stone;
                    }
                    terrainManager.TerrainBlocks[x, y, z] = new TerrainBlock(new Vector3Int(x, y, z), typeInfo, y < height);
                }
            }
            if ((x + 1) % ROWS_PER_FRAME == 0)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The first registered kind with the given flags; null when there is none.
    /// </summary>
    private static TerrainBlockTypeInfo FindTerrainBlockTypeInfo(bool isGrowBlock, bool isGrassBlock)
    {
        for (int id = 0; id <= byte.MaxValue; id++)
        {
            TerrainBlockTypeInfo typeInfo = TerrainBlockManager.GetTerrainBlockTypeInfoByID((byte)id);
            if (typeInfo == null)
            {
                return null;
            }
            if (typeInfo.IsGrowBlock == isGrowBlock && typeInfo.IsGrassBlock == isGrassBlock)
            {
                return typeInfo;
            }
        }
        return null;
    }

    #region Chunks
    /// <summary>
    /// Creates one chunk per CHUNK_SIZE x CHUNK_SIZE3Y x CHUNK_SIZE blocks under parent (one x
    /// slice per frame); each chunk links its blocks and builds its mesh. Then the trees and plants
    /// of the vegetation map are put in.
    /// </summary>
    public IEnumerator CoroutineCreateChunks3Y(Transform parent)
    {
        yield return LoadChunks(parent);
        yield return CreatePlantsAndTrees(NTTimeManager.NTTimeGame);
    }

    private TerrainChunk3Y CreateTerrainChunk(Transform parent, Vector3Int terrainChunkIndex)
    {
        GameObject go = PrefabTerrainChunk3Y != null ? Instantiate(PrefabTerrainChunk3Y, parent) : new GameObject();
        go.name = "TerrainChunk3Y_" + terrainChunkIndex.x + "_" + terrainChunkIndex.y + "_" + terrainChunkIndex.z;
        if (PrefabTerrainChunk3Y == null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.position = Vector3.zero;
        TerrainChunk3Y terrainChunk = go.GetComponent<TerrainChunk3Y>();
        if (terrainChunk == null)
        {
            terrainChunk = go.AddComponent<TerrainChunk3Y>();
        }
        terrainChunk.Init(terrainChunkIndex);
        return terrainChunk;
    }

    /// <summary>
    /// Creates the chunks only (also on a load, where the trees and plants follow with
    /// LoadPlantsAndTrees). The grid size is set only once the array is full, since other code
    /// loops over it.
    /// </summary>
    public IEnumerator LoadChunks(Transform parent)
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        Vector3Int blocksSize = terrainManager.TerrainBlocksSize;
        Vector3Int chunksSize = new Vector3Int(
            (blocksSize.x + TerrainManager.CHUNK_SIZE - 1) / TerrainManager.CHUNK_SIZE,
            (blocksSize.y + TerrainManager.CHUNK_SIZE3Y - 1) / TerrainManager.CHUNK_SIZE3Y,
            (blocksSize.z + TerrainManager.CHUNK_SIZE - 1) / TerrainManager.CHUNK_SIZE);

        terrainManager.TerrainChunks3Y = new TerrainChunk3Y[chunksSize.x, chunksSize.y, chunksSize.z];
        terrainManager.TerrainChunks3YSize = Vector3Int.zero;
        for (int x = 0; x < chunksSize.x; x++)
        {
            for (int y = 0; y < chunksSize.y; y++)
            {
                for (int z = 0; z < chunksSize.z; z++)
                {
                    terrainManager.TerrainChunks3Y[x, y, z] = CreateTerrainChunk(parent, new Vector3Int(x, y, z));
                }
            }
            yield return null;
        }
        terrainManager.TerrainChunks3YSize = chunksSize;
    }

    /// <summary>
    /// After build components are loaded and the queued chunk rebuilds ran: every chunk builds its
    /// block mesh again, so it includes all changes made while loading.
    /// </summary>
    public IEnumerator FinishTerrainChunks()
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        for (int x = 0; x < terrainManager.TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < terrainManager.TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < terrainManager.TerrainChunks3YSize.z; z++)
                {
                    terrainManager.TerrainChunks3Y[x, y, z].ReCreateTerrainBlocksOnly();
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Chunks without grass or without plants switch those renderers off for good; all others are
    /// shown or hidden by their distance to the main player.
    /// </summary>
    public IEnumerator FinishTerrainChunksGrassPlantsZero()
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        for (int x = 0; x < terrainManager.TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < terrainManager.TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < terrainManager.TerrainChunks3YSize.z; z++)
                {
                    TerrainChunk3Y terrainChunk = terrainManager.TerrainChunks3Y[x, y, z];
                    if (terrainChunk.IsGrassZero)
                    {
                        terrainChunk.SetTerrainGrassVisible(false, false);
                        terrainChunk.SetTerrainGrassVisibleOut(false, false);
                    }
                    if (terrainChunk.IsPlantsZero)
                    {
                        terrainChunk.SetTerrainPlantsVisible(false, false);
                        terrainChunk.SetTerrainPlantsVisibleOut(false, false);
                    }
                    if (!terrainChunk.IsGrassZero || !terrainChunk.IsPlantsZero)
                    {
                        terrainManager.TrySetTerrainChunkVisibleFromPlayerNoVisCheck(terrainChunk);
                    }
                }
            }
            yield return null;
        }
    }
    #endregion Chunks

    #region Load
    /// <summary>
    /// Blocks are not stored in the save: they are built again from the map of the saved world
    /// settings, which TerrainMapManager.Load made sure exists.
    /// </summary>
    public IEnumerator LoadTerrainBlocks(SaveData saveData)
    {
        yield return CreateTerrainBlocksFromHeightMap(TerrainMapManager.TerrainMap);
    }

    /// <summary>
    /// Trees and plants stand where the (loaded) vegetation map puts them, as on creation.
    /// </summary>
    public IEnumerator LoadPlantsAndTrees(SaveData saveData)
    {
        long timeStamp = saveData != null && saveData.SaveGeneralProperties != null ? saveData.SaveGeneralProperties.NTTimeGame : NTTimeManager.NTTimeGame;
        yield return CreatePlantsAndTrees(timeStamp);
    }
    #endregion Load

    #region Vegetation
    /// <summary>
    /// Puts a fully grown tree on each tree place of the vegetation map (fallen trees on the fallen
    /// places), a rock on each rock place and a ripe wild plant on each plant place, on the ground block of the column. The
    /// kinds are drawn from the vegetation map's seed, so a load gets the same trees again.
    /// </summary>
    private IEnumerator CreatePlantsAndTrees(long timeStamp)
    {
        System.Random random = new System.Random(TerrainVegetationManager.TerrainVegetationMap.RandomState);

        List<ItemTerrainTree> treesNormal = new List<ItemTerrainTree>();
        List<ItemTerrainTree> treesFallen = new List<ItemTerrainTree>();
        foreach (Item item in ItemDataBase.GetSpecificItemListSL(typeof(ItemTerrainTree)))
        {
            ItemTerrainTree itemTerrainTree = (ItemTerrainTree)item;
            if (itemTerrainTree.PSITerrainTree == null || itemTerrainTree.PSITerrainTree.PSITerrainTreeObjects.Count == 0)
            {
                continue;
            }
            (itemTerrainTree.PSITerrainTree.Type == TerrainTree.TREE_TYPE.FALLEN ? treesFallen : treesNormal).Add(itemTerrainTree);
        }

        CreateTrees(TerrainVegetationMap.TerrainTreePlaces, treesNormal, random, timeStamp);
        yield return null;
        CreateTrees(TerrainVegetationMap.TerrainTreeFallenPlaces, treesFallen, random, timeStamp);
        yield return null;
        CreateRocks(random, timeStamp);
        yield return null;

        List<ItemTerrainPlant> plants = TerrainPlantManager.ItemTerrainPlantsFreeGrowing;
        if (plants.Count > 0)
        {
            foreach (Vector2Int place in SortedPlaces(TerrainVegetationMap.TerrainPlantPlaces))
            {
                TerrainBlock terrainBlock = GetFreeGroundBlock(place);
                if (terrainBlock == null)
                {
                    continue;
                }
                ItemTerrainPlant itemTerrainPlant = plants[random.Next(plants.Count)];
                // Started one growing time ago, so the plant is ripe from the start.
                long startTime = timeStamp - (long)(itemTerrainPlant.PSITerrainPlant.TimeGrow * 1000);
                MainManager.TerrainManager.TerrainPlantManager.SpawnTerrainPlant(terrainBlock, itemTerrainPlant, false, startTime);
            }
        }
        yield return null;
    }

    private void CreateTrees(HashSet<Vector2Int> places, List<ItemTerrainTree> itemsTerrainTree, System.Random random, long timeStamp)
    {
        if (itemsTerrainTree.Count == 0)
        {
            return;
        }
        TerrainTreeManager terrainTreeManager = MainManager.TerrainManager.TerrainTreeManager;
        foreach (Vector2Int place in SortedPlaces(places))
        {
            TerrainBlock terrainBlock = GetFreeGroundBlock(place);
            if (terrainBlock == null || terrainBlock.TerrainChunk3Y == null)
            {
                continue;
            }
            ItemTerrainTree itemTerrainTree = itemsTerrainTree[random.Next(itemsTerrainTree.Count)];
            int objectIndex = random.Next(itemTerrainTree.PSITerrainTree.PSITerrainTreeObjects.Count);
            int lastGrowStage = itemTerrainTree.PSITerrainTree.PSITerrainTreeObjects[objectIndex].PSITerrainTreeObjectObjectGrowStages.Count - 1;
            float rotation = (float)random.NextDouble() * 360f;
            float scale = 0.93f + (float)random.NextDouble() * 0.14f;

            TerrainChunk3Y terrainChunk = terrainBlock.TerrainChunk3Y;
            GameObject go = Instantiate(terrainTreeManager.PrefabTerrainTree, terrainChunk.GOTreeControllerParent.transform);
            go.transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
            TerrainTree terrainTree = go.GetComponent<TerrainTree>();
            terrainTree.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(terrainTree, -1);
            // Fully grown from the start, so the tree is not put on the growth update list.
            terrainTree.Init(itemTerrainTree, terrainBlock, new Vector3(scale, scale, scale), rotation, objectIndex, Mathf.Max(0, lastGrowStage), timeStamp);
            terrainChunk.AddTerrainTree(terrainTree, itemTerrainTree);
        }

        // Each chunk's tree meshes are built once after all its trees are in.
        TerrainManager terrainManager = MainManager.TerrainManager;
        for (int x = 0; x < terrainManager.TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < terrainManager.TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < terrainManager.TerrainChunks3YSize.z; z++)
                {
                    terrainManager.TerrainChunks3Y[x, y, z].RecreateTerrainTreesOnly();
                }
            }
        }
    }

    /// <summary>
    /// Puts a rock of a random rock kind on each rock place of the vegetation map.
    /// </summary>
    private void CreateRocks(System.Random random, long timeStamp)
    {
        List<Item> itemsTerrainRock = ItemDataBase.GetSpecificItemListSL(typeof(ItemTerrainRock));
        if (itemsTerrainRock.Count == 0)
        {
            return;
        }
        GameObject prefabTerrainRock = MainManager.TerrainManager.TerrainRockManager.PrefabTerrainRock;
        foreach (Vector2Int place in SortedPlaces(TerrainVegetationMap.TerrainRockPlaces))
        {
            TerrainBlock terrainBlock = GetFreeGroundBlock(place);
            if (terrainBlock == null)
            {
                continue;
            }
            ItemTerrainRock itemTerrainRock = (ItemTerrainRock)itemsTerrainRock[random.Next(itemsTerrainRock.Count)];
            GameObject go = Instantiate(prefabTerrainRock, terrainBlock.TerrainChunk3Y.GORockControllerParent.transform);
            go.transform.position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
            TerrainRock terrainRock = go.GetComponent<TerrainRock>();
            terrainRock.NTIdentity = NTIdentityManager.CreateNEWNTIdentity(terrainRock, -1);
            terrainRock.Init(itemTerrainRock, terrainBlock, random.Next(Mathf.Max(1, itemTerrainRock.PSITerrainRock.Meshes.Count)), (float)random.NextDouble() * 360f, timeStamp);
            terrainBlock.TerrainChunk3Y.AddTerrainRock(terrainRock);
        }
    }

    /// <summary>
    /// The places in x, then z order, so the random draws fall on the same places every time.
    /// </summary>
    private static List<Vector2Int> SortedPlaces(HashSet<Vector2Int> places)
    {
        List<Vector2Int> sorted = new List<Vector2Int>(places);
        sorted.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));
        return sorted;
    }

    /// <summary>
    /// The top solid block of the column when it can be walked on and nothing stands on it yet
    /// (no tree, rock, plant or build component); otherwise null.
    /// </summary>
    private static TerrainBlock GetFreeGroundBlock(Vector2Int place)
    {
        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        if (terrainBlocks == null || place.x < 0 || place.y < 0 || place.x >= terrainBlocks.GetLength(0) || place.y >= terrainBlocks.GetLength(2))
        {
            return null;
        }
        for (int y = terrainBlocks.GetLength(1) - 1; y >= 0; y--)
        {
            TerrainBlock terrainBlock = terrainBlocks[place.x, y, place.y];
            if (terrainBlock == null || !terrainBlock.IsActive)
            {
                continue;
            }
            if (!terrainBlock.IsWalkable || terrainBlock.TerrainChunk3Y == null)
            {
                return null;
            }
            TerrainBlock terrainBlockTop = TF.TerrainBlockTopBlock(terrainBlock);
            if (terrainBlockTop != null && MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(terrainBlockTop))
            {
                return null;
            }
            if (terrainBlock.TerrainChunk3Y.GetTerrainPlantAtTerrainBlock(terrainBlock) != null)
            {
                return null;
            }
            return terrainBlock;
        }
        return null;
    }
    #endregion Vegetation

    #region Border
    /// <summary>
    /// Places the shadow casters (as many as TerrainManager holds, up to four) along the four map
    /// edges, each as long as its edge and reaching SHADOW_CASTER_HEIGHT_EXTRA above the highest
    /// ground there, so the world does not light up from the side at low sun.
    /// </summary>
    public void CreateTerrainBorderShadowCastersFromHeightMap(TerrainMap terrainMap)
    {
        List<GameObject> casters = MainManager.TerrainManager.TerrainShadowCasters;
        if (terrainMap == null || casters == null || terrainMap.Width <= 0 || terrainMap.Height <= 0)
        {
            return;
        }

        float width = terrainMap.Width * TerrainManager.BLOCK_SIZE;
        float depth = terrainMap.Height * TerrainManager.BLOCK_SIZE;
        // Front (z = 0), back (z = max), left (x = 0), right (x = max).
        int[] edgeMaxHeights = new int[4];
        for (int x = 0; x < terrainMap.Width; x++)
        {
            edgeMaxHeights[0] = Mathf.Max(edgeMaxHeights[0], terrainMap.HeightMap[x, 0]);
            edgeMaxHeights[1] = Mathf.Max(edgeMaxHeights[1], terrainMap.HeightMap[x, terrainMap.Height - 1]);
        }
        for (int z = 0; z < terrainMap.Height; z++)
        {
            edgeMaxHeights[2] = Mathf.Max(edgeMaxHeights[2], terrainMap.HeightMap[0, z]);
            edgeMaxHeights[3] = Mathf.Max(edgeMaxHeights[3], terrainMap.HeightMap[terrainMap.Width - 1, z]);
        }

        for (int i = 0; i < casters.Count && i < 4; i++)
        {
            GameObject caster = casters[i];
            if (caster == null)
            {
                continue;
            }
            float height = edgeMaxHeights[i] * TerrainManager.BLOCK_SIZE + SHADOW_CASTER_HEIGHT_EXTRA;
            bool isAlongX = i < 2;
            float length = isAlongX ? width : depth;
            Vector3 position;
            switch (i)
            {
                case 0: position = new Vector3(width * 0.5f, height * 0.5f, -0.5f); break;
                case 1: position = new Vector3(width * 0.5f, height * 0.5f, depth + 0.5f); break;
                case 2: position = new Vector3(-0.5f, height * 0.5f, depth * 0.5f); break;
                default: position = new Vector3(width + 0.5f, height * 0.5f, depth * 0.5f); break;
            }
            caster.transform.position = position;
            caster.transform.localScale = isAlongX ? new Vector3(length + 2f, height, 1f) : new Vector3(1f, height, length + 2f);
            caster.SetActive(true);
        }
    }

    /// <summary>
    /// Lines the four map edges with fake tree pieces, one SIDE piece per TREE_BORDER_PIECE_LENGTH
    /// blocks, and a CORNER piece on each corner. Each piece stands on the ground height at its
    /// place and is turned to face into the map.
    /// </summary>
    public void CreateTerrainTreeBorderMeshes(TerrainMap terrainMap)
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        if (terrainMap == null || terrainManager.PrefabTerrainTreeBorderMesh == null || terrainMap.Width <= 0 || terrainMap.Height <= 0)
        {
            return;
        }

        int half = TREE_BORDER_PIECE_LENGTH / 2;
        for (int x = half; x < terrainMap.Width; x += TREE_BORDER_PIECE_LENGTH)
        {
            CreateTerrainTreeBorderMesh(terrainMap, x, 0, 180f, TerrainTreeBorderMesh.TYPE.SIDE);
            CreateTerrainTreeBorderMesh(terrainMap, x, terrainMap.Height - 1, 0f, TerrainTreeBorderMesh.TYPE.SIDE);
        }
        for (int z = half; z < terrainMap.Height; z += TREE_BORDER_PIECE_LENGTH)
        {
            CreateTerrainTreeBorderMesh(terrainMap, 0, z, 270f, TerrainTreeBorderMesh.TYPE.SIDE);
            CreateTerrainTreeBorderMesh(terrainMap, terrainMap.Width - 1, z, 90f, TerrainTreeBorderMesh.TYPE.SIDE);
        }
        CreateTerrainTreeBorderMesh(terrainMap, 0, 0, 225f, TerrainTreeBorderMesh.TYPE.CORNER);
        CreateTerrainTreeBorderMesh(terrainMap, terrainMap.Width - 1, 0, 135f, TerrainTreeBorderMesh.TYPE.CORNER);
        CreateTerrainTreeBorderMesh(terrainMap, 0, terrainMap.Height - 1, 315f, TerrainTreeBorderMesh.TYPE.CORNER);
        CreateTerrainTreeBorderMesh(terrainMap, terrainMap.Width - 1, terrainMap.Height - 1, 45f, TerrainTreeBorderMesh.TYPE.CORNER);
    }

    private void CreateTerrainTreeBorderMesh(TerrainMap terrainMap, int x, int z, float yRotation, TerrainTreeBorderMesh.TYPE type)
    {
        TerrainManager terrainManager = MainManager.TerrainManager;
        GameObject go = Instantiate(terrainManager.PrefabTerrainTreeBorderMesh, terrainManager.transform);
        go.transform.position = new Vector3(x + 0.5f, terrainMap.HeightMap[x, z], z + 0.5f) * TerrainManager.BLOCK_SIZE;
        go.transform.rotation = Quaternion.Euler(0f, yRotation, 0f);
        TerrainTreeBorderMesh terrainTreeBorderMesh = go.GetComponent<TerrainTreeBorderMesh>();
        terrainTreeBorderMesh.Init(type);
        terrainManager.TerrainTreeBorderMeshes.Add(terrainTreeBorderMesh);
    }
    #endregion Border
}
