/*
 * Attack settings for an NPC group. They cover an equipment point minimum and multiplier, prepare
 * times, strategy probabilities, siege build components and AI event item IDs. The KS class only
 * holds a key.
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcGroupAttackInfoKS
{
    public string KeyInfo = "default";
}

public partial class AINpcGroupAttackInfo
{
    /// <summary>
    /// Only the two default strategy probabilities are set to 1. The siege, destruction and revenge
    /// probabilities stay at 0, and both event item IDs start at -1.
    /// </summary>
    public AINpcGroupAttackInfo()
    {
        KeyThis = "default";
        MinEquipmentPoints = 75;
        EquipmentPointMultiplier = 1f;
        PrepareTimeDefault = 15f;
        PrepareTimeSiege = 15f;
        PrepareColonistWaitTime = new Vector2(10f, 20f);
        PrepareStrategyProbabilityDefault = 1f;
        AttackStrategyProbabilityDefault = 1f;
        ItemsBuildComponentStrategySiege = new List<ItemBuildComponent>();
        ItemAIEventAttack = -1;
        ItemAIEventRevengeTime = 60f;
        ItemAIEventRevenge = -1;
    }
    public string KeyThis;
    public int MinEquipmentPoints;
    public float EquipmentPointMultiplier;
    public float PrepareTimeDefault;
    public float PrepareTimeSiege;
    public float PrepareStrategyProbabilityDefault;
    public float PrepareStrategyProbabilitySiege;
    public float AttackStrategyProbabilityDefault;
    public float AttackStrategyProbabilityDestruction;
    public float AttackStrategyProbabilityRevenge;
    public List<ItemBuildComponent> ItemsBuildComponentStrategySiege;
    public int ItemAIEventAttack;
    public float ItemAIEventRevengeTime;
    public int ItemAIEventRevenge;
}
