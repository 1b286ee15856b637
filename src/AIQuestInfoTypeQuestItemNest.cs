using System.Collections.Generic;

/// <summary>
/// A quest to fetch quest items from an animal nest: the quest item and count, the nest (item,
/// health, equipment points of its guards, animal quest key), the creature guarding it and the
/// creatures it spawns (with their chances, first wait times and most units, by the same index),
/// and the event started when the animals rage.
/// </summary>
[System.Serializable]
public class AIQuestInfoTypeQuestItemNest
{
    public int QuestItemID;
    public int QuestItemCount;
    public string AnimalQuestKey;
    public int EquipmentPoints;
    public List<int> ItemCreatureIDsSpawn = new List<int>();
    public List<float> ItemCreaturesProbabilities = new List<float>();
    public List<float> ItemCreaturesStartWaitTimes = new List<float>();
    public List<int> ItemCreatureMaxUnits = new List<int>();
    public int MaxHealthNest;
    public int ItemNestID;
    public int ItemCreatureID;
    public int AIEventItemIDRageAttack;
}
