using UnityEngine;

/// <summary>
/// Sprinkler: reach, growth bonus, loading times, rounds per day and the visual.
/// </summary>
[System.Serializable]
public class PSIBuildComponentSprinkler
{
    public Vector3 SprinklePoint;
    public float VisRange;
    public float VisHeight;
    public int SprinklePlantRange = 3;
    public float SprinklePlantGrowTimeReduce = 144f;
    public float LoadFerilizerTime = 20f;
    public float LoadSprinklerTime = 10f;
    public int SprinklerRounds = 3;
    public int SprinkleDayTime = 14;
    public float PlantGrowSpeedEstimated = 0.125f;
}
