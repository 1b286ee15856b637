using UnityEngine;

/// <summary>
/// The handle of one radiation source an object gives off (an item container holding a
/// radioactive item, a projectile left on the ground, an item a colonist carries). The object keeps
/// it and passes it to RadiationManager.AddRadiationSource, which fills it in and lists it, and to
/// RemoveRadiationSource when the source goes.
/// </summary>
public class RadiationSourceInfo
{
    public PSIRadiationSource PSIRadiationSource;
    public Vector3 Position;
    /// <summary>
    /// What carries the source when it moves with something, else null.
    /// </summary>
    public object LinkedObject;
    /// <summary>
    /// True while the source is listed with RadiationManager.
    /// </summary>
    public bool IsActive;
}
