using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tree variant: its grow time and grow stages in order.
/// </summary>
[System.Serializable]
public class PSITerrainTreeObject
{
    public float GrowTime = 5000f;
    public List<PSITerrainTreeObjectObjectGrowStage> PSITerrainTreeObjectObjectGrowStages = new List<PSITerrainTreeObjectObjectGrowStage>();
}
