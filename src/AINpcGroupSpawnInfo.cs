/*
 * Spawn settings for an NPC group, resolved by AINpcCreateManager from
 * AINpcGroupSpawnInfoKS.KeyInfo with a "default" fallback. The three TV_ lists must have the same
 * length, which the after-load check enforces; the constructor gives each list one entry.
 * AINpcSingleCreateInfo holds per-NPC limits for default and captive members, and each of its
 * number lists starts with two equal values.
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcGroupSpawnInfoKS
{
    public string KeyInfo = "default";
}

public class AINpcGroupSpawnInfo
{
    public string KeyThis;
    public Vector2Int MembersRangeDefault;
    public int TradersRangeDefault;
    public bool IsUseTVForCount;
    public List<int> TV_AIPlayerNpcCount;
    public List<int> TV_MembersCount;
    public List<int> TV_TradersCount;
    public AINpcSingleCreateInfo AINpcSingleCreateInfoDefault;
    public AINpcSingleCreateInfo AINpcSingleCreateInfoCaptive;

    public AINpcGroupSpawnInfo()
    {
        KeyThis = "default";
        MembersRangeDefault = new Vector2Int(1, 4);
        TradersRangeDefault = 1;
        TV_AIPlayerNpcCount = new List<int>() { 0 };
        TV_MembersCount = new List<int>() { 1 };
        TV_TradersCount = new List<int>() { 1 };
        AINpcSingleCreateInfoDefault = new AINpcSingleCreateInfo();
        AINpcSingleCreateInfoCaptive = new AINpcSingleCreateInfo();
    }
}

public class AINpcSingleCreateInfo
{
    public List<NpcTraitManager.TRAIT_TYPE> TraitsExcluded;
    public List<int> MaxSkillPoints;
    public List<int> MaxPerSkill;
    public List<int> MaxTalent;
    public List<int> PeferCount;
    public AINpcSingleCreateInfo()
    {
        TraitsExcluded = new List<NpcTraitManager.TRAIT_TYPE>();
        MaxSkillPoints = new List<int> { 40, 40 };
        MaxPerSkill = new List<int> { 12, 12 };
        MaxTalent = new List<int> { 4, 4 };
        PeferCount = new List<int> { 2, 2 };
    }
}
