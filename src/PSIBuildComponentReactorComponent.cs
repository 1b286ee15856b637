using UnityEngine;

/// <summary>
/// A reactor part: its kind, what it does when damaged or exploded, and for the core its temperatures and fuel rods.
/// </summary>
[System.Serializable]
public class PSIBuildComponentReactorComponent
{
    public BuildReactorManager.COMPONENT_TYPE ComponentType;
    public PSIExplosion PSIExplosionDamaged = new PSIExplosion();
    public PSIRadiationSource PSIRadiationSourceDamaged = new PSIRadiationSource();
    public PSIRadiationExplosion PSIRadiationExplosionDamaged = new PSIRadiationExplosion();
    public PSIExplosion PSIExplosionExploded = new PSIExplosion();
    public PSIRadiationSource PSIRadiationSourceExploded = new PSIRadiationSource();
    public PSIRadiationExplosion PSIRadiationExplosionExploded = new PSIRadiationExplosion();
    public float DamageWhenHealthUnder = 0.5f;
    public PSIReactorCore PSIReactorCore = new PSIReactorCore();
    public PSIFuelRodInfo PSIFuelRodInfo = new PSIFuelRodInfo();
}
