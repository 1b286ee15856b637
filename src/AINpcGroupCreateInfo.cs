/*
 * Describes NPC group setups in tech tiers: AINpcGroupCreateInfoContainer keeps the tiers under
 * one key, and each AINpcGroupCreateInfo names its spawn, behavior, interaction, equip, clothes,
 * supply bag and attack settings through key holders that AINpcCreateManager resolves. Status,
 * AINpcCreateSEChanceInfo and schedule settings are held inline.
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcGroupCreateInfoContainer
{
    public string KeyThis;
    public List<AINpcGroupCreateInfo> AINpcGroupCreateInfos = new List<AINpcGroupCreateInfo>();
}

public partial class AINpcGroupCreateInfo
{
    /// <summary>
    /// Every new tier starts with the "start" tech key; within a container the first tier is still
    /// the fallback whatever its key.
    /// </summary>
    public string AITechKey = "start";
    public AINpcGroupSpawnInfoKS AINpcGroupSpawnInfoKS = new AINpcGroupSpawnInfoKS();
    public AINpcGroupBehaviorInfoKS AINpcGroupBehaviorInfoKS = new AINpcGroupBehaviorInfoKS();
    public AINpcGroupStatusInfo AINpcGroupStatusInfo = new AINpcGroupStatusInfo();
    public AINpcGroupInteractionInfoKS AINpcGroupInteractionInfoKS = new AINpcGroupInteractionInfoKS();
    public AINpcCreateEquipInfoKS AINpcCreateEquipInfoKS = new AINpcCreateEquipInfoKS();
    public AINpcCreateClothesInfoKS AINpcCreateClothesInfoKS = new AINpcCreateClothesInfoKS();
    public AINpcCreateSEChanceInfo AINpcCreateSEChanceInfo = new AINpcCreateSEChanceInfo();
    public AINpcCreateScheduleInfo AINpcCreateScheduleInfo = new AINpcCreateScheduleInfo();
    public AINpcCreateSupplyBagInfoKS AINpcCreateSupplyBagInfoKS = new AINpcCreateSupplyBagInfoKS();
    public AINpcGroupAttackInfoKS AINpcCreateAttackInfoKS = new AINpcGroupAttackInfoKS();

    public AINpcGroupCreateInfo()
    {
        WaitTimes = new Vector2(30, 60);
        WaitTimesCaptive = new Vector2(20, 35);
    }
}
