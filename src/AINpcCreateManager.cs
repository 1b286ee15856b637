/*
 * Keeps static registries of AI NPC group and animal creation settings, filled by the
 * LoadFromItemLoader overloads under each entry's KeyThis, and computes and spawns animal nest
 * rewards. Lookups through the key-holder (KS) types log an error when a key is missing and fall
 * back to the entry registered as "default". The container and quest lookups return null instead.
 * CHECK_ALL_STUFF_AFTER_LOAD resolves references between registries, so it must run only after
 * every loader has finished. The reward methods share the static itemUnitsToSpawn list and the
 * static TChance state, clearing them before each fill, so two reward passes must not interleave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AINpcCreateManager
{
	///////////
	//GENERAL//
	///////////
	public static Dictionary<string, AINpcGroupCreateInfoContainer> AINpcGroupCreateInfoContainers = new Dictionary<string, AINpcGroupCreateInfoContainer>();
    /// <summary>
    /// Each registry from here through the clothes infos, except the quest containers, is read by a
    /// getter that falls back to its "default" entry. A "default" entry must therefore be loaded
    /// for each one, or an unknown key ends in a KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, AINpcGroupSpawnInfo> AINpcGroupSpawnInfos = new Dictionary<string, AINpcGroupSpawnInfo>();
    public static Dictionary<string, AINpcGroupBehaviorInfo> AINpcGroupBehaviorInfos = new Dictionary<string, AINpcGroupBehaviorInfo>();
    public static Dictionary<string, AINpcGroupInteractionInfo> AINpcGroupInteractionInfos = new Dictionary<string, AINpcGroupInteractionInfo>();
    public static Dictionary<string, AINpcGroupQuestCreateInfoContainer> AINpcGroupQuestCreateInfos = new Dictionary<string, AINpcGroupQuestCreateInfoContainer>();
    public static Dictionary<string, AINpcCreateEquipInfo> AINpcCreateEquipInfos = new Dictionary<string, AINpcCreateEquipInfo>();
    public static Dictionary<string, AINpcGroupAttackInfo> AINpcGroupAttackInfos = new Dictionary<string, AINpcGroupAttackInfo>();
    public static Dictionary<string, AINpcCreateSupplyBagInfo> AINpcCreateSupplyBagInfos = new Dictionary<string, AINpcCreateSupplyBagInfo>();
    public static Dictionary<string, AINpcCreateClothesInfo> AINpcCreateClothesInfos = new Dictionary<string, AINpcCreateClothesInfo>();

    /// <summary>
    /// The animal containers have no fallback: their getters return null for an unknown key, and
    /// the print methods index the nest registry directly, so an unknown name throws there.
    /// </summary>
    public static Dictionary<string, AIAnimalDefendCreateInfoContainer> AIAnimalDefendCreateInfoContainers = new Dictionary<string, AIAnimalDefendCreateInfoContainer>();
    public static Dictionary<string, AIAnimalAttackCreateInfoContainer> AIAnimalAttackCreateInfoContainers = new Dictionary<string, AIAnimalAttackCreateInfoContainer>();
    public static Dictionary<string, AIAnimalQuestCreateInfoContainer> AIAnimalQuestCreateInfoContainers = new Dictionary<string, AIAnimalQuestCreateInfoContainer>();
    public static Dictionary<string, AIAnimalNestCreateInfoContainer> AIAnimalNestCreateInfoContainers = new Dictionary<string, AIAnimalNestCreateInfoContainer>();

    /////////
    //Check//
    /////////
    public static void CHECK_ALL_STUFF_AFTER_LOAD()
    {
        // A missing interaction key already falls back to "default" in the getter, so in practice
        // this throws only when the key text is literally "null".
        foreach (KeyValuePair<string, AINpcGroupCreateInfoContainer> keyValue in AINpcGroupCreateInfoContainers)
        {
            foreach (AINpcGroupCreateInfo createInfo in keyValue.Value.AINpcGroupCreateInfos)
            {
                AINpcGroupInteractionInfo interactInfo = GetAINpcGroupInteractionInfo(createInfo.AINpcGroupInteractionInfoKS);
                if (interactInfo == null || createInfo.AINpcGroupInteractionInfoKS.KeyInfo == "null")
                {
                    throw new Exception("InteractInfo null - " + keyValue.Value.KeyThis);
                }

                // Trade keys are only logged with whether AITradeManager resolves them; an
                // unresolved trade key does not stop loading.
                foreach (AINpcGroupInteractionInfo.AINpcGroupTraderInfo tInfo in interactInfo.AINpcGroupTraderInfos)
                {
                    AITradeDirect.AITradeDirectInfo directInfo = AITradeManager.GetAITradeDirectInfo(tInfo.TradeKey);
                    Log.Writeln("TradeKey! " + tInfo.TradeKey + " - found: " + (directInfo != null).ToString().ToUpper());
                }
                Log.Writeln("InteractInfoChecked! " + keyValue.Value.KeyThis + " | " + createInfo.AITechKey + " | " + interactInfo.KeyThis);
            }
        }

        // TV_AIPlayerNpcCount, TV_TradersCount and TV_MembersCount must have the same length; the
        // constructor defaults of one entry each pass this check.
        foreach (KeyValuePair<string, AINpcGroupSpawnInfo> keyValue in AINpcGroupSpawnInfos)
        {
            int count = keyValue.Value.TV_AIPlayerNpcCount.Count;
            if (count != keyValue.Value.TV_TradersCount.Count || count != keyValue.Value.TV_MembersCount.Count)
            {
                throw new Exception("AINpcGroupSpawnInfo wrong tv counts - " + keyValue.Value.KeyThis);
            }
        }
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupCreateInfoContainer info)
    {
        // Dictionary.Add throws on a duplicate or null KeyThis, so a second entry with the same
        // key stops loading rather than replacing the first; every loader below behaves the same
        // way.
        AINpcGroupCreateInfoContainers.Add(info.KeyThis, info);
    }
    public static AINpcGroupCreateInfoContainer GetAINpcGroupCreateInfoContainerByKey(string key)
    {
        if (AINpcGroupCreateInfoContainers.ContainsKey(key))
            return AINpcGroupCreateInfoContainers[key];
        return null;
    }

    /// <summary>
    /// Index 0 is the fallback whatever its tech key. Indexes 1 onward are checked in order, and
    /// the last one whose AITechKey is valid for ownerID wins. Example: with tiers start, t1, t2
    /// and only t1 valid, the result is tier 1; with t1 and t2 both valid, it is tier 2. An empty
    /// list throws ArgumentOutOfRangeException.
    /// </summary>
    public static AINpcGroupCreateInfo TryGetAINpcGroupCreateInfo(AINpcGroupCreateInfoContainer container, int ownerID)
    {
        AINpcGroupCreateInfo result = container.AINpcGroupCreateInfos[0];
        for (int i = 1; i < container.AINpcGroupCreateInfos.Count; i++)
        {

            if (AIPlayerManager.IsAITechKeyValid(ownerID, container.AINpcGroupCreateInfos[i].AITechKey))
            {
                result = container.AINpcGroupCreateInfos[i];
            }
        }
        return result;
    }

    /// <summary>
    /// There is no bounds check, so an index outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public static AINpcGroupCreateInfo TryGetAINpcGroupCreateInfoAt(AINpcGroupCreateInfoContainer container, int index)
    {
        return container.AINpcGroupCreateInfos[index];
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupSpawnInfo spawnInfo)
    {
        AINpcGroupSpawnInfos.Add(spawnInfo.KeyThis, spawnInfo);
    }
    public static AINpcGroupSpawnInfo GetAINpcGroupSpawnInfo(AINpcGroupSpawnInfoKS spawnKS)
    {
        return GetAINpcGroupSpawnInfo(spawnKS.KeyInfo);
    }
    /// <summary>
    /// An unknown key logs an error and returns the "default" entry, so callers get a usable info
    /// rather than null; the behavior, interaction, equip, attack, supply bag and clothes getters
    /// follow the same pattern.
    /// </summary>
    public static AINpcGroupSpawnInfo GetAINpcGroupSpawnInfo(string key)
    {
        if (AINpcGroupSpawnInfos.ContainsKey(key))
        {
            Log.Writeln("KS AINpcGrouSpawnInfo taken: " + key);
            return AINpcGroupSpawnInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS AINpcGroupSpawnInfo NOT found: " + key);
        return AINpcGroupSpawnInfos["default"];
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupBehaviorInfo behaviorInfo)
    {
        AINpcGroupBehaviorInfos.Add(behaviorInfo.KeyThis, behaviorInfo);
    }
    /// <summary>
    /// Returns null for a missing npc, controller or create info. Otherwise it goes through the
    /// falling-back lookup, so a bad behavior key still yields the "default" behavior.
    /// </summary>
    public static AINpcGroupBehaviorInfo GetAINpcGroupBehaviorInfoOfNpc(Npc npc)
    {
        if (npc == null || npc.AIController == null)
        {
            return null;
        }

        AINpcGroupCreateInfo cInfo = npc.AIController.GetAIGroupCreateInfo();
        if (cInfo == null)
        {
            return null;
        }

        return GetAINpcGroupBehaviorInfo(cInfo.AINpcGroupBehaviorInfoKS.KeyInfo);
    }
    public static AINpcGroupBehaviorInfo GetAINpcGroupBehaviorInfo(AINpcGroupBehaviorInfoKS behaviorKS)
    {
        return GetAINpcGroupBehaviorInfo(behaviorKS.KeyInfo);
    }
    public static AINpcGroupBehaviorInfo GetAINpcGroupBehaviorInfo(string key)
    {
        if (AINpcGroupBehaviorInfos.ContainsKey(key))
        {
            Log.Writeln("KS GroupBehaviorInfo taken: " + key);
            return AINpcGroupBehaviorInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS GroupBehaviorInfo NOT found: " + key);
        return AINpcGroupBehaviorInfos["default"];
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupInteractionInfo interactionInfo)
    {
        AINpcGroupInteractionInfos.Add(interactionInfo.KeyThis, interactionInfo);
    }

    public static AINpcGroupInteractionInfo GetAINpcGroupInteractionInfo(AINpcGroupInteractionInfoKS spawnKS)
    {
        return GetAINpcGroupInteractionInfo(spawnKS.KeyInfo);
    }
    public static AINpcGroupInteractionInfo GetAINpcGroupInteractionInfo(string key)
    {
        if (AINpcGroupInteractionInfos.ContainsKey(key))
        {
            Log.Writeln("KS AINpcGroupInteractionInfo taken: " + key);
            return AINpcGroupInteractionInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS AINpcGroupInteractionInfo NOT found: " + key);
        return AINpcGroupInteractionInfos["default"];
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupQuestCreateInfoContainer questCreateInfo)
    {
        AINpcGroupQuestCreateInfos.Add(questCreateInfo.KeyThis, questCreateInfo);
    }
    public static AINpcGroupQuestCreateInfoContainer GetAINpcGroupQuestCreateInfo(AINpcGroupQuestCreateInfoKS questKS)
    {
        return GetAINpcGroupQuestCreateInfo(questKS.KeyInfo);
    }
    /// <summary>
    /// Unlike the other key lookups, this accepts a null key and returns null without an error log,
    /// so callers must handle a missing quest container.
    /// </summary>
    public static AINpcGroupQuestCreateInfoContainer GetAINpcGroupQuestCreateInfo(string key)
    {
        if (key != null && AINpcGroupQuestCreateInfos.ContainsKey(key))
        {
            Log.Writeln("KS AINpcGroupInteractionInfo taken: " + key);
            return AINpcGroupQuestCreateInfos[key];
        }

        return null;
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcCreateEquipInfo equipInfo)
    {
        AINpcCreateEquipInfos.Add(equipInfo.KeyThis, equipInfo);
    }
    public static AINpcCreateEquipInfo GetAINpcCreateEquipInfo(AINpcCreateEquipInfoKS equipKS)
    {
        return GetAINpcCreateEquipInfo(equipKS.KeyInfo);
    }
    public static AINpcCreateEquipInfo GetAINpcCreateEquipInfo(string key)
    {
        if (AINpcCreateEquipInfos.ContainsKey(key))
        {
            Log.Writeln("KS EquipInfo taken: " + key);
            return AINpcCreateEquipInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS EquipInfo NOT found: " + key);
        return AINpcCreateEquipInfos["default"];
    }

    //LOADER
    public static void LoadFromItemLoader(AINpcGroupAttackInfo attackInfo)
    {
        AINpcGroupAttackInfos.Add(attackInfo.KeyThis, attackInfo);
    }
    public static AINpcGroupAttackInfo GetAINpcGroupAttackInfo(AINpcGroupAttackInfoKS attackKS)
    {
        return GetAINpcGroupAttackInfo(attackKS.KeyInfo);
    }
    public static AINpcGroupAttackInfo GetAINpcGroupAttackInfo(string key)
    {
        if (AINpcGroupAttackInfos.ContainsKey(key))
        {
            Log.Writeln("KS AttackInfo taken: " + key);
            return AINpcGroupAttackInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS AttackInfo NOT found: " + key);
        return AINpcGroupAttackInfos["default"];
    }


    //LOADER
    public static void LoadFromItemLoader(AINpcCreateSupplyBagInfo bagInfo)
    {
        AINpcCreateSupplyBagInfos.Add(bagInfo.KeyThis, bagInfo);
    }
    public static AINpcCreateSupplyBagInfo GetAINpcCreateSupplyBagInfo(AINpcCreateSupplyBagInfoKS bagKS)
    {
        return GetAINpcCreateSupplyBagInfo(bagKS.KeyInfo);
    }
    public static AINpcCreateSupplyBagInfo GetAINpcCreateSupplyBagInfo(string key)
    {
        if (AINpcCreateSupplyBagInfos.ContainsKey(key))
        {
            Log.Writeln("KS SupplyInfo taken: " + key);
            return AINpcCreateSupplyBagInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS SupplyInfo NOT found: " + key);
        return AINpcCreateSupplyBagInfos["default"];
    }


    //LOADER
    public static void LoadFromItemLoader(AINpcCreateClothesInfo clothesInfo)
    {
        AINpcCreateClothesInfos.Add(clothesInfo.KeyThis, clothesInfo);
    }
    public static AINpcCreateClothesInfo GetAINpcCreateClothesInfo(AINpcCreateClothesInfoKS clothesKS)
    {
        return GetAINpcCreateClothesInfo(clothesKS.KeyInfo);
    }
    public static AINpcCreateClothesInfo GetAINpcCreateClothesInfo(string key)
    {
        if (AINpcCreateClothesInfos.ContainsKey(key))
        {
            Log.Writeln("KS ClothesInfo taken: " + key);
            return AINpcCreateClothesInfos[key];
        }

        Log.Writeln(Log.ERROR, "KS ClothesInfo NOT found: " + key);
        return AINpcCreateClothesInfos["default"];
    }

    //LOADER
    public static void LoadFromItemLoader(AIAnimalDefendCreateInfoContainer info)
    {
        AIAnimalDefendCreateInfoContainers.Add(info.KeyThis, info);
    }
    public static AIAnimalDefendCreateInfoContainer GetAIAnimalDefendCreateInfoContainerByKey(string key)
    {
        if (AIAnimalDefendCreateInfoContainers.ContainsKey(key))
            return AIAnimalDefendCreateInfoContainers[key];
        return null;
    }

    //LOADER
    public static void LoadFromItemLoader(AIAnimalAttackCreateInfoContainer info)
    {
        AIAnimalAttackCreateInfoContainers.Add(info.KeyThis, info);
    }
    public static AIAnimalAttackCreateInfoContainer GetAIAnimalAttackdCreateInfoContainerByKey(string key)
    {
        if (AIAnimalAttackCreateInfoContainers.ContainsKey(key))
            return AIAnimalAttackCreateInfoContainers[key];
        return null;
    }

    //LOADER
    public static void LoadFromItemLoader(AIAnimalQuestCreateInfoContainer info)
    {
        AIAnimalQuestCreateInfoContainers.Add(info.KeyThis, info);
    }
    public static AIAnimalQuestCreateInfoContainer GetAIAnimalQuestCreateInfoContainerByKey(string key)
    {
        if (AIAnimalQuestCreateInfoContainers.ContainsKey(key))
            return AIAnimalQuestCreateInfoContainers[key];
        return null;
    }

    //LOADER
    public static void LoadFromItemLoader(AIAnimalNestCreateInfoContainer info)
    {
        AIAnimalNestCreateInfoContainers.Add(info.KeyThis, info);
    }
    public static AIAnimalNestCreateInfoContainer GetAIAnimalNestCreateInfoContainerByKey(string key)
    {
        if (AIAnimalNestCreateInfoContainers.ContainsKey(key))
            return AIAnimalNestCreateInfoContainers[key];
        return null;
    }

    /// <summary>
    /// For every tech tier in the named nest, prints the unit slot odds once per difficulty level.
    /// Slot probabilities are adjusted by GetDMProbability using that level's factor from
    /// DR_ANIMALNESTS_UNITS_PROBABILITY, and position i in that array is labelled as DIFFICULTY
    /// value i.
    /// </summary>
    public static void PrintNestCreateInfos(string name)
    {
        Log.Writeln("--------------------- UNIT SLOT INFOS ---------------------");

        foreach (AIAnimalNestCreateInfo info in AIAnimalNestCreateInfoContainers[name].AINpcGroupCreateInfos)
        {
            Log.Writeln("-- " + info.AITechKey + " --");
            for (int i = 0; i < AIDifficultyManager.DR_ANIMALNESTS_UNITS_PROBABILITY.Length; i++)
            {
                // TChance is shared static state, so it is cleared before each difficulty's slots
                // are added and calculated.
                TChance.Clear();
                foreach (AIAnimalNestUnitSlot slot in info.AIAnimalNestUnitSlots)
                {
                    TChance.AddTProbability(slot, AIDifficultyManager.GetDMProbability(slot.Probability, slot.ProbabilityDMU, slot.ProbabilityDMD, AIDifficultyManager.DR_ANIMALNESTS_UNITS_PROBABILITY[i]));
                }

                TChance.Calculate();
                Log.Writeln("- " + ((AIDifficultyManager.DIFFICULTY)i).ToString());
                TChance.PrintResults();
            }
        }
    }

    public static void PrintNestRewardInfos(string name)
    {
        Log.Writeln("---------------------  REWARD INFOS ---------------------");
        foreach (AIAnimalNestCreateInfo info in AIAnimalNestCreateInfoContainers[name].AINpcGroupCreateInfos)
        {
            Log.Writeln("-- " + info.AITechKey + " --");

            TChance.Clear();
            // Indexes rather than item IDs go into TChance, so ItemIDs, ItemProbabilites and
            // ItemCounts, read as parallel lists, can all be looked up with the same index
            // afterwards.
            for (int i = 0; i < info.AIAnimalNestRewardInfo.ItemIDs.Count; i++)
            {
                TChance.AddTProbability(i, info.AIAnimalNestRewardInfo.ItemProbabilites[i]);
            }

            TChance.Calculate();

            List<TChance.TChanceMember> members = TChance.GetChanceMembers();
            foreach (TChance.TChanceMember member in members)
            {
                // ReferencedObject holds the boxed index added above, hence the cast back to int.
                int index = (int)member.ReferencedObject;

                Log.Writeln
                (
                    ItemDataBase.GetItemByID<ItemResource>(info.AIAnimalNestRewardInfo.ItemIDs[index]).PSIItem.Title + " | "
                    + info.AIAnimalNestRewardInfo.ItemCounts[index] + " | "
                    + member.TPReal
                );
            }
        }
    }

    /// <summary>
    /// Unlike TryGetAINpcGroupCreateInfo, every entry, the first included, must pass
    /// IsAITechKeyValid. The last passing entry wins, and null is returned when none pass or the
    /// key is unknown.
    /// </summary>
    public static AINpcGroupQuestCreateInfo TryGetAIQuestCreateInfoByPlayer(string key, int aiPlayerID)
    {
        AINpcGroupQuestCreateInfoContainer container = GetAINpcGroupQuestCreateInfo(key);
        if (container == null)
        {
            return null;
        }

        AINpcGroupQuestCreateInfo result = null;
        foreach (AINpcGroupQuestCreateInfo info in container.AINpcGroupQuestCreateInfos)
        {
            if (AIPlayerManager.IsAITechKeyValid(aiPlayerID, info.AITechKey))
            {
                result = info;
            }
        }

        if (result != null)
        {
            Log.Writeln("KS AIQuestInfo tech taken: " + result.AITechKey);
        }

        return result;
    }

    /////////
    //SPAWN//
    /////////
    static List<ItemUnitResource> itemUnitsToSpawn = new List<ItemUnitResource>();

    /// <summary>
    /// Runs only on the server. Each human player who damaged the nest gets a separate roll, built
    /// in the shared itemUnitsToSpawn list and spawned on the nest's terrain block under that
    /// player's OwnerID. Damage entries whose AIPlayer is not a player count neither toward the
    /// total nor for rewards.
    /// </summary>
    public static void CalculateAndSpawnAIAnimalNestReward(AIAnimalNestRewardInfo aiInfo, BuildComponent b)
    {
        if (!NTSettings.IsServer())
        {
            return;
        }

        itemUnitsToSpawn.Clear();
        float damageSum = 0;
        foreach (var item in b.BCR.BCRAIPlayerDamageInfo.AIPlayerDamageInfos)
        {
            if (item.AIPlayer.IsPlayer)
            {
                damageSum += item.Damage;
            }

        }

        foreach (var item in b.BCR.BCRAIPlayerDamageInfo.AIPlayerDamageInfos)
        {
            if (!item.AIPlayer.IsPlayer)
            {
                continue;
            }

            itemUnitsToSpawn.Clear();
            // A player with less than half of an even share gets 60 percent rewards; pCount counts
            // all players from AIPlayerManager, not only those who dealt damage. Example: with 4
            // players the threshold is 1/4/2 = 0.125, so 10 percent of the damage gives RATIO 0.6
            // and 20 percent gives 1.
            float damageFactor = item.Damage / damageSum;
            int pCount = AIPlayerManager.GetAIPlayerPlayersCount();
            float RATIO = damageFactor < (1f / pCount / 2f) ? 0.6f : 1f;

            // Currency is rolled only when CurrencyCount holds exactly two bounds. The scaled roll
            // is truncated to int and raised to at least 1: a roll of 1 at RATIO 0.6 gives 0.6,
            // then 0, then 1 coin.
            if (aiInfo.CurrencyCount.Count == 2)
            {
                ItemResource currencyItem = ItemDataBase.GetItemByID<ItemResource>(Settings.ITEMID_CURRENCY);
                int coinCount = (int)(TRandom.Range(aiInfo.CurrencyCount[0], aiInfo.CurrencyCount[1] + 1) * RATIO);
                if (coinCount <= 0)
                {
                    coinCount = 1;
                }

                itemUnitsToSpawn.Add(ItemUnitResource.NewItemUnitResource(currencyItem, coinCount, null, default(ItemUnitResource.StatusX)));
            }

            // Counts, CountProbabilites and CountMultipliers are read as parallel lists. One
            // weighted draw picks an index that fixes both how many item draws follow and the
            // multiplier applied to each of them.
            TChance.Clear();
            for (int i = 0; i < aiInfo.Counts.Count; i++)
            {
                TChance.AddTProbability(i, aiInfo.CountProbabilites[i]);
            }

            TChance.Calculate();
            int countIndex = (int)TChance.GetWithProbability();
            int spawnCount = aiInfo.Counts[countIndex];
            float multiplier = aiInfo.CountMultipliers[countIndex];

            for (int i = 0; i < spawnCount; i++)
            {
                // The item pool is rebuilt for each draw and leaves out IDs missing from
                // ItemDataBase and IDs already in this player's list. A player therefore gets no
                // item twice in one roll, and once the pool is empty the remaining draws are
                // skipped.
                TChance.Clear();
                for (int j = 0; j < aiInfo.ItemIDs.Count; j++)
                {
                    if (CheckItemValidAsReward(aiInfo.ItemIDs[j]))
                    {
                        TChance.AddTProbability(j, aiInfo.ItemProbabilites[j]);

                    }
                }

                TChance.Calculate();
                if (TChance.IsEmpty())
                {
                    break;
                }

                int itemIndex = (int)TChance.GetWithProbability();
                ItemResource rewardItem = ItemDataBase.GetItemByID<ItemResource>(aiInfo.ItemIDs[itemIndex]);
                int itemCount = aiInfo.ItemCounts[itemIndex];

                // FluctuationValues is indexed by draw number, not by item, so it needs at least
                // as many entries as the largest value in Counts. Example: itemCount 10, RATIO
                // 0.6, multiplier 1.5 and a fluctuation roll of 0.1 give 10 x 0.6 x 1.5 x 1.1 =
                // 9.9, truncated to 9; results below 1 become 1.
                float fluctVal = aiInfo.FluctuationValues[i];
                int finalCount = (int)(itemCount * RATIO * multiplier * (1 + TRandom.Range(-fluctVal, fluctVal)));
                if (finalCount < 1)
                {
                    finalCount = 1;
                }

                ItemUnitResource iu = ItemUnitResource.NewItemUnitResource(rewardItem, finalCount, null, default(ItemUnitResource.StatusX));
                itemUnitsToSpawn.Add(iu);
            }

            // Clearing here leaves no item pool in the shared TChance state for the next player or
            // for other users of it.
            TChance.Clear();
            if (itemUnitsToSpawn.Count == 0)
            {
                // This skips only this player. Later players still get their own roll.
                continue;
            }

            ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, b.TerrainBlock, item.AIPlayer.OwnerID);
        }
    }

    /// <summary>
    /// Reads the shared itemUnitsToSpawn list, which holds only the current player's roll, the
    /// currency unit added before the item draws included.
    /// </summary>
    static bool CheckItemValidAsReward(int id)
    {
        ItemResource r = ItemDataBase.GetItemByID<ItemResource>(id);
        if (r == null)
        {
            return false;
        }

        for (int i = 0; i < itemUnitsToSpawn.Count; i++)
        {
            if (itemUnitsToSpawn[i].Item.PSIItem.ID == id)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Splits a herd nest's produce among the human players by damage share. All players' shares go
    /// into TChance in a first pass, before the second pass asks CalculateTItemChanceFor for each
    /// player's part of each produce unit's count. ClearItemChances runs at both ends, so no shares
    /// carry over between calls.
    /// </summary>
    public static void CalculateAndSpawnAIAnimalHerdNestRewardServer(BuildComponent b)
    {
        itemUnitsToSpawn.Clear();
        float damageSum = 0;
        foreach (var item in b.BCR.BCRAIPlayerDamageInfo.AIPlayerDamageInfos)
        {
            if (item.AIPlayer.IsPlayer)
            {
                damageSum += item.Damage;
            }

        }

        // The total is 0 when no damage came from human players; every non-empty produce unit then
        // spawns with owner -1, and the division below is never reached.
        if (damageSum == 0)
        {
            foreach (BCMProduceController c in b.BCM.BCMProduceControllers)
            {
                ItemUnitResource iu = c.GetItemUnit();
                if (iu.IsNullOrZero())
                {
                    continue;
                }

                itemUnitsToSpawn.Add(iu);
            }

            ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, b.TerrainBlock, -1);
            return;
        }

        TChance.ClearItemChances();
        foreach (var item in b.BCR.BCRAIPlayerDamageInfo.AIPlayerDamageInfos)
        {
            if (!item.AIPlayer.IsPlayer)
            {
                continue;
            }

            float damageFactor = item.Damage / damageSum;
            TChance.AddItemChance(item.AIPlayer, damageFactor);
        }

        foreach (var item in b.BCR.BCRAIPlayerDamageInfo.AIPlayerDamageInfos)
        {
            if (!item.AIPlayer.IsPlayer)
            {
                continue;
            }

            itemUnitsToSpawn.Clear();
            foreach (BCMProduceController c in b.BCM.BCMProduceControllers)
            {
                ItemUnitResource iu = c.GetItemUnit();
                if (iu.IsNullOrZero())
                {
                    continue;
                }

                // The player's part of this unit's count comes from the registered shares; a part
                // that yields a zero count is dropped.
                TChance.TChanceItemChance forPlayer = TChance.CalculateTItemChanceFor(item.AIPlayer, iu.Count);
                ItemUnitResource iuExtra = ItemUnitResource.NewItemUnitResource(iu.Item, forPlayer.Count, null, default(ItemUnitResource.StatusX));
                if (iuExtra.IsNullOrZero())
                {
                    continue;
                }

                itemUnitsToSpawn.Add(iuExtra);
            }

            ItemCreator.TrySpawnItemUnitServer(itemUnitsToSpawn, b.TerrainBlock, item.AIPlayer.OwnerID);
        }

        TChance.ClearItemChances();
    }
}
