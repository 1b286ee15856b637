/*
 * Status controller for a terrain tree: Init hands the tree to the base initializer as a damagable
 * and keeps a typed reference, and that reference places the aim point 1.1 units above the top
 * middle of the tree's block.
 */
using UnityEngine;

public class TerrainTreeStatusController : StatusController
{
    public TerrainTree TerrainTree;

    #region Calls

    #region Calls_Init
    public void Init(TerrainTree terrainTree, long timeStamp)
    {
        Init(terrainTree as IDamagable, timeStamp);
        TerrainTree = terrainTree;
    }
    #endregion Calls_Init

    public override Vector3 GetAimMiddlePosition()
    {
        return TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainTree.TerrainBlock) + new Vector3(0, 1.1f, 0);
    }
    #endregion Calls
}
