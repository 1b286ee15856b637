using UnityEngine;

/// <summary>
/// Chance that building fails, falling with skill, and how many items are lost then.
/// </summary>
[System.Serializable]
public class PSIBuildFailInfo
{
    public int MaxSkillLevel = 5;
    public float DownFactor = 0.01f;
    public float MaxChanceOfFail = 0.95f;
    public float MinChanceOfFail;
    public float LostItemsFactor = 0.5f;
}
