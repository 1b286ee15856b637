using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chunk of the world grid: CHUNK_SIZE x CHUNK_SIZE3Y x CHUNK_SIZE blocks, held in
/// MainManager.TerrainManager.TerrainChunks3Y at TerrainChunkIndex. It owns the block mesh of its
/// blocks and keeps the trees, rocks and plants standing in it, grouped per item, together with
/// the visibility of its plant and grass renderers.
/// </summary>
public class TerrainChunk3Y : MonoBehaviour
{
    [SerializeField]
    public GameObject GOTreeControllerParent;
    [SerializeField]
    public GameObject GORockControllerParent;
    [SerializeField]
    public GameObject GOPlantControllerParent;

    [SerializeField]
    public MeshFilter MeshFilterBlocks;
    [SerializeField]
    public MeshCollider MeshColliderBlocks;

    /// <summary>
    /// Plant and grass renderers; the Out ones are the copies drawn for the outside view.
    /// </summary>
    [SerializeField]
    public GameObject GOTerrainPlants;
    [SerializeField]
    public GameObject GOTerrainPlantsOut;
    [SerializeField]
    public GameObject GOTerrainGrass;
    [SerializeField]
    public GameObject GOTerrainGrassOut;

    public Vector3Int TerrainChunkIndex;

    /// <summary>
    /// World position of the middle of the chunk.
    /// </summary>
    public Vector3 MiddlePositionGlobal;

    public Dictionary<ItemTerrainTree, TerrainChunkItemTerrainTrees> TerrainChunkTreesDict = new Dictionary<ItemTerrainTree, TerrainChunkItemTerrainTrees>();
    public Dictionary<ItemTerrainRock, TerrainChunkItemTerrainRocks> TerrainChunkRocksDict = new Dictionary<ItemTerrainRock, TerrainChunkItemTerrainRocks>();
    public Dictionary<ItemTerrainPlant, TerrainChunkItemTerrainPlants> TerrainChunkPlantsDict = new Dictionary<ItemTerrainPlant, TerrainChunkItemTerrainPlants>();

    /// <summary>
    /// Number of blocks of the chunk grass can grow on (and was not taken away from, see
    /// TerrainGrassManager); counted each time the block mesh is rebuilt.
    /// </summary>
    private int grassBlockCount;

    private bool isTerrainPlantsVisible = true;
    private bool isTerrainPlantsVisibleOut = true;
    private bool isTerrainGrassVisible = true;
    private bool isTerrainGrassVisibleOut = true;

    /// <summary>
    /// True when no block of the chunk can carry grass.
    /// </summary>
    public bool IsGrassZero
    {
        get { return grassBlockCount == 0; }
    }

    /// <summary>
    /// True when no plant stands in the chunk.
    /// </summary>
    public bool IsPlantsZero
    {
        get
        {
            foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in TerrainChunkPlantsDict)
            {
                if (kvp.Value.TerrainPlants.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Sets the chunk's place in the grid, links its blocks to it and builds the block mesh.
    /// </summary>
    public void Init(Vector3Int terrainChunkIndex)
    {
        TerrainChunkIndex = terrainChunkIndex;

        Vector3 size = new Vector3(TerrainManager.CHUNK_SIZE, TerrainManager.CHUNK_SIZE3Y, TerrainManager.CHUNK_SIZE) * TerrainManager.BLOCK_SIZE;
        Vector3 origin = new Vector3(
            terrainChunkIndex.x * size.x,
            terrainChunkIndex.y * size.y,
            terrainChunkIndex.z * size.z);
        MiddlePositionGlobal = origin + size * 0.5f;

        if (GOTreeControllerParent == null)
        {
            GOTreeControllerParent = CreateChild("TreeControllerParent");
        }
        if (GORockControllerParent == null)
        {
            GORockControllerParent = CreateChild("RockControllerParent");
        }
        if (GOPlantControllerParent == null)
        {
            GOPlantControllerParent = CreateChild("PlantControllerParent");
        }

        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        ForEachTerrainBlock(terrainBlocks, tb => tb.TerrainChunk3Y = this);

        ReCreateTerrainBlocksOnly();
    }

    private GameObject CreateChild(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go;
    }

    /// <summary>
    /// Calls the action for every block of the grid that lies inside this chunk.
    /// </summary>
    private void ForEachTerrainBlock(TerrainBlock[,,] terrainBlocks, System.Action<TerrainBlock> action)
    {
        if (terrainBlocks == null)
        {
            return;
        }

        int x0 = TerrainChunkIndex.x * TerrainManager.CHUNK_SIZE;
        int y0 = TerrainChunkIndex.y * TerrainManager.CHUNK_SIZE3Y;
        int z0 = TerrainChunkIndex.z * TerrainManager.CHUNK_SIZE;
        int x1 = Mathf.Min(x0 + TerrainManager.CHUNK_SIZE, terrainBlocks.GetLength(0));
        int y1 = Mathf.Min(y0 + TerrainManager.CHUNK_SIZE3Y, terrainBlocks.GetLength(1));
        int z1 = Mathf.Min(z0 + TerrainManager.CHUNK_SIZE, terrainBlocks.GetLength(2));

        for (int x = x0; x < x1; x++)
        {
            for (int y = y0; y < y1; y++)
            {
                for (int z = z0; z < z1; z++)
                {
                    TerrainBlock tb = terrainBlocks[x, y, z];
                    if (tb != null)
                    {
                        action(tb);
                    }
                }
            }
        }
    }

    #region Trees, rocks, plants
    public void AddTerrainTree(TerrainTree terrainTree, ItemTerrainTree itemTerrainTree)
    {
        TerrainChunkItemTerrainTrees trees;
        if (!TerrainChunkTreesDict.TryGetValue(itemTerrainTree, out trees))
        {
            trees = new TerrainChunkItemTerrainTrees(itemTerrainTree, TerrainChunkIndex.y);
            TerrainChunkTreesDict.Add(itemTerrainTree, trees);
        }
        trees.TerrainTrees[terrainTree.TerrainBlock] = terrainTree;
    }

    public void AddTerrainRock(TerrainRock terrainRock)
    {
        TerrainChunkItemTerrainRocks rocks;
        if (!TerrainChunkRocksDict.TryGetValue(terrainRock.ItemTerrainRock, out rocks))
        {
            rocks = new TerrainChunkItemTerrainRocks(terrainRock.ItemTerrainRock);
            TerrainChunkRocksDict.Add(terrainRock.ItemTerrainRock, rocks);
        }
        rocks.TerrainRocks[terrainRock.TerrainBlock] = terrainRock;
    }

    /// <summary>
    /// The plant growing on the block, or null.
    /// </summary>
    public TerrainPlant GetTerrainPlantAtTerrainBlock(TerrainBlock terrainBlock)
    {
        foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in TerrainChunkPlantsDict)
        {
            TerrainPlant terrainPlant;
            if (kvp.Value.TerrainPlants.TryGetValue(terrainBlock, out terrainPlant))
            {
                return terrainPlant;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the combined tree meshes of every tree item in the chunk.
    /// </summary>
    public void RecreateTerrainTreesOnly()
    {
        MainManager.TerrainManager.TerrainTreeManager.ReCreateAllTerrainChunkTreesMeshes(this);
    }

    /// <summary>
    /// Drops rock groups that became empty and shows each remaining rock as the chunk's rocks are
    /// shown.
    /// </summary>
    public void ReCreateTerrainRocksOnly()
    {
        RemoveEmpty(TerrainChunkRocksDict, r => r.TerrainRocks.Count == 0);
        bool isVisible = GORockControllerParent == null || GORockControllerParent.activeSelf;
        foreach (KeyValuePair<ItemTerrainRock, TerrainChunkItemTerrainRocks> kvp in TerrainChunkRocksDict)
        {
            foreach (KeyValuePair<TerrainBlock, TerrainRock> kvpRock in kvp.Value.TerrainRocks)
            {
                if (kvpRock.Value != null)
                {
                    kvpRock.Value.gameObject.SetActive(isVisible);
                }
            }
        }
    }

    /// <summary>
    /// Drops plant groups that became empty and applies the current plant visibility again.
    /// </summary>
    public void ReCreateTerrainPlantsOnly()
    {
        RemoveEmpty(TerrainChunkPlantsDict, p => p.TerrainPlants.Count == 0);
        foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in TerrainChunkPlantsDict)
        {
            foreach (KeyValuePair<TerrainBlock, TerrainPlant> kvpPlant in kvp.Value.TerrainPlants)
            {
                if (kvpPlant.Value != null)
                {
                    kvpPlant.Value.gameObject.SetActive(isTerrainPlantsVisible);
                }
            }
        }
    }

    private static void RemoveEmpty<TKey, TValue>(Dictionary<TKey, TValue> dict, System.Func<TValue, bool> isEmpty)
    {
        List<TKey> emptyKeys = new List<TKey>();
        foreach (KeyValuePair<TKey, TValue> kvp in dict)
        {
            if (isEmpty(kvp.Value))
            {
                emptyKeys.Add(kvp.Key);
            }
        }
        foreach (TKey key in emptyKeys)
        {
            dict.Remove(key);
        }
    }
    #endregion Trees, rocks, plants

    #region Blocks
    private static readonly Vector3Int[] FACE_NORMALS = new Vector3Int[]
    {
        new Vector3Int(0, 1, 0), new Vector3Int(0, -1, 0),
        new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0),
        new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1),
    };

    /// <summary>
    /// Corners of each face of the unit cube, in the 0-1-2-3 winding of TerrainBlock.UVS, seen from
    /// outside.
    /// </summary>
    private static readonly Vector3[][] FACE_CORNERS = new Vector3[][]
    {
        new Vector3[] { new Vector3(1, 1, 1), new Vector3(1, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 1, 1) },
        new Vector3[] { new Vector3(1, 0, 0), new Vector3(1, 0, 1), new Vector3(0, 0, 1), new Vector3(0, 0, 0) },
        new Vector3[] { new Vector3(1, 1, 1), new Vector3(1, 0, 1), new Vector3(1, 0, 0), new Vector3(1, 1, 0) },
        new Vector3[] { new Vector3(0, 1, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 1) },
        new Vector3[] { new Vector3(0, 1, 1), new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1) },
        new Vector3[] { new Vector3(1, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 1, 0) },
    };

    /// <summary>
    /// Rebuilds the block mesh (and its collider) from the active blocks of the chunk: every face
    /// of an active block that borders air or the edge of the world becomes a quad. Also recounts
    /// the blocks grass can grow on.
    /// </summary>
    public void ReCreateTerrainBlocksOnly()
    {
        TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
        List<Vector3> vertices = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();
        int grassBlocks = 0;

        ForEachTerrainBlock(terrainBlocks, tb =>
        {
            if (!tb.IsActive)
            {
                return;
            }

            if (tb.IsWalkable && tb.TerrainBlockTypeInfo != null && tb.TerrainBlockTypeInfo.IsGrowBlock && !TerrainGrassManager.IsTerrainGrassRemoved(tb))
            {
                grassBlocks++;
            }

            Vector3 blockPosition = (Vector3)tb.TerrainBlockIndex * TerrainManager.BLOCK_SIZE;
            Vector2[] faceUVS = TerrainBlock.UVS.Length == 0 ? null
                : TerrainBlock.UVS[tb.TerrainBlockIndex.x % TerrainBlock.UV_TILE_COUNT, tb.TerrainBlockIndex.z % TerrainBlock.UV_TILE_COUNT];

            for (int f = 0; f < FACE_NORMALS.Length; f++)
            {
                Vector3Int n = tb.TerrainBlockIndex + FACE_NORMALS[f];
                bool isOutside = n.x < 0 || n.y < 0 || n.z < 0
                    || n.x >= terrainBlocks.GetLength(0) || n.y >= terrainBlocks.GetLength(1) || n.z >= terrainBlocks.GetLength(2);
                // The bottom of the world is never seen, so only air neighbours and the top and
                // side edges open a face.
                if (isOutside ? FACE_NORMALS[f].y < 0 : (terrainBlocks[n.x, n.y, n.z] != null && terrainBlocks[n.x, n.y, n.z].IsActive))
                {
                    continue;
                }

                int start = vertices.Count;
                for (int c = 0; c < 4; c++)
                {
                    vertices.Add(blockPosition + FACE_CORNERS[f][c] * TerrainManager.BLOCK_SIZE - transform.position);
                    normals.Add(FACE_NORMALS[f]);
                    uvs.Add(faceUVS == null ? Vector2.zero : faceUVS[c]);
                }
                triangles.Add(start);
                triangles.Add(start + 1);
                triangles.Add(start + 2);
                triangles.Add(start);
                triangles.Add(start + 2);
                triangles.Add(start + 3);
            }
        });

        grassBlockCount = grassBlocks;

        if (MeshFilterBlocks == null)
        {
            return;
        }

        Mesh mesh = MeshFilterBlocks.sharedMesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            MeshFilterBlocks.sharedMesh = mesh;
        }
        mesh.Clear();
        mesh.SetVertices(vertices);
        mesh.SetNormals(normals);
        mesh.SetUVs(0, uvs);
        mesh.SetTriangles(triangles, 0);
        mesh.RecalculateBounds();

        if (MeshColliderBlocks != null)
        {
            // Assigning again makes the collider take the changed mesh.
            MeshColliderBlocks.sharedMesh = null;
            MeshColliderBlocks.sharedMesh = mesh;
        }
    }
    #endregion Blocks

    #region Visibility
    /// <summary>
    /// With isVisCheck the renderer is only touched when the state changes; without it the state is
    /// applied in any case.
    /// </summary>
    public void SetTerrainPlantsVisible(bool isVisible, bool isVisCheck)
    {
        if (isVisCheck && isTerrainPlantsVisible == isVisible)
        {
            return;
        }
        isTerrainPlantsVisible = isVisible;
        ApplyVisible(GOTerrainPlants, isVisible);
        ApplyVisible(GOPlantControllerParent, isVisible);
    }

    public void SetTerrainPlantsVisibleOut(bool isVisible, bool isVisCheck)
    {
        if (isVisCheck && isTerrainPlantsVisibleOut == isVisible)
        {
            return;
        }
        isTerrainPlantsVisibleOut = isVisible;
        ApplyVisible(GOTerrainPlantsOut, isVisible);
    }

    public void SetTerrainGrassVisible(bool isVisible, bool isVisCheck)
    {
        if (isVisCheck && isTerrainGrassVisible == isVisible)
        {
            return;
        }
        isTerrainGrassVisible = isVisible;
        ApplyVisible(GOTerrainGrass, isVisible);
    }

    public void SetTerrainGrassVisibleOut(bool isVisible, bool isVisCheck)
    {
        if (isVisCheck && isTerrainGrassVisibleOut == isVisible)
        {
            return;
        }
        isTerrainGrassVisibleOut = isVisible;
        ApplyVisible(GOTerrainGrassOut, isVisible);
    }

    /// <summary>
    /// Applies every remembered visibility state again without the change check, e.g. after the
    /// cave layer changed, and rebuilds the tree meshes, which are cut by the cave layer.
    /// </summary>
    public void ResetAllVisibility()
    {
        SetTerrainPlantsVisible(isTerrainPlantsVisible, false);
        SetTerrainPlantsVisibleOut(isTerrainPlantsVisibleOut, false);
        SetTerrainGrassVisible(isTerrainGrassVisible, false);
        SetTerrainGrassVisibleOut(isTerrainGrassVisibleOut, false);
        RecreateTerrainTreesOnly();
    }

    private static void ApplyVisible(GameObject go, bool isVisible)
    {
        if (go != null && go.activeSelf != isVisible)
        {
            go.SetActive(isVisible);
        }
    }
    #endregion Visibility

    /// <summary>
    /// Clears what the chunk holds before its GameObject is destroyed: the groups of trees, rocks
    /// and plants, the block mesh and the links of its blocks.
    /// </summary>
    public void DestroyTerrainChunk()
    {
        TerrainChunkTreesDict.Clear();
        TerrainChunkRocksDict.Clear();
        TerrainChunkPlantsDict.Clear();
        grassBlockCount = 0;

        if (MeshFilterBlocks != null && MeshFilterBlocks.sharedMesh != null)
        {
            Mesh mesh = MeshFilterBlocks.sharedMesh;
            MeshFilterBlocks.sharedMesh = null;
            if (MeshColliderBlocks != null)
            {
                MeshColliderBlocks.sharedMesh = null;
            }
            DestroyImmediate(mesh);
        }

        TerrainManager terrainManager = MainManager.TerrainManager;
        if (terrainManager != null)
        {
            ForEachTerrainBlock(terrainManager.TerrainBlocks, tb =>
            {
                if (tb.TerrainChunk3Y == this)
                {
                    tb.TerrainChunk3Y = null;
                }
            });
        }
    }
}
