using UnityEngine;

/// <summary>
/// What a hit of one kind (ImpactType, e.g. "default" for a shot, "melee", "blocked") on one material
/// (TMaterialType) shows and sounds like: a prefab spawned at the hit point and a sound. For arrows,
/// IsStick lets the arrow stay stuck in the material and IsBlockArrow makes it fall off instead.
/// </summary>
public class ImpactEffect
{
    public GameObject Prefab;
    public string TMaterialType;
    public string ImpactType;
    public bool IsBlockArrow;
    public bool IsStick;
    public PSIAudioInfo PSIAudioInfo;
}
