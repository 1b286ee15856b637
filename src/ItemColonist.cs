using UnityEngine;

/// <summary>
/// The colonist kind: the skill needed to join and the tool effects of the terrain jobs.
/// </summary>
[System.Serializable]
public class ItemColonist : ItemCreature
{
    [SerializeField]
    public int SkillValueJoin;
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoCutTree = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoButcherStatic = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoMineBlock = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoSeedPlant = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoHarvestPlant = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoSupplyBag = new PSIToolEffectInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfoDrink = new PSIToolEffectInfo();
}
