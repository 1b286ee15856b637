using UnityEngine;

/// <summary>
/// Base of every buildable kind (walls, furniture, power, defence...). ItemLoader.LoadJsonItemBuildComponent
/// fills the shared blocks below for every kind before the kind adds its own block. PSIBuildMaterial
/// is not read from json: the loader of generated colour variants (fences) sets it per variant.
/// </summary>
[System.Serializable]
public class ItemBuildComponent : Item
{
    [SerializeField]
    public PSIBuildGeneral PSIBuildGeneral = new PSIBuildGeneral();
    [SerializeField]
    public PSIBuildBlockInfo PSIBuildBlockInfo = new PSIBuildBlockInfo();
    [SerializeField]
    public PSIBuildInfo PSIBuildInfo = new PSIBuildInfo();
    [SerializeField]
    public PSIBuildRepairInfo PSIBuildRepairInfo = new PSIBuildRepairInfo();
    [SerializeField]
    public PSIBuildWeatherInfo PSIBuildWeatherInfo = new PSIBuildWeatherInfo();
    [SerializeField]
    public PSIBuildFailInfo PSIBuildFailInfo = new PSIBuildFailInfo();
    [SerializeField]
    public PSIBuildStatus PSIBuildStatus = new PSIBuildStatus();
    [SerializeField]
    public PSIBuildRoomInfo PSIBuildRoomInfo = new PSIBuildRoomInfo();
    [SerializeField]
    public PSIBuildModules PSIBuildModules = new PSIBuildModules();
    [SerializeField]
    public PSIBuildDefenceInfo PSIBuildDefenceInfo = new PSIBuildDefenceInfo();
    [SerializeField]
    public PSIBuildFunctionInfo PSIBuildFunctionInfo = new PSIBuildFunctionInfo();
    [SerializeField]
    public PSIBuildExplosionInfo PSIBuildExplosionInfo = new PSIBuildExplosionInfo();
    [SerializeField]
    public PSIToolEffectInfo PSIToolEffectInfo = new PSIToolEffectInfo();
    [SerializeField]
    public PSIBuildAttackReactInfo PSIBuildAttackReactInfo = new PSIBuildAttackReactInfo();
    [SerializeField]
    public PSIBuildMaterial PSIBuildMaterial = new PSIBuildMaterial();
}
