/*
 * Status controller for a terrain rock: Init hands the rock to the base initializer as a damagable
 * and keeps a typed reference, and that reference places the aim point 0.6 units above the top
 * middle of the rock's block.
 */
using UnityEngine;

public class TerrainRockStatusController : StatusController
{
    public TerrainRock TerrainRock;

    #region Calls

    #region Calls_Init
    public void Init(TerrainRock terrainRock, long timeStamp)
    {
        Init(terrainRock as IDamagable, timeStamp);
        TerrainRock = terrainRock;
    }
    #endregion Calls_Init

    public override Vector3 GetAimMiddlePosition()
    {
        return TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainRock.TerrainBlock) + new Vector3(0, 0.6f, 0);
    }
    #endregion Calls
}
