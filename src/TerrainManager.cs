/*
 * Builds, loads, updates and tears down the voxel terrain by driving a set of sub-managers in a
 * fixed sequence. CreateWorld and LoadWorld are coroutines that fill the block grid first, then
 * the chunk grid, then navigation levels, grass and plants. Between heavy steps they hand control
 * back to the engine with yield return null, so the loading screen can redraw. Both paths end by
 * building vegetation color maps and resetting world sizes. At run time the chunk grid in
 * TerrainChunks3Y and its extent in TerrainChunks3YSize are shared by the visibility, cave and
 * plant-mesh loops, and DestroyAll empties them so those loops then do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class TerrainManager : MonoBehaviour
{
    [SerializeField]
    public Mesh MeshGrass;
    /// <summary>
    /// Sentinel with every component at -1, outside any non-negative grid index, so callers can
    /// compare an index against it to detect a miss.
    /// </summary>
    public static Vector3Int INVALID3INT_INDEX = new Vector3Int(-1, -1, -1);
    public const int CHUNK_SIZE = 16;
    public const int CHUNK_SIZE3Y = 3;
    public const int BLOCK_SIZE = 1;
    public const int YHEIGHT = 64;
    public const int VIS_BLOCK_HEIGHT = 48;
    /// <summary>
    /// Equals VIS_BLOCK_HEIGHT minus one.
    /// </summary>
    public const int MAX_Y = 47;
    [SerializeField]
    public TerrainCreator TerrainCreator;
    [SerializeField]
    public TerrainPlantManager TerrainPlantManager;
    [SerializeField]
    public TerrainTreeManager TerrainTreeManager;
    [SerializeField]
    public TerrainRockManager TerrainRockManager;
    [SerializeField]
    public TerrainVegetationManager TerrainVegetationManager;
    [SerializeField]
    public TerrainBlockManager TerrainBlockManager;
    [SerializeField]
    public TerrainMineManager TerrainBlockVisManager;
    [SerializeField]
    public TerrainMineralResourceManager TerrainMineralResourceManager;
    [SerializeField]
    public TerrainTreeTransparentManager TerrainTreeTransparentManager;
    [SerializeField]
    public GameObject PrefabTerrainTreeBorderMesh;
    [SerializeField]
    public GameObject TerrainZeroGround;

    /// <summary>
    /// Block grid filled by TerrainCreator during creation or load, and set to null by DestroyAll.
    /// </summary>
    public TerrainBlock[,,] TerrainBlocks;
    /// <summary>
    /// Chunk grid; the loops below bound it by TerrainChunks3YSize rather than GetLength, so the
    /// array and that size must stay in step.
    /// </summary>
    public TerrainChunk3Y[,,] TerrainChunks3Y;
    public Vector3Int TerrainBlocksSize;
    public Vector3Int TerrainChunks3YSize;

    [SerializeField]
    public List<GameObject> TerrainShadowCasters = new List<GameObject>();
    public List<TerrainTreeBorderMesh> TerrainTreeBorderMeshes = new List<TerrainTreeBorderMesh>();

    /// <summary>
    /// Turns on the border shadow casters, then initialises the sub-managers in this order.
    /// </summary>
    public void Init()
    {
        foreach (GameObject terrainShadowCaster in TerrainShadowCasters)
        {
            terrainShadowCaster.SetActive(true);
        }

        TerrainPlantManager.Init();
        TerrainBlockManager.Init();
        TerrainVegetationManager.Init();
        TerrainBlockVisManager.Init();
        TerrainTreeTransparentManager.Init();
    }

    public IEnumerator CreateWorld()
    {
        // Seeding from the map seed makes every Random call below repeat for the same seed. The
        // vegetation manager receives its own seed drawn from this stream, so its output also
        // depends only on the map seed.
        Random.InitState(TerrainMapManager.RANDOMSEED);
        AIMainManager.ReInitStartBeforeNewGame();
        yield return null;
        TerrainZoneItems.StaticInitAfterNewGameOrLoad();

        TerrainVegetationManager.ReInit(TerrainMapManager.TerrainMap, Random.Range(0, int.MaxValue));

        // Waits for the whole block grid to be created from the height map before the shadow
        // casters, the AI map and the chunks are set up.
        yield return TerrainCreator.CreateTerrainBlocksFromHeightMap(TerrainMapManager.TerrainMap);
        TerrainCreator.CreateTerrainBorderShadowCastersFromHeightMap(TerrainMapManager.TerrainMap);
        AIMapManager.ReInitAlways(TerrainMapManager.TerrainMap);
        AIMapManager.ReInitStartNewGame(TerrainMapManager.TerrainMap);
        yield return null;

        // Passes this manager's transform to the chunk coroutine and waits for it to finish before
        // the tree border meshes are created.
        yield return TerrainCreator.CoroutineCreateChunks3Y(transform);
        TerrainCreator.CreateTerrainTreeBorderMeshes(TerrainMapManager.TerrainMap);

        MainManager.UIManager.UILoadingScreenPanelScript.SetUpLoadBorders(0.8f, 1f);

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Create TerrainNavLevels...", 0.85f);
        yield return null;

        // Navigation levels are built only after chunks exist, and grass and plant setup waits
        // until they are done.
        TerrainNavigationManager.CreateFullTerrainBlockLevels();
        yield return TerrainCreator.FinishTerrainChunksGrassPlantsZero();
        TerrainMineralResourceManager.Init(TerrainMapManager.TerrainMap);

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finished", 1);

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Create Animals...", 0.85f);
        yield return AIAnimalManager.CreateAnimalsStart();

        TerrainVegetationManager.CreateColorMaps();
        TerrainVegetationManager.ResetWorldSizes();
        TerrainBlockManager.ResetWorldSizes();

        AIMainManager.ReInitStartNewGame();
    }

    public IEnumerator LoadWorld()
    {
        TerrainZoneItems.StaticInitAfterNewGameOrLoad();
        // Map data is restored first because the AI map and shadow casters below read
        // TerrainMapManager.TerrainMap.
        MainManager.TerrainMapManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainMapManager);
        yield return null;
        yield return TerrainCreator.LoadTerrainBlocks(SaveAndLoadManager.CurrentSaveData); // vor den PlantManager und Vegetation, diese brauchen TerrainBlocks

        RadiationManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveRadiationManager);


        TerrainVegetationManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainVegetationManager);
        TerrainTreeManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainTreeManager);
        TerrainBlockManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainBlocksController);

        AIMapManager.ReInitAlways(TerrainMapManager.TerrainMap);
        TerrainCreator.CreateTerrainBorderShadowCastersFromHeightMap(TerrainMapManager.TerrainMap);
        yield return null;

        // Chunks load only after the blocks and the block, tree and vegetation managers have been
        // restored.
        yield return TerrainCreator.LoadChunks(transform);
        yield return null;

        yield return TerrainCreator.LoadPlantsAndTrees(SaveAndLoadManager.CurrentSaveData);
        TerrainPlantManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainPlantsManager);

        yield return null;

        TerrainCreator.CreateTerrainTreeBorderMeshes(TerrainMapManager.TerrainMap);
        yield return null;
        TerrainMineralResourceManager.Load(SaveAndLoadManager.CurrentSaveData.SaveTerrain.SaveTerrainMineralResourceManager);
        AIMainManager.LoadBeforeBuildComponentCreation(SaveAndLoadManager.CurrentSaveData.SaveAIManager);

        LoadFunctions.LoadBeforeBuildComponents(SaveAndLoadManager.CurrentSaveData);
        yield return LoadFunctions.LoadBuildComponents(SaveAndLoadManager.CurrentSaveData);

        // Chunk recreation runs only after build components have loaded, and the chunks are
        // finished after it.
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
        yield return TerrainCreator.FinishTerrainChunks();

        MainManager.BuildingManager.BuildRoomManager.Load();
        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Create TerrainNavLevels...", 0.98f);

        yield return null;

        // Same tail as CreateWorld: navigation levels, then grass and plants; build components
        // that follow navigation creation load only after both.
        TerrainNavigationManager.CreateFullTerrainBlockLevels();
        yield return TerrainCreator.FinishTerrainChunksGrassPlantsZero();

        yield return LoadFunctions.LoadBuildComponentsAfterNavCreation(SaveAndLoadManager.CurrentSaveData);

        MainManager.UIManager.UILoadingScreenPanelScript.UpdateTextt("Finished", 1);
        AIMapManager.InitAfterLoad();

  

        TerrainVegetationManager.CreateColorMaps();
        TerrainVegetationManager.ResetWorldSizes();
        TerrainBlockManager.ResetWorldSizes();
    }

    /// <summary>
    /// Advances vegetation, trees, then plants, once per call.
    /// </summary>
    public void UpdateTerrainManager()
    {
        TerrainVegetationManager.UpdateTerrainVegetationManager();
        TerrainTreeManager.UpdateTerrainTreeManager();
        TerrainPlantManager.UpdateTerrainPlantManager();
    }

    /// <summary>
    /// Releases mineral resources, then tree border meshes, then every chunk. Each object first
    /// runs its own cleanup, then its GameObject is removed with DestroyImmediate, which takes
    /// effect at once instead of at the end of the frame.
    /// </summary>
    public void DestroyAll()
    {
        TerrainMineralResourceManager.DestroyAll();

        foreach (TerrainTreeBorderMesh terrainTreeBorderMeshe in TerrainTreeBorderMeshes)
        {
            terrainTreeBorderMeshe.Destroy();
            DestroyImmediate(terrainTreeBorderMeshe.gameObject);
        }

        if (TerrainChunks3Y == null)
        {
            return;
        }

        for (int i = 0; i < TerrainChunks3Y.GetLength(0); i++)
        {
            for (int j = 0; j < TerrainChunks3Y.GetLength(1); j++)
            {
                for (int k = 0; k < TerrainChunks3Y.GetLength(2); k++)
                {
                    TerrainChunks3Y[i, j, k].DestroyTerrainChunk();
                    DestroyImmediate(TerrainChunks3Y[i, j, k].gameObject);
                }
            }
        }


        // A zero size makes the visibility, cave and plant loops skip the grid until it is
        // rebuilt.
        TerrainChunks3YSize = new Vector3Int(0, 0, 0);

        TerrainTreeBorderMeshes.Clear();
        TerrainChunks3Y = null;
        TerrainBlocks = null;

        TerrainTreeTransparentManager.DestroyAll();
    }

    /// <summary>
    /// Returns a block only when the collider's parent carries a TerrainChunk3Y; a collider without
    /// a parent, or any other object, gives null.
    /// </summary>
    public TerrainBlock IsHitTerrainBlockOnChunk(RaycastHit hit)
    {
        if (hit.collider == null || hit.collider.transform.parent == null)
        {
            return null;
        }

        if (hit.collider.transform.parent.GetComponent<TerrainChunk3Y>() != null)
        {
            // Stepping 0.15 back along the normal moves the sample just inside the surface that
            // was hit. A hit on a top face at y 5.0 with normal (0,1,0) samples y 4.85, below the
            // face rather than in the air above it.
            return TF.GetTerrainBlockByGlobalPosition(hit.point - (hit.normal * 0.15f));
        }

        return null;
    }

    /// <summary>
    /// Same inward step, but 0.1 and without checking what was hit, so the caller must already know
    /// the hit came from terrain.
    /// </summary>
    public TerrainBlock IsHitTerrainBlockInCollider(RaycastHit hit)
    {
        return TF.GetTerrainBlockByGlobalPosition(hit.point - (hit.normal * 0.1f));
    }

    /// <summary>
    /// Returns at once with no player and skips chunks that have neither grass nor plants. The
    /// player position is flattened to y 0, so only horizontal distance counts.
    /// </summary>
    public void SetTerrainChunkPlantVisibleFromMainPlayer(Player mainPlayer)
    {
        if (mainPlayer == null)
        {
            return;
        }

        Vector3 playerPosition = new Vector3(
            mainPlayer.transform.position.x,
            0,
            mainPlayer.transform.position.z
            );

        for (int x = 0; x < TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < TerrainChunks3YSize.z; z++)
                {
                    TerrainChunk3Y terrainChunk = TerrainChunks3Y[x, y, z];

                    if (terrainChunk.IsGrassZero && terrainChunk.IsPlantsZero)
                    {
                        continue;
                    }

                    TrySetTerrainChunkVisibleFromPlayer(terrainChunk, playerPosition);
                }
            }
        }
    }

    /// <summary>
    /// Forwards with the visibility check enabled, but returns early if MainManager has no main
    /// player even though the position comes from the caller.
    /// </summary>
    private void TrySetTerrainChunkVisibleFromPlayer(TerrainChunk3Y terrainChunk, Vector3 playerPosition)
    {
        if (MainManager.MainPlayer == null)
        {
            return;
        }

        SetTerrainChunkVisible(terrainChunk, playerPosition, true);
    }

    /// <summary>
    /// Applies the same distance test from the current main player's position, but passes false for
    /// the visibility check flag.
    /// </summary>
    public void TrySetTerrainChunkVisibleFromPlayerNoVisCheck(TerrainChunk3Y terrainChunk)
    {
        if (MainManager.MainPlayer == null)
        {
            return;
        }

        Vector3 playerPosition = new Vector3(
            MainManager.MainPlayer.transform.position.x,
            0,
            MainManager.MainPlayer.transform.position.z
        );

        SetTerrainChunkVisible(terrainChunk, playerPosition, false);
    }

    private void SetTerrainChunkVisible(TerrainChunk3Y terrainChunk, Vector3 playerPosition, bool isVisCheck)
    {
        // Each radius is the view setting plus 11.5, squared so it can be compared with squared
        // distances without a square root: a range of 50 gives 61.5, squared 3782.25.
        float maxRadiusSqrPlant = Settings.PLANT_VIEW_RANGE + 11.5f;
        maxRadiusSqrPlant *= maxRadiusSqrPlant;
        float maxRadiusSqrGrass = Settings.GRASS_VIEW_RANGE + 11.5f;
        maxRadiusSqrGrass *= maxRadiusSqrGrass;

        // Both the chunk middle and the player have y set to 0, so chunks stacked at the same x
        // and z get the same result.
        Vector3 middlePlayerSetY0 = terrainChunk.MiddlePositionGlobal;

        middlePlayerSetY0.y = 0;

        float distSqrGRID = Vector3.SqrMagnitude(middlePlayerSetY0 - playerPosition);

        // Plants and grass are decided separately, so a chunk between the two radii shows one and
        // hides the other. A chunk exactly on a radius counts as inside, since the test is
        // strictly greater.
        if (Vector3.SqrMagnitude(middlePlayerSetY0 - playerPosition) > maxRadiusSqrPlant)
        {
            terrainChunk.SetTerrainPlantsVisible(false, isVisCheck);
            terrainChunk.SetTerrainPlantsVisibleOut(false, isVisCheck);
        }
        else
        {
            terrainChunk.SetTerrainPlantsVisible(true, isVisCheck);
            terrainChunk.SetTerrainPlantsVisibleOut(true, isVisCheck);
        }

        if (distSqrGRID > maxRadiusSqrGrass)
        {
            terrainChunk.SetTerrainGrassVisible(false, isVisCheck);
            terrainChunk.SetTerrainGrassVisibleOut(false, isVisCheck);
        }
        else
        {
            terrainChunk.SetTerrainGrassVisible(true, isVisCheck);
            terrainChunk.SetTerrainGrassVisibleOut(true, isVisCheck);
        }
    }

    /// <summary>
    /// Resets visibility on every chunk in the grid.
    /// </summary>
    public void SetCaveTransparentLayer(int layer)
    {
        for (int x = 0; x < TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < TerrainChunks3YSize.z; z++)
                {
                    TerrainChunks3Y[x, y, z].ResetAllVisibility();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds only the plant meshes of every chunk; after DestroyAll the zero size makes this do
    /// nothing.
    /// </summary>
    public void RecreateAllPlantMeshes()
    {
        for (int x = 0; x < TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < TerrainChunks3YSize.z; z++)
                {
                    TerrainChunks3Y[x, y, z].ReCreateTerrainPlantsOnly();
                }
            }
        }
    }
}
