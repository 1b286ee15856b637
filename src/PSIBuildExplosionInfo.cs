using UnityEngine;

/// <summary>
/// Whether a build component explodes when destroyed or struck by lightning, where and how.
/// </summary>
[System.Serializable]
public class PSIBuildExplosionInfo
{
    public bool IsActive;
    public Vector3 Position;
    public float PropabilityByLightingStrike;
    public PSIExplosion PSIExplosion = new PSIExplosion();
}
