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
        SaveAndLoadManager.SetSaveStatisticsToDo();
    }

    /// <summary>
    /// Counts trees of the item cut for the owner of the acting object.
    /// </summary>
    public static void AddAIPlayerStatisticTreeFromObject(object referencedObject, int itemID, int cutCount)
    {
        AIPlayerStatistic statistic = GetAIPlayerStatistic(NTIdentityManager.GetOwnerIDOfObject(referencedObject));
        if (statistic == null)
        {
            return;
        }

        AddTree(statistic, itemID, cutCount);
        AddTree(AIPlayerStatisticTotal, itemID, cutCount);
        SaveAndLoadManager.SetSaveStatisticsToDo();
    }

    private static void AddTree(AIPlayerStatistic statistic, int itemID, int cutCount)
    {
        AIPlayerStatistic.TerrainTreeStatistic treeStatistic;
        if (!statistic.TerrainTreeStatistics.TryGetValue(itemID, out treeStatistic))
        {
            treeStatistic = new AIPlayerStatistic.TerrainTreeStatistic();
            treeStatistic.ItemID = itemID;
            statistic.TerrainTreeStatistics.Add(itemID, treeStatistic);
        }

        treeStatistic.CutCount += cutCount;
    }

    /// <summary>
    /// Counts plants of the item harvested and seeded for the owner of the acting object.
    /// </summary>
    public static void AddAIPlayerStatisticPlantFromObject(object referencedObject, int itemID, int harvestedCount, int seededCount)
    {
        AIPlayerStatistic statistic = GetAIPlayerStatistic(NTIdentityManager.GetOwnerIDOfObject(referencedObject));
        if (statistic == null)
        {
            return;
        }

        AddPlant(statistic, itemID, harvestedCount, seededCount);
        AddPlant(AIPlayerStatisticTotal, itemID, harvestedCount, seededCount);
        SaveAndLoadManager.SetSaveStatisticsToDo();
    }

    private static void AddPlant(AIPlayerStatistic statistic, int itemID, int harvestedCount, int seededCount)
    {
        AIPlayerStatistic.TerrainPlantStatistic plantStatistic;
        if (!statistic.TerrainPlantStatistics.TryGetValue(itemID, out plantStatistic))
        {
            plantStatistic = new AIPlayerStatistic.TerrainPlantStatistic();
            plantStatistic.ItemID = itemID;
            statistic.TerrainPlantStatistics.Add(itemID, plantStatistic);
        }

        plantStatistic.HarvestedCount += harvestedCount;
        plantStatistic.SeededCount += seededCount;
    }

    /// <summary>
    /// Counts items of the kind got and sold in a trade for the owner of the acting object.
    /// </summary>
    public static void AddAIPlayerStatisticTradeFromObject(object referencedObject, int itemID, int barterGot, int barterSold)
    {
        AIPlayerStatistic statistic = GetAIPlayerStatistic(NTIdentityManager.GetOwnerIDOfObject(referencedObject));
        if (statistic == null)
        {
            return;
        }

        AddTrade(statistic, itemID, barterGot, barterSold);
        AddTrade(AIPlayerStatisticTotal, itemID, barterGot, barterSold);
        SaveAndLoadManager.SetSaveStatisticsToDo();
    }

    private static void AddTrade(AIPlayerStatistic statistic, int itemID, int barterGot, int barterSold)
    {
        AIPlayerStatistic.ItemTradeStatistic tradeStatistic;
        if (!statistic.ItemTradeStatistics.TryGetValue(itemID, out tradeStatistic))
        {
            tradeStatistic = new AIPlayerStatistic.ItemTradeStatistic();
            tradeStatistic.ItemID = itemID;
            statistic.ItemTradeStatistics.Add(itemID, tradeStatistic);
        }

        tradeStatistic.BarterGot += barterGot;
        tradeStatistic.BarterSold += barterSold;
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
