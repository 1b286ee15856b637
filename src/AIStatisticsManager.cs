using System.Collections.Generic;

/// <summary>
/// Keeps what the players did (creatures killed and butchered, trees cut, plants seeded and
/// harvested, items bartered, other counts): one AIPlayerStatistic per player of the current game,
/// and AIPlayerStatisticTotal over all games, which ItemLoader loads from and saves to the
/// statistics file. Every count given to a player also goes into the total.
/// </summary>
public static class AIStatisticsManager
{
    public static AIPlayerStatistic AIPlayerStatisticTotal = new AIPlayerStatistic();

    private static Dictionary<int, AIPlayerStatistic> aiPlayerStatistics = new Dictionary<int, AIPlayerStatistic>();

    /// <summary>
    /// The statistic of the player, made on first use; null for an owner that is no player.
    /// </summary>
    public static AIPlayerStatistic GetAIPlayerStatistic(int ownerID)
    {
        AIPlayerStatistic statistic;
        if (aiPlayerStatistics.TryGetValue(ownerID, out statistic))
        {
            return statistic;
        }

        if (!AIPlayerManager.IsPlayer(ownerID))
        {
            return null;
        }

        statistic = new AIPlayerStatistic();
        statistic.AIPlayerID = ownerID;
        aiPlayerStatistics.Add(ownerID, statistic);
        return statistic;
    }

    /// <summary>
    /// Counts creatures of the item butchered and killed for the owner of the acting object (a
    /// colonist or a component of the player).
    /// </summary>
    public static void AddAIPlayerStatisticCreatureFromObject(object referencedObject, int itemID, int butcheredCount, int killedCount)
    {
        int ownerID = NTIdentityManager.GetOwnerIDOfObject(referencedObject);
        AIPlayerStatistic statistic = GetAIPlayerStatistic(ownerID);
        if (statistic == null)
        {
            return;
        }

        AddCreature(statistic, itemID, butcheredCount, killedCount);
        AddCreature(AIPlayerStatisticTotal, itemID, butcheredCount, killedCount);
    }

    private static void AddCreature(AIPlayerStatistic statistic, int itemID, int butcheredCount, int killedCount)
    {
        AIPlayerStatistic.CreatureStatistic creatureStatistic;
        if (!statistic.CreatureStatistics.TryGetValue(itemID, out creatureStatistic))
        {
            creatureStatistic = new AIPlayerStatistic.CreatureStatistic();
            creatureStatistic.ItemID = itemID;
            statistic.CreatureStatistics.Add(itemID, creatureStatistic);
        }

        creatureStatistic.ButcheredCount += butcheredCount;
        creatureStatistic.KilledCount += killedCount;
    }

    /// <summary>
    /// A new or loaded game starts without the statistics of the last one; the total stays.
    /// </summary>
    public static void DestroyAll()
    {
        aiPlayerStatistics.Clear();
    }
}
