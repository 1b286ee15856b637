using System.Collections.Generic;

/// <summary>
/// Values an npc group's quest offer puts in place of the quest's own. -1 and empty lists keep
/// the quest's value; the ID and count lists are read pairwise.
/// </summary>
[System.Serializable]
public class AINpcGroupQuestOverrideValues
{
    public int Difficulty = -1;

    /// <summary>
    /// Seconds the quest runs.
    /// </summary>
    public float Time = -1f;

    /// <summary>
    /// Min and max reward coins, or empty.
    /// </summary>
    public int[] CurrencyCount = new int[0];

    public List<int> QuestItemIDs = new List<int>();

    public List<int> QuestItemCounts = new List<int>();

    public List<int> TaskItemIDs = new List<int>();

    public List<int> TaskItemCounts = new List<int>();

    public List<int> RewardItemIDs = new List<int>();

    public List<int> RewardItemCounts = new List<int>();

    public int AIQuestNestEquipmentPoints = -1;

    public float AIQuestNestHealth = -1f;
}
