using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grow stages of one plant variant, in order.
/// </summary>
[System.Serializable]
public class PSITerrainPlantObject
{
    public List<PSITerrainPlantObjectGrowStage> PSITerrainPlantObjectGrowStages = new List<PSITerrainPlantObjectGrowStage>();
}
