using UnityEngine;

/// <summary>
/// Rocket ammunition: the rocket prefab, its explosion and the radiation it leaves when it carries any.
/// </summary>
[System.Serializable]
public class ItemRocket : ItemResource
{
    [SerializeField]
    public PSIRocket PSIRocket = new PSIRocket();
    [SerializeField]
    public PSIExplosion PSIExplosion = new PSIExplosion();
    [SerializeField]
    public PSIRadiationSource AmmoPSIRadiationSource = new PSIRadiationSource();
    [SerializeField]
    public PSIRadiationExplosion AmmoPSIRadiationExplosion = new PSIRadiationExplosion();
    [SerializeField]
    public string KeyRadiationObject;
}
