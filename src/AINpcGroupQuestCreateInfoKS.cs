/// <summary>
/// Key of the AINpcGroupQuestCreateInfoContainer an npc group offers its quests from; quests are
/// optional, so a key nobody registered means no quests.
/// </summary>
[System.Serializable]
public class AINpcGroupQuestCreateInfoKS
{
    public string KeyInfo;
}
