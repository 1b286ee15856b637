using UnityEngine;

public struct NTS_MoveControllerInit
{
    /// <summary>
    /// Holds the network ID of the terrain block, not a reference to it, so it can be sent over the
    /// network.
    /// </summary>
    public int TerrainBlock;  // its ID
    public Vector3 CurrentPosition;

    public static NTS_MoveControllerInit ConvertFrom(MoveController moveController)
    {
        return new NTS_MoveControllerInit()
        {
            TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(moveController.GetCurrentTerrainBlock()),
            CurrentPosition = moveController.GetCurrentPosition(),

        };
    }

    // Position from TF. Only uses the terrainblock to identify NTID and directly set it in moveController (without lerping necessary).
    public static NTS_MoveControllerInit ConvertFromInstantForced(TerrainBlock terrainBlock)
    {
        return new NTS_MoveControllerInit()
        {
            TerrainBlock = NTIdentityManager.GetTerrainBlockNTID(terrainBlock),
            CurrentPosition = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock),
        };
    }
}
