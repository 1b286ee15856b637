/// <summary>
/// The section of a terrain job quest. The quest file gives it no settings yet, so it only marks
/// that the quest has one.
/// </summary>
[System.Serializable]
public class AIQuestInfoTypeTerrainJob
{
}
