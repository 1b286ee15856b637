using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements of ai/aiachievements (registered by ItemLoader) and their verification. An
/// achievement is met once all of its goal infos are met; its key then goes into the player's
/// statistics (AchievementsMet) and into the total over all games, which wall pictures with
/// IsAchivementRequired are unlocked by.
/// Achievements of verify type ZONE are checked whenever a creature corpse of a player enters or
/// leaves one of the player's item zones, or is linked to a zone while it decomposes.
/// </summary>
public static class AIAchievementManager
{
    /// <summary>
    /// When an achievement is checked. ZONE: on changes of the creature corpses kept in zones.
    /// </summary>
    public enum ACHIEVEMENT_VERIFY_TYPE
    {
        NULL,
        ZONE
    }

    /// <summary>
    /// What a goal info counts. ZONE_CREATURES: creature corpses in the player's zones;
    /// ZONE_CREATURES_DECOMPOSING: those of them that decompose. Both count corpses of the item
    /// ItemIDDefault (any creature when it is 0 or less) and are met at CountDefault (at least 1).
    /// </summary>
    public enum ACHIEVEMENT_GOAL
    {
        NULL,
        ZONE_CREATURES,
        ZONE_CREATURES_DECOMPOSING
    }

    private static readonly List<AchievementGoal> achievementGoals = new List<AchievementGoal>();
    private static readonly Dictionary<string, AchievementGoal> achievementGoalsByKey = new Dictionary<string, AchievementGoal>();

    /// <summary>
    /// Registers an achievement; a second one with the same key replaces the first.
    /// </summary>
    public static void AddFromItemLoader(AchievementGoal achievementGoal)
    {
        AchievementGoal old;
        if (achievementGoalsByKey.TryGetValue(achievementGoal.KeyThis, out old))
        {
            achievementGoals.Remove(old);
        }
        achievementGoals.Add(achievementGoal);
        achievementGoalsByKey[achievementGoal.KeyThis] = achievementGoal;
    }

    /// <summary>
    /// The key is upper-cased to match the enum names; unknown keys give NULL.
    /// </summary>
    public static ACHIEVEMENT_VERIFY_TYPE GetAchievementVerifyTypeOfKey(string key)
    {
        return ParseKey(key, ACHIEVEMENT_VERIFY_TYPE.NULL);
    }

    /// <summary>
    /// The key is upper-cased to match the enum names; unknown keys give NULL.
    /// </summary>
    public static ACHIEVEMENT_GOAL GetAchievementGoalOfKey(string key)
    {
        return ParseKey(key, ACHIEVEMENT_GOAL.NULL);
    }

    private static T ParseKey<T>(string key, T fallback) where T : struct
    {
        T value;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out value) && Enum.IsDefined(typeof(T), value))
        {
            return value;
        }
        return fallback;
    }

    /// <summary>
    /// Checks the ZONE achievements the player has not met yet against the creature corpses in the
    /// player's zones and records those now met in the player's statistics.
    /// </summary>
    public static void UpdateZoneAchievements(int ownerID)
    {
        AIPlayerStatistic statistic = AIStatisticsManager.GetAIPlayerStatistic(ownerID);
        if (statistic == null)
        {
            return;
        }
        List<string> achievementsMet = statistic.OtherStatistics.AchievementsMet;
        foreach (AchievementGoal achievementGoal in achievementGoals)
        {
            if (achievementGoal.AchievementVerifyType != ACHIEVEMENT_VERIFY_TYPE.ZONE || achievementsMet.Contains(achievementGoal.KeyThis))
            {
                continue;
            }
            if (IsAchievementGoalMet(achievementGoal, ownerID))
            {
                achievementsMet.Add(achievementGoal.KeyThis);
                // The total over all games (statistics.json) keeps it for later games as well.
                List<string> achievementsMetTotal = AIStatisticsManager.AIPlayerStatisticTotal.OtherStatistics.AchievementsMet;
                if (!achievementsMetTotal.Contains(achievementGoal.KeyThis))
                {
                    achievementsMetTotal.Add(achievementGoal.KeyThis);
                }
                Log.Writeln("Achievement met: " + achievementGoal.KeyThis + " | " + ownerID);
            }
        }
    }

    /// <summary>
    /// An achievement without goal infos is never met.
    /// </summary>
    private static bool IsAchievementGoalMet(AchievementGoal achievementGoal, int ownerID)
    {
        if (achievementGoal.AchievementGoalInfos.Count == 0)
        {
            return false;
        }
        foreach (AchievementGoalInfo achievementGoalInfo in achievementGoal.AchievementGoalInfos)
        {
            if (!IsAchievementGoalInfoMet(achievementGoalInfo, ownerID))
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsAchievementGoalInfoMet(AchievementGoalInfo achievementGoalInfo, int ownerID)
    {
        switch (achievementGoalInfo.AchievemenGoal)
        {
            case ACHIEVEMENT_GOAL.ZONE_CREATURES:
                return CountZoneCreatures(ownerID, achievementGoalInfo.ItemIDDefault, false) >= Mathf.Max(1, achievementGoalInfo.CountDefault);
            case ACHIEVEMENT_GOAL.ZONE_CREATURES_DECOMPOSING:
                return CountZoneCreatures(ownerID, achievementGoalInfo.ItemIDDefault, true) >= Mathf.Max(1, achievementGoalInfo.CountDefault);
            default:
                return false;
        }
    }

    /// <summary>
    /// Creature corpses of the player that lie in one of its zones, of item itemID (any creature
    /// when itemID is 0 or less), only the decomposing ones with isDecomposingOnly.
    /// </summary>
    private static int CountZoneCreatures(int ownerID, int itemID, bool isDecomposingOnly)
    {
        int count = 0;
        foreach (ItemContainer itemContainer in MainManager.ItemContainerManager.ItemContainersSpecial)
        {
            if (itemContainer == null || itemContainer.NTIdentity.OwnerID != ownerID || !itemContainer.IsLinkedToTerrainZoneItemSlot())
            {
                continue;
            }
            if (itemID > 0 && (itemContainer.ItemSlot.ItemUnit.Item == null || itemContainer.ItemSlot.ItemUnit.Item.PSIItem.ID != itemID))
            {
                continue;
            }
            if (isDecomposingOnly && !itemContainer.IsDecomposing())
            {
                continue;
            }
            count++;
        }
        return count;
    }
}
