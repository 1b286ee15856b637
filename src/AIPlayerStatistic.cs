/*
 * Holds per-AI-player counters (creatures killed and butchered, trees cut, plants seeded and
 * harvested, items got and sold by barter, lightning-charged batteries, met achievements) and
 * moves them to and from SaveAIPlayerStatistic. Load walks each saved list. For each entry it
 * builds one nested statistic, fills it through that statistic's own Load and files it under its
 * ItemID. Save does the reverse and emits one save record per dictionary value. Each nested class
 * copies its fields one to one in both directions, so adding a counter means changing the field,
 * Load, Save and the matching save type together.
 */
using System.Collections.Generic;

public class AIPlayerStatistic
{
    /// <summary>
    /// Set from NTSettings.GetLoadMappedOwnerID on load, but written back by Save exactly as held.
    /// </summary>
    public int AIPlayerID;

    /// <summary>
    /// Each of the four dictionaries is keyed by the statistic's ItemID, so there is at most one
    /// entry per item.
    /// </summary>
    public Dictionary<int, CreatureStatistic> CreatureStatistics = new Dictionary<int, CreatureStatistic>();
    public Dictionary<int, TerrainTreeStatistic> TerrainTreeStatistics = new Dictionary<int, TerrainTreeStatistic>();
    public Dictionary<int, TerrainPlantStatistic> TerrainPlantStatistics = new Dictionary<int, TerrainPlantStatistic>();
    public Dictionary<int, ItemTradeStatistic> ItemTradeStatistics = new Dictionary<int, ItemTradeStatistic>();
    public OtherStatistic OtherStatistics = new OtherStatistic();

    /// <summary>
    /// Adds to the existing dictionaries without clearing them. Dictionary.Add throws on a
    /// duplicate ItemID, so call this on a fresh instance with save lists that hold each ItemID
    /// once.
    /// </summary>
    public void Load(SaveAIPlayerStatistic save)
    {
        // The saved owner id goes through the load mapping rather than being used directly.
        AIPlayerID = NTSettings.GetLoadMappedOwnerID(save.AIPlayerID);

        foreach (var it in save.SaveCreatureStatistics)
        {
            CreatureStatistic ns = new CreatureStatistic();
            ns.Load(it);
            CreatureStatistics.Add(ns.ItemID, ns);
        }

        foreach (var it in save.SaveTerrainTreeStatistics)
        {
            TerrainTreeStatistic ns = new TerrainTreeStatistic();
            ns.Load(it);
            TerrainTreeStatistics.Add(ns.ItemID, ns);
        }

        foreach (var it in save.SaveTerrainPlantStatistics)
        {
            TerrainPlantStatistic ns = new TerrainPlantStatistic();
            ns.Load(it);
            TerrainPlantStatistics.Add(ns.ItemID, ns);
        }

        foreach (var it in save.SaveItemTradeStatistics)
        {
            ItemTradeStatistic ns = new ItemTradeStatistic();
            ns.Load(it);
            ItemTradeStatistics.Add(ns.ItemID, ns);
        }

        OtherStatistics.Load(save.SaveOtherStatistics);
    }

    /// <summary>
    /// Builds a new save object on each call. Records come out in dictionary enumeration order,
    /// which does not matter to Load because it rekeys them by ItemID.
    /// </summary>
    public SaveAIPlayerStatistic Save()
    {
        SaveAIPlayerStatistic save = new SaveAIPlayerStatistic();
        save.AIPlayerID = AIPlayerID;

        foreach (var it in CreatureStatistics)
        {
            save.SaveCreatureStatistics.Add(it.Value.Save());
        }

        foreach (var it in TerrainTreeStatistics)
        {
            save.SaveTerrainTreeStatistics.Add(it.Value.Save());
        }

        foreach (var it in TerrainPlantStatistics)
        {
            save.SaveTerrainPlantStatistics.Add(it.Value.Save());
        }

        foreach (var it in ItemTradeStatistics)
        {
            save.SaveItemTradeStatistics.Add(it.Value.Save());
        }

        save.SaveOtherStatistics = OtherStatistics.Save();

        return save;
    }

    /// <summary>
    /// Kill and butcher counts for one creature item, identified by ItemID.
    /// </summary>
    public class CreatureStatistic
    {
        public int ItemID;
        public int KilledCount;
        public int ButcheredCount;

        public void Load(SaveAIPlayerStatistic.SaveCreatureStatistic save)
        {
            ItemID = save.ItemID;
            KilledCount = save.KilledCount;
            ButcheredCount = save.ButcheredCount;
        }

        public SaveAIPlayerStatistic.SaveCreatureStatistic Save()
        {
            SaveAIPlayerStatistic.SaveCreatureStatistic save = new SaveAIPlayerStatistic.SaveCreatureStatistic();
            save.ItemID = ItemID;
            save.ButcheredCount = ButcheredCount;
            save.KilledCount = KilledCount;
            return save;
        }
    }

    /// <summary>
    /// Number of times trees of one item id were cut.
    /// </summary>
    public class TerrainTreeStatistic
    {
        public int ItemID;
        public int CutCount;

        public void Load(SaveAIPlayerStatistic.SaveTerrainTreeStatistic save)
        {
            ItemID = save.ItemID;
            CutCount = save.CutCount;
        }

        public SaveAIPlayerStatistic.SaveTerrainTreeStatistic Save()
        {
            SaveAIPlayerStatistic.SaveTerrainTreeStatistic save = new SaveAIPlayerStatistic.SaveTerrainTreeStatistic();
            save.ItemID = ItemID;
            save.CutCount = CutCount;
            return save;
        }
    }

    /// <summary>
    /// Seeded and harvested counts for one plant item id.
    /// </summary>
    public class TerrainPlantStatistic
    {
        public int ItemID;
        public int SeededCount;
        public int HarvestedCount;

        public void Load(SaveAIPlayerStatistic.SaveTerrainPlantStatistic save)
        {
            ItemID = save.ItemID;
            SeededCount = save.SeededCount;
            HarvestedCount = save.HarvestedCount;
        }

        public SaveAIPlayerStatistic.SaveTerrainPlantStatistic Save()
        {
            SaveAIPlayerStatistic.SaveTerrainPlantStatistic save = new SaveAIPlayerStatistic.SaveTerrainPlantStatistic();
            save.ItemID = ItemID;
            save.SeededCount = SeededCount;
            save.HarvestedCount = HarvestedCount;
            return save;
        }
    }

    /// <summary>
    /// Counts of one item received and given away through barter.
    /// </summary>
    public class ItemTradeStatistic
    {
        public int ItemID;
        public int BarterGot;
        public int BarterSold;

        public void Load(SaveAIPlayerStatistic.SaveItemTradeStatistic save)
        {
            ItemID = save.ItemID;
            BarterGot = save.BarterGot;
            BarterSold = save.BarterSold;
        }

        public SaveAIPlayerStatistic.SaveItemTradeStatistic Save()
        {
            SaveAIPlayerStatistic.SaveItemTradeStatistic save = new SaveAIPlayerStatistic.SaveItemTradeStatistic();
            save.ItemID = ItemID;
            save.BarterGot = BarterGot;
            save.BarterSold = BarterSold;
            return save;
        }
    }

    /// <summary>
    /// Counters that are not tied to an item id, so they are saved as a single record instead of a
    /// keyed list.
    /// </summary>
    public class OtherStatistic
    {
        public int BatteriesChargedByLightingStrike;

        public List<string> AchievementsMet = new List<string>();

        public void Load(SaveAIPlayerStatistic.SaveOtherStatistic save)
        {
            // Takes the saved list reference rather than a copy, so the statistic and the save
            // object share one list. Save does the same below, so later changes to AchievementsMet
            // also show in a save object produced earlier.
            AchievementsMet = save.AchievementsMet;
            BatteriesChargedByLightingStrike = save.BatteriesChargedByLightingStrike;
        }

        public SaveAIPlayerStatistic.SaveOtherStatistic Save()
        {
            SaveAIPlayerStatistic.SaveOtherStatistic save = new SaveAIPlayerStatistic.SaveOtherStatistic();
            save.AchievementsMet = AchievementsMet;
            save.BatteriesChargedByLightingStrike = BatteriesChargedByLightingStrike;
            return save;
        }
    }
}
