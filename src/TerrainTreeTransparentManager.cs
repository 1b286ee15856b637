/*
 * Keeps a fixed pool of mesh objects that copy the cut-trunk and leaf meshes of trees near the
 * player, and feeds the tree materials the values they need for the transparent tree mode. Init
 * clones the pool from a prefab and then calls DestroyAll, which forces the mode OFF and hides
 * every pooled mesh. SetUp reads the player position, writes it with the range into MaterialTree,
 * and gets nearby trees from TryCaluclateNearestForest. It then copies each tree's meshes and
 * transform onto the pooled mesh at the same index. Settings.TREE_TRANSPARENTMODE is the shared
 * switch: SetUp and UpdateMaterials return at once while it is OFF, and SetModeOnOff flips it.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TerrainTreeTransparentManager : MonoBehaviour
{
    [SerializeField] public Material MaterialTree;
    [SerializeField] public Material MaterialTreeTrunks;
    [SerializeField] public Material MaterialTreeLeafs;
    [SerializeField] private GameObject prefabTerrainTreeTransparentMesh;
    [SerializeField] private Transform parentTerrainTreeTransparentMesh;

    /// <summary>
    /// Search radius for TryCaluclateNearestForest, also packed into the z of the shader vector; it
    /// is compared squared, so 15.5 gives a limit of 240.25.
    /// </summary>
    public static float TRANSPARENT_RANGE = 15.5f;
    /// <summary>
    /// Last player position written by SetUp; static, so it is shared by every instance.
    /// </summary>
    public static Vector3 TRANSPARENTPOSITION;
    /// <summary>
    /// One static list reused by every TryCaluclateNearestForest call; each call clears it, so a
    /// list returned earlier is emptied by the next call.
    /// </summary>
    private static List<TerrainTree> terrainTreesInNear = new List<TerrainTree>();
    [SerializeField] private int MaxTreeMeshes = 125;
    /// <summary>
    /// Filled by Init; SetUp assigns trees to entries from index 0 upward, so at most Count trees
    /// are copied at a time.
    /// </summary>
    [SerializeField] private List<TerrainTreeTransparentMesh> TerrainTreeTransparentMeshes = new List<TerrainTreeTransparentMesh>();

    public void Init()
    {
        for (int i = 0; i < 125; i++)
        {
            GameObject go = Instantiate(prefabTerrainTreeTransparentMesh, parentTerrainTreeTransparentMesh);
            TerrainTreeTransparentMesh terrainTreeTransparentMesh = go.GetComponent<TerrainTreeTransparentMesh>();
            TerrainTreeTransparentMeshes.Add(terrainTreeTransparentMesh);
        }
        // The prefab is deactivated only after cloning, so the clones keep the active state it had
        // when they were instantiated.
        prefabTerrainTreeTransparentMesh.gameObject.SetActive(false);
        // IsVisible starts true on each clone, so this hide pass really disables the renderers and
        // colliders of the fresh copies.
        DestroyAll();
    }

    public void SetUp(Player player)
    {
        // While the mode is OFF nothing changes, and the meshes stay as DestroyAll or SetModeOnOff
        // left them.
        if (Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.OFF)
        {
            return;
        }
        TRANSPARENTPOSITION = player.transform.position;
        // Packs the player's x and z, the range, and a flag; OFF has already returned, so w is 1
        // for ON and 0 for any other mode value.
        MaterialTree.SetVector("_TransparentPosition", new Vector4(TRANSPARENTPOSITION.x, TRANSPARENTPOSITION.z, TRANSPARENT_RANGE, Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.ON ? 1 : 0));
        List<TerrainTree> treesInNearest = TryCaluclateNearestForest(TRANSPARENTPOSITION, TRANSPARENT_RANGE);
        // Everything is hidden first, so meshes used by an earlier call that found more trees do
        // not stay on screen.
        foreach (TerrainTreeTransparentMesh mesh in TerrainTreeTransparentMeshes)
        {
            mesh.SetVisisble(false);
        }

        // Bounded by both counts: with 130 trees found and 125 meshes, trees 125 to 129 get no
        // copy. Order follows the search order of TryCaluclateNearestForest, not distance.
        for (int i = 0; i < treesInNearest.Count && i < TerrainTreeTransparentMeshes.Count; i++)
        {
            TerrainTreeTransparentMesh mesh = TerrainTreeTransparentMeshes[i];
            TerrainTree terrainTree = treesInNearest[i];
            // CurrentMeshIndex picks the tree's current mesh variant. The collider gets the same
            // trunk mesh as the trunk filter, and the leaves get no collider.
            mesh.MeshFilterTrunks.sharedMesh = terrainTree.ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes[terrainTree.CurrentMeshIndex].MeshTrunkCut;
            mesh.MeshFilterLeafs.sharedMesh = terrainTree.ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes[terrainTree.CurrentMeshIndex].MeshUV2s;
            mesh.MeshCollider.sharedMesh = terrainTree.ItemTerrainTree.PSITerrainTree.PSITerrainTreeMeshes[terrainTree.CurrentMeshIndex].MeshTrunkCut;
            mesh.TerrainTree = terrainTree;
            // Position, rotation and scale are copied so the copy sits exactly over the tree it
            // stands for.
            mesh.transform.position = terrainTree.transform.position;
            mesh.transform.rotation = terrainTree.transform.rotation;
            mesh.transform.localScale = terrainTree.transform.localScale;
            mesh.SetVisisble(true);
        }
    }

    public void CreateColorMaps(Texture2D texture)
    {
        // Both the trunk and the leaf material sample the same tree color map.
        MaterialTreeTrunks.SetTexture("_TerrainTex", texture);
        MaterialTreeLeafs.SetTexture("_TerrainTex", texture);
    }

    public void UpdateMaterials()
    {
        // While OFF the wind values are not pushed; SetModeOnOff calls this when switching ON so
        // they catch up.
        if (Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.OFF)
        {
            return;
        }
        MaterialTreeTrunks.SetFloat("_BendTimeFactor", MainManager.WeatherManager.WindManager.CurrentBendTimeFactor);
        MaterialTreeTrunks.SetFloat("_BendValue", MainManager.WeatherManager.WindManager.CurrentBendFactor);
        MaterialTreeLeafs.SetFloat("_BendTimeFactor", MainManager.WeatherManager.WindManager.CurrentBendTimeFactor);
        MaterialTreeLeafs.SetFloat("_BendValue", MainManager.WeatherManager.WindManager.CurrentBendFactor);
    }

    public void ResetWorldSizes()
    {
        MaterialTreeTrunks.SetVector("_WorldSize", new Vector4(MainManager.TerrainManager.TerrainBlocksSize.x, MainManager.TerrainManager.TerrainBlocksSize.y, MainManager.TerrainManager.TerrainBlocksSize.z, 0));
        MaterialTreeLeafs.SetVector("_WorldSize", new Vector4(MainManager.TerrainManager.TerrainBlocksSize.x, MainManager.TerrainManager.TerrainBlocksSize.y, MainManager.TerrainManager.TerrainBlocksSize.z, 0));
    }

    /// <summary>
    /// Collects non-fallen trees whose horizontal distance from position is under range, searching
    /// a 3x3 block of chunk columns around position across all 16 vertical chunk layers.
    /// </summary>
    public static List<TerrainTree> TryCaluclateNearestForest(Vector3 position, float range)
    {
        terrainTreesInNear.Clear();
        // Integer division truncates toward zero: position (40.7, 10, -5) gives chunk x 40/16 = 2
        // and z -5/16 = 0.
        Vector3Int chunkIndex3D = new Vector3Int((int)position.x / 16, (int)position.y / 3, (int)position.z / 16);
        // Squaring the range lets the loop compare it with SqrMagnitude and skip a square root.
        float maxDistance = range * range;
        // y is zeroed here and on each tree position, so only the x/z distance counts.
        position.y = 0;
        for (int x = -1; x <= 1; x++)
        {
            for (int y = 0; y <= 15; y++)
            {
                for (int z = -1; z <= 1; z++)
                {
                    TerrainChunk3Y terrainChunk3Y = TF.GetTerrainChunkAtIndex(new Vector3Int(chunkIndex3D.x + x, y, chunkIndex3D.z + z));
                    if (terrainChunk3Y == null)
                    {
                        continue;
                    }
                    if (terrainChunk3Y.TerrainChunkTreesDict.Count == 0)
                    {
                        continue;
                    }
                    foreach (var itemChunksPair in terrainChunk3Y.TerrainChunkTreesDict)
                    {
                        // Fallen trees are never collected.
                        if (itemChunksPair.Value.ItemTerrainTree.PSITerrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
                        {
                            continue;
                        }
                        // Trees whose TransparentIndex is above CAVE_TRANSPARENT_LAYER are
                        // skipped.
                        if (itemChunksPair.Value.TransparentIndex > TransparentLayerManager.CAVE_TRANSPARENT_LAYER)
                        {
                            continue;
                        }
                        foreach (var treePair in itemChunksPair.Value.TerrainTrees)
                        {
                            // The tree's block index x and z are compared directly with position:
                            // position (10, y, 10) and block (20, 20) give 100 + 100 = 200, under
                            // 240.25, so the tree is kept.
                            Vector3 treePosition = new Vector3(treePair.Value.TerrainBlock.TerrainBlockIndex.x, 0, treePair.Value.TerrainBlock.TerrainBlockIndex.z);
                            treePosition.y = 0;
                            float distance = Vector3.SqrMagnitude(position - treePosition);
                            // The comparison is strict, so a tree exactly at the range is left
                            // out.
                            if (distance < maxDistance)
                            {
                                terrainTreesInNear.Add(treePair.Value);
                            }
                        }
                    }
                }
            }
        }
        return terrainTreesInNear;
    }

    public void SetModeOnOff()
    {
        // OFF becomes ON, and any other value becomes OFF.
        Settings.TREE_TRANSPARENTMODE = Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.OFF ? Settings.TREE_TRANSPARENT_MODE.ON : Settings.TREE_TRANSPARENT_MODE.OFF;
        if (Settings.TREE_TRANSPARENTMODE == Settings.TREE_TRANSPARENT_MODE.ON)
        {
            // Turning ON only refreshes the wind values; tree copies appear on the next SetUp
            // call.
            UpdateMaterials();
        }
        else
        {
            MaterialTree.SetVector("_TransparentPosition", new Vector4(0, 0, 0, 0));
            foreach (TerrainTreeTransparentMesh mesh in TerrainTreeTransparentMeshes)
            {
                mesh.SetVisisble(false);
            }
        }
        MainManager.UIManager.UITopMainPanelScript.UITopActionsPanelScript.ResetFromTransparentMode();
    }

    /// <summary>
    /// Forces OFF instead of toggling, so repeated calls leave the same state; the UI is reset the
    /// same way as in SetModeOnOff.
    /// </summary>
    public void DestroyAll()
    {
        Settings.TREE_TRANSPARENTMODE = Settings.TREE_TRANSPARENT_MODE.OFF;
        MaterialTree.SetVector("_TransparentPosition", new Vector4(0, 0, 0, 0));
        foreach (TerrainTreeTransparentMesh mesh in TerrainTreeTransparentMeshes)
        {
            mesh.SetVisisble(false);
        }
        MainManager.UIManager.UITopMainPanelScript.UITopActionsPanelScript.ResetFromTransparentMode();
    }

}
