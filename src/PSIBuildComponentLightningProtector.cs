using UnityEngine;

/// <summary>
/// Lightning protector: kind, protected range, height and chance, and the points where strikes land.
/// </summary>
[System.Serializable]
public class PSIBuildComponentLightningProtector
{
    public BuildComponentLightningProtector.TYPE Type;
    public float VizualizationCircleHeight = 0.4f;
    public float ProtectionHeight;
    public float ProtectionRange = 15f;
    public float ProtectionProbability = 0.75f;
    public Vector3 ProtectionPoint;
    public Vector3 ImpactPoint;
}
