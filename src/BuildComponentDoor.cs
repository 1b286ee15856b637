using UnityEngine;

/// <summary>
/// A door: who may walk through it is a path-group mask (TPNL, see TerrainNavLevel.TPNL) the
/// owner sets; the navigation nodes of the door's blocks take it over.
/// </summary>
public class BuildComponentDoor : BuildComponent
{
    /// <summary>
    /// Path groups allowed through the door; everybody until the built door takes its owner's
    /// colony (BuildComponentFenceDoor.InitBuildComponentFenceDoor).
    /// </summary>
    public uint TPNL = Settings.TPNL_ALL;

    /// <summary>
    /// The wall manager the door takes its materials from.
    /// </summary>
    public BuildWallManager BuildWallManager
    {
        get { return MainManager.BuildingManager.BuildWallManager; }
    }

    /// <summary>
    /// Server: a player changed who may pass; applied here and then sent to all clients.
    /// </summary>
    public void NTTPNLServer(uint tpnl)
    {
        SetTPNL(tpnl);
    }

    /// <summary>
    /// Client: the setting sent by the server.
    /// </summary>
    public void NTStateUpdateTPNL(uint tpnl)
    {
        SetTPNL(tpnl);
    }

    protected void SetTPNL(uint tpnl)
    {
        this.TPNL = tpnl;
        ApplyTPNLToTerrainNavLevels(tpnl);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// The nodes walked on through the door are those of the blocks under its blocks (set again
    /// whenever the navigation grid is built).
    /// </summary>
    public void ApplyTPNLToTerrainNavLevels(uint tpnl)
    {
        if (this.TerrainBlock != null)
        {
            SetTPNLOfBlockBelow(this.TerrainBlock, tpnl);
        }
        foreach (TerrainBlock terrainBlock in this.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            SetTPNLOfBlockBelow(terrainBlock, tpnl);
        }
    }

    private static void SetTPNLOfBlockBelow(TerrainBlock terrainBlock, uint tpnl)
    {
        TerrainBlock terrainBlockBelow = TF.TerrainBlockBottomBlock(terrainBlock);
        if (terrainBlockBelow != null && terrainBlockBelow.TerrainNavLevel != null)
        {
            terrainBlockBelow.TerrainNavLevel.TPNL = tpnl;
        }
    }

    /// <summary>
    /// A removed door no longer limits the way through.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        ApplyTPNLToTerrainNavLevels(Settings.TPNL_ALL);
    }
}
