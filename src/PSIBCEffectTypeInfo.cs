using UnityEngine;

/// <summary>
/// An effect (smoke, sparks...) shown when the health value drops under WhenValueLower.
/// </summary>
[System.Serializable]
public class PSIBCEffectTypeInfo
{
    public float WhenValueLower;
    public BuildComponent.BC_EFFECT_TYPE EffectType;
    public float Value;
}
