using UnityEngine;

/// <summary>
/// Health and state of a terrain plant, so creatures can attack (eat or trample) it like any other
/// target.
/// </summary>
public class TerrainPlantStatusController : StatusController
{
    public TerrainPlant TerrainPlant;

    #region Calls

    #region Calls_Init
    public void Init(TerrainPlant terrainPlant, long timeStamp)
    {
        Init(terrainPlant as IDamagable, timeStamp);
        TerrainPlant = terrainPlant;
    }
    #endregion Calls_Init

    /// <summary>
    /// True while the plant is unharmed.
    /// </summary>
    public bool IsMaxHealth()
    {
        return CurrentHealth >= MaxHealth;
    }

    /// <summary>
    /// The block the plant grows on.
    /// </summary>
    public override TerrainBlock GetTerrainBlockOfStatusController()
    {
        return TerrainPlant.TerrainBlock;
    }

    /// <summary>
    /// Aim point is 0.3 above the top middle of the plant's block, low since plants are small.
    /// </summary>
    public override Vector3 GetAimMiddlePosition()
    {
        return TF.GetTerrainBlockGlobalTopMiddlePosition(TerrainPlant.TerrainBlock) + new Vector3(0, 0.3f, 0);
    }
    #endregion Calls
}
