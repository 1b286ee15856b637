using UnityEngine;

/// <summary>
/// One panel of a solar generator. ShadowFactor is 1 while nothing (terrain, roof) is above the
/// panel and 0 while it is covered.
/// </summary>
public class BCMEffectSolarPanel : BCMEffectBase
{
    /// <summary>
    /// How many blocks above the panel are checked for cover.
    /// </summary>
    public const int MAX_SHADOW_HEIGHT = 16;

    public float ShadowFactor = 1f;

    public void InitFromSolarGenerator()
    {
        UpdateSolarPanel();
    }

    public void UpdateSolarPanel()
    {
        this.ShadowFactor = IsCovered() ? 0f : 1f;
    }

    private bool IsCovered()
    {
        TerrainBlock terrainBlock = TF.GetTerrainBlockByGlobalPosition(base.transform.position);
        for (int i = 0; i < MAX_SHADOW_HEIGHT && terrainBlock != null; i++)
        {
            terrainBlock = TF.TerrainBlockTopBlock(terrainBlock);
            if (terrainBlock == null)
            {
                return false;
            }
            if (terrainBlock.IsActive || MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentRoof>(terrainBlock) != null)
            {
                return true;
            }
        }
        return false;
    }
}
