/// <summary>
/// One candidate quest of an npc group's offer: the quest key, its chance to be picked and the
/// values that override the quest's own.
/// </summary>
[System.Serializable]
public class AINpcGroupQuestCreateInfoSingle
{
    public string KeyQuest;

    public float Probability = 1f;

    public AINpcGroupQuestOverrideValues AINpcGroupQuestOverrideValues = new AINpcGroupQuestOverrideValues();
}
