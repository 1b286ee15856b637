using System.Collections.Generic;

/// <summary>
/// One achievement as loaded from ai/aiachievements: its key (stored in the statistics once the
/// achievement is met, and named by wall pictures that it unlocks), its title, how its goal infos are
/// verified, and the goal infos themselves. The list exists on a new instance; the loader appends to it.
/// </summary>
public class AchievementGoal
{
    public string KeyThis;

    public string Title;

    public AIAchievementManager.ACHIEVEMENT_VERIFY_TYPE AchievementVerifyType;

    public List<AchievementGoalInfo> AchievementGoalInfos = new List<AchievementGoalInfo>();

    public AchievementGoal()
    {
    }
}
