using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A quest kind read from the quest file and kept by AIQuestManager: its texts, difficulty,
/// time limit (seconds), the multiplayer factors, what has to be done (the section of its QuestType)
/// and what it pays (RewardType: currency range and/or reward items).
/// </summary>
[System.Serializable]
public class AIQuestInfo
{
    public string KeyThis;
    public string TitleKey;
    public string HintKey;
    public List<string> DescriptionKeys = new List<string>();
    public int Difficulty;
    public float Time = 1440f;
    public AIQuestMPInfo AIQuestMPInfo = new AIQuestMPInfo();
    public AIQuestManager.QUEST_TYPE QuestType;
    /// <summary>
    /// How far around the quest giver delivered items are looked for.
    /// </summary>
    public float ItemRange = 10f;
    public List<AIQuestInfoTypeItem> AIQuestInfoTypeItems = new List<AIQuestInfoTypeItem>();
    public AIQuestInfoTypeQuestItemNest AIQuestInfoTypeQuestItemNest = new AIQuestInfoTypeQuestItemNest();
    public AIQuestInfoTypeGiveCreatureCorpse AIQuestInfoTypeGiveCreatureCorpse = new AIQuestInfoTypeGiveCreatureCorpse();
    public AIQuestInfoTypeTriggerEvent AIQuestInfoTypeTriggerEvent = new AIQuestInfoTypeTriggerEvent();
    public AIQuestInfoTypeTerrainJob AIQuestInfoTypeTerrainJob = new AIQuestInfoTypeTerrainJob();
    public AIQuestManager.REWARD_TYPE RewardType;
    /// <summary>
    /// Currency paid: x is the least, y the most, z the step the amount is rounded to.
    /// </summary>
    public Vector3Int CurrencyCount = new Vector3Int(1, 1, 1);
    public List<AIQuestInfoRewardItem> AIQuestInfoRewardItems = new List<AIQuestInfoRewardItem>();
}
