using System.Collections.Generic;

/// <summary>
/// The quests an npc group offers while the player's AI tech matches AITechKey: the candidate
/// quests with their chances, how many are offered and how long (seconds) the player has to
/// accept one.
/// </summary>
[System.Serializable]
public class AINpcGroupQuestCreateInfo
{
    public string AITechKey;

    public float QuestAcceptTime = 1440f;

    public int MaxQuests = 1;

    public List<AINpcGroupQuestCreateInfoSingle> AINpcGroupQuestCreateInfosSingle = new List<AINpcGroupQuestCreateInfoSingle>();
}
