using UnityEngine;

/// <summary>
/// A substance (drink, drug...) with the tool effect shown while it is consumed.
/// </summary>
[System.Serializable]
public class ItemSubstance : ItemConsumable
{
    [SerializeField]
    public PSISubstance PSISubstance = new PSISubstance();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfo = new PSIToolEffectInfo();
}
