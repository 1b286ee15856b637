/// <summary>
/// One goal of an achievement: what is counted (AchievemenGoal) and the targets that goal reads,
/// an item ID with a count and a value, a status effect ID with its value, a build component ID,
/// or a combined item ID. Unused targets keep the values of the data file (0 when absent).
/// </summary>
public class AchievementGoalInfo
{
    public AIAchievementManager.ACHIEVEMENT_GOAL AchievemenGoal;

    public int ItemIDDefault;

    public int CountDefault;

    public float ValueDefault;

    public int ItemIDSE;

    public float ValueSE;

    public int ItemIDBuildComponent;

    public int ItemIDDefaultCombined;

    public AchievementGoalInfo()
    {
    }
}
