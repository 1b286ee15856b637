/*
 * Static hub for AI trading: it keeps timed trade influences, multiplayer trade infos and
 * per-player trade cooldowns, plus dictionaries of price, direct-trade and barter data filled
 * during item loading. Each update, UpdateServer or UpdateClient drops expired influences and
 * finished cooldowns and ticks AITF; the server also runs its multiplayer offer update. Pricing
 * code adds charisma, trait, market-table and influence terms, each scaled by 100, into one
 * discount value in GetFinalDiscountMod. Currency amounts are integer hundredths turned into
 * strings with the chosen sign. Several getters fill and return shared static lists, so a result
 * stays valid only until the next call of the same method.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AITradeManager
{
    /// <summary>
    /// Two separate controllers. Both are cleared in DestroyAll, but neither is saved.
    /// </summary>
    public static AIPlayerTradeController AIPlayerTradeControllerNpcTrader = new AIPlayerTradeController();
    public static AIPlayerTradeController AIPlayerTradeControllerNTSCheck = new AIPlayerTradeController();

    /// <summary>
    /// Filled by Load and NT_AITradeInfluence. Entries are removed once their TimeStampEnd falls
    /// behind the game clock.
    /// </summary>
    public static List<AITradeInfluence> AITradeInfluences = new List<AITradeInfluence>();

    public static List<AIPlayerMPTradeInfo> AIPlayerMPTradeInfos = new List<AIPlayerMPTradeInfo>();

    /// <summary>
    /// Not saved: cooldowns last only for the running session and are created through
    /// AddAIPlayerTradeTime.
    /// </summary>
    public static List<AIPlayerTradeWaitInfo> AIPlayerTradeWaitInfos = new List<AIPlayerTradeWaitInfo>();

    /// <summary>
    /// Starts at 1024. ReInitStartBeforeNewGame and DestroyAll reset it to that value, and Load
    /// overwrites it from the save.
    /// </summary>
    public static int AITRADE_PLAYER_ID = 1024;

    public static void Init()
    {
        AITF.Init();
    }

    /// <summary>
    /// Appends to the lists without clearing them, so DestroyAll must run first or the previous
    /// game's entries stay alongside the loaded ones. The item-loader dictionaries and the wait
    /// infos are not touched here.
    /// </summary>
    public static void Load(SaveAITradeManager save)
    {
        AITRADE_PLAYER_ID = save.AITRADE_PLAYER_ID;

        foreach (var it in save.SaveAITradeInfluences)
        {
            AITradeInfluence ns = new AITradeInfluence();
            ns.Load(it);
            AITradeInfluences.Add(ns);
        }

        foreach (var it in save.SaveAIPlayerMPTradeInfos)
        {
            AIPlayerMPTradeInfo ns = new AIPlayerMPTradeInfo();
            ns.Load(it);
            AIPlayerMPTradeInfos.Add(ns);
        }
    }

    public static SaveAITradeManager Save()
    {
        SaveAITradeManager save = new SaveAITradeManager();
        save.AITRADE_PLAYER_ID = AITRADE_PLAYER_ID;
        foreach (var it in AITradeInfluences)
        {
            save.SaveAITradeInfluences.Add(it.Save());
        }

        foreach (var it in AIPlayerMPTradeInfos)
        {
            save.SaveAIPlayerMPTradeInfos.Add(it.Save());
        }

        return save;
    }

    /// <summary>
    /// Same steps and order as UpdateClient, plus the server-only offer update at the end.
    /// </summary>
    public static void UpdateServer()
    {
        UpdateAITradeInfluences();
        UpdateAIPlayerTradeTimes();
        AITF.Update();
        AITF.UpdateAIPlayerMPTradeOffersServer();
    }

    public static void UpdateClient()
    {
        UpdateAITradeInfluences();
        UpdateAIPlayerTradeTimes();
        AITF.Update();
    }

    public static void ReInitStartBeforeNewGame()
    {
        AITRADE_PLAYER_ID = 1024;
    }

    public static void DestroyAll()
    {
        AIPlayerTradeControllerNpcTrader.Clear();
        AIPlayerTradeControllerNTSCheck.Clear();

        AITradeInfluences.Clear();

        AIPlayerMPTradeInfos.Clear();

        AIPlayerTradeWaitInfos.Clear();

        AITF.DestroyAll();

        AITRADE_PLAYER_ID = 1024;
    }

    /// <summary>
    /// RemoveAt(i--) steps the index back so the element that slides into slot i is still checked.
    /// The test is strictly less-than, so an influence whose end equals the current game time
    /// survives this update.
    /// </summary>
    private static void UpdateAITradeInfluences()
    {
        for (int i = 0; i < AITradeInfluences.Count; i++)
        {
            if (AITradeInfluences[i].TimeStampEnd < NTTimeManager.NTTimeGame)
            {
                AITradeInfluences.RemoveAt(i--);
            }
        }
    }

    public static Dictionary<int, AITradePriceInfo> AITradePriceInfos = new Dictionary<int, AITradePriceInfo>();
    /// <summary>
    /// Called once per item by the item loader. Add throws if two price infos share an ItemID.
    /// </summary>
    public static void LoadFromItemLoader(AITradePriceInfo e)
    {
        AITradePriceInfos.Add(e.ItemID, e);
    }

    /// <summary>
    /// Returns null rather than throwing when the id has no price info.
    /// </summary>
    public static AITradePriceInfo GetAITradePriceInfo(int id)
    {
        if (AITradePriceInfos.ContainsKey(id))
        {
            return AITradePriceInfos[id];
        }

        return null;
    }

    public static Dictionary<string, AITradeDirect.AITradeDirectInfo> AITradeDirectInfos = new Dictionary<string, AITradeDirect.AITradeDirectInfo>();
    /// <summary>
    /// Registers the info under KeyThis first. It then checks that ItemIDs, MinCount, MaxCount,
    /// Allowed and Probabilities all have the same length and that every ItemID resolves to an
    /// ItemResource. A failed check throws with the key in the message.
    /// </summary>
    public static void LoadFromItemLoader(AITradeDirect.AITradeDirectInfo e)
    {
        AITradeDirectInfos.Add(e.KeyThis, e);

        int count = e.ItemIDs.Count;
        if (count != e.MinCount.Count || count != e.MaxCount.Count || count != e.Allowed.Count || count != e.Probabilities.Count)
        {
            throw new System.Exception("AITRADE ITEMS - WRONG COUNTS - " + e.KeyThis);
        }

        foreach (var it in e.ItemIDs)
        {
            ItemResource item = ItemDataBase.GetItemByID<ItemResource>(it);
            if (item == null)
            {
                throw new System.Exception("AITRADE ITEMS - ITEM NULL - " + e.KeyThis + " | " + it);
            }
        }
    }

    /// <summary>
    /// Each hit is written to the log; a missing key gives null.
    /// </summary>
    public static AITradeDirect.AITradeDirectInfo GetAITradeDirectInfo(string key)
    {
        if (AITradeDirectInfos.ContainsKey(key))
        {
            Log.Writeln("KS AITradeDirectInfo taken: " + key);
            return AITradeDirectInfos[key];
        }

        return null;
    }

    public static Dictionary<string, AITradeBarter.AITradeBarterInfoContainer> AITradeBarterInfos = new Dictionary<string, AITradeBarter.AITradeBarterInfoContainer>();
    /// <summary>
    /// A null key returns null before reaching ContainsKey, which throws on a null key.
    /// </summary>
    public static AITradeBarter.AITradeBarterInfoContainer GetAITradeBarterInfo(string key)
    {
        if (key != null && AITradeBarterInfos.ContainsKey(key))
        {
            return AITradeBarterInfos[key];
        }

        return null;
    }

    public static void LoadBarterInfo(AITradeBarter.AITradeBarterInfoContainer e)
    {
        AITradeBarterInfos.Add(e.KeyThis, e);
    }

    public static AITradeBarter.AITradeBarterInfo GetTradeBarterInfoByTec(string key, int aiPlayerID)
    {
        AITradeBarter.AITradeBarterInfoContainer container = GetAITradeBarterInfo(key);

        if (container == null)
        {
            return null;
        }

        return GetTradeBarterInfoByTec(container, aiPlayerID);
    }

    /// <summary>
    /// Returns null for an empty container and otherwise the last info in the list. The loop
    /// overwrites temp on every pass, so with three infos the third is returned.
    /// </summary>
    public static AITradeBarter.AITradeBarterInfo GetTradeBarterInfoByTec(AITradeBarter.AITradeBarterInfoContainer container, int aiPlayerID)
    {
        if (container.AITradeBarterInfos.Count == 0) return null;

        AITradeBarter.AITradeBarterInfo temp = container.AITradeBarterInfos[0];

        foreach (var it in container.AITradeBarterInfos)
        {
            temp = it;
        }

        return temp;
    }

    /// <summary>
    /// Shared scratch lists for the barter getters. The returned itemRealList is the same object
    /// every time and is cleared by the next call to GetBarterActionsList or
    /// GetBarterRandomActionsList, so callers that keep it must copy it.
    /// </summary>
    private readonly static List<AITradeBarter.AITradeBarterAction> itemMainList = new List<AITradeBarter.AITradeBarterAction>();
    private readonly static List<AITradeBarter.AITradeBarterAction> itemRealList = new List<AITradeBarter.AITradeBarterAction>();
    public static List<AITradeBarter.AITradeBarterAction> GetBarterActionsList(string key, List<int> fixedOptions, int count, int seed, int aiPlayerID)
    {
        itemMainList.Clear();
        itemRealList.Clear();

        // Random slots are what remains after the fixed ones: asking for 6 with 2 fixed options
        // draws 4 at random.
        count -= fixedOptions.Count;
        AITradeBarter.AITradeBarterInfo barterInfo = GetTradeBarterInfoByTec(key, aiPlayerID);
        if (barterInfo == null)
        {
            return itemRealList;
        }

        // Candidates for the random draw leave out the fixed option ids and any action whose
        // AITechKeys the AI player does not meet.
        foreach (var it in barterInfo.AITradeBarterActions)
        {
            if (!fixedOptions.Contains(it.Value.ID))
            {
                if (AIPlayerManager.IsAITechKeyValid(AIPlayerManager.GetAIPlayer(aiPlayerID), it.Value.AITechKeys))
                {
                    itemMainList.Add(it.Value);
                }
            }
        }

        // Seeding TRandom and restoring it afterwards makes the draw repeat for the same seed and
        // candidates, without moving the shared random sequence.
        TRandom.InitState(seed);

        TRandom.GetRandomValuesOfList(itemMainList, itemRealList, count);

        TRandom.RestoreState();

        // Fixed options go to the front in the given order, each only if its tech keys are valid,
        // so the result can be shorter than the requested count.
        int insertIndex = 0;
        for (int i = 0; i < fixedOptions.Count; i++)
        {
            if (AIPlayerManager.IsAITechKeyValid(AIPlayerManager.GetAIPlayer(aiPlayerID), barterInfo.AITradeBarterActions[fixedOptions[i]].AITechKeys))
            {
                itemRealList.Insert(insertIndex++, barterInfo.AITradeBarterActions[fixedOptions[i]]);
            }
        }

        return itemRealList;
    }

    /// <summary>
    /// Returns, unshuffled and in the shared itemRealList, every action the AI player's tech keys
    /// allow.
    /// </summary>
    public static List<AITradeBarter.AITradeBarterAction> GetBarterRandomActionsList(string key, int aiPlayerID)
    {
        itemRealList.Clear();

        AITradeBarter.AITradeBarterInfo barterInfo = GetTradeBarterInfoByTec(key, aiPlayerID);
        if (barterInfo == null)
        {
            return itemRealList;
        }

        foreach (var it in barterInfo.AITradeBarterActions)
        {
            if (AIPlayerManager.IsAITechKeyValid(AIPlayerManager.GetAIPlayer(aiPlayerID), it.Value.AITechKeys))
            {
                itemRealList.Add(it.Value);
            }
        }

        return itemRealList;
    }

    public static int GetBarterCountCharism(Npc npc, int count)
    {
        // Scales count by the charisma modifier, rounds down and never returns less than 1.
        // Modifier 1.3 with count 5 gives floor(6.5) = 6; modifier 0.1 with count 5 gives
        // floor(0.5) = 0, which is raised to 1.
        return Mathf.Max(1, Mathf.FloorToInt(npc.NpcAttributeController.AttributeCharismModifier * count));
    }

    private readonly static List<ItemUnitResource> itemUnitsResource = new List<ItemUnitResource>();
    public static ItemUnitResource GetAITradeBarterItemStructByDrunkenWanderer(AITradeBarter.AITradeBarterInfo barter_Info, int aiPlayerID, float charism, int additionalTier)
    {
        // Charisma becomes a tier in steps of 5 hundredths. For example, 0.37 becomes 37, and 37 /
        // 5 = 7; adding additionalTier 1 gives tier 8, which is capped at MaxTiers - 1 (5 when
        // MaxTiers is 6). Negative charisma counts as 0.
        int intCharism = Mathf.RoundToInt(charism * 100f);
        if (intCharism < 0)
        {
            intCharism = 0;
        }

        int currentTier = intCharism / 5 + additionalTier;
        if (currentTier >= barter_Info.MaxTiers)
        {
            currentTier = barter_Info.MaxTiers - 1;
        }
        itemUnitsResource.Clear();
        // An item qualifies only if its tech keys are valid, its Counts list reaches the current
        // tier and the count at that tier is not zero. The final pick uses TRandom without
        // seeding, so it follows the current random state.
        foreach (var it in barter_Info.AITradeBarterRandomItemInfos)
        {
            if (!AIPlayerManager.IsAITechKeyValid(AIPlayerManager.GetAIPlayer(aiPlayerID), it.AITechKeys))
            {
                continue;
            }

            if (currentTier >= it.Counts.Count)
            {
                continue;
            }

            int c = it.Counts[currentTier];
            if (c == 0)
            {
                continue;
            }

            itemUnitsResource.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(it.ItemID), c));
        }
        Log.Writeln("Created by Tier: [" + currentTier + "] " + itemUnitsResource.Count);
        return TRandom.GetRandomValueOfList<ItemUnitResource>(itemUnitsResource);
    }

    public static decimal GetCharismaDiscountMod(Npc npcYou, float influence)
    {
        // A modifier above 1 gives a positive value and below 1 a negative one. Modifier 1.2 with
        // influence 1 gives 0.2 * 0.5 * 1 * 100 = 10.00 after rounding to two decimals.
        return System.Decimal.Round((decimal)((npcYou.NpcAttributeController.AttributeCharismModifier - 1f) * 0.5f * influence * 100f), 2);
    }

    public static decimal GetTraitDiscountMod(Npc npcYou, float influence)
    {
        // Unlike GetTradeInfluencesDicountMod, the trait terms are summed as floats and rounded
        // only once, at the end.
        float traitMod = 0f;
        foreach (var it in npcYou.NpcAttributeController.NpcTraitInfos)
        {
            traitMod += it.NpcTraitTradeInfo.PriceInfluence * influence * 100f;
        }

        return System.Decimal.Round((decimal)traitMod, 2);
    }

    public static decimal GetBuildComponentDiscountMod(Npc npcTrader, float influence)
    {
        // Only a trader in the INTERACT stage of a MARKETTABLE_TRADER interaction job that has a
        // build component contributes. A null trader or any other job yields 0.
        if (npcTrader != null)
        {
            if (npcTrader.NpcJobController.CurrentJob is CreatureJobInteract)
            {
                CreatureJobInteract job = ((CreatureJobInteract)npcTrader.NpcJobController.CurrentJob);
                if (job.Type == CreatureJobInteract.TYPE.MARKETTABLE_TRADER && job.ProgressState == CreatureJobInteract.PROGESSSTATE.INTERACT && job.BuildComponentInteraction != null)
                {
                    // Relies on the build component being an ItemBuildComponentInteraction; any
                    // other type throws InvalidCastException at this cast.
                    return System.Decimal.Round((decimal)(((ItemBuildComponentInteraction)job.BuildComponentInteraction.ItemBuildComponent).PSIBuildInteractionInfo.PriceInfluence * influence * 100f), 2);
                }
            }
        }

        return 0;
    }

    public static decimal GetTradeInfluencesDicountMod(Npc npcYou, float influence)
    {
        decimal influenceMod = 0;
        // Only influences owned by the buyer's owner id count. Each is rounded to two decimals
        // before summing, so an influence of 0.00004 at influence 1 gives 0.004, rounds to 0.00
        // and adds nothing.
        foreach (var it in AITradeInfluences)
        {
            if (it.AIPlayerID == npcYou.NTIdentity.OwnerID)
            {
                influenceMod += System.Decimal.Round((decimal)(it.Influence * influence * 100f), 2);
            }
        }

        return influenceMod;
    }

    private readonly static List<AITradeInfluence> tradeInfluenceDiscounts = new List<AITradeInfluence>();
    /// <summary>
    /// Returns the shared tradeInfluenceDiscounts list, refilled on each call.
    /// </summary>
    public static List<AITradeInfluence> GetTradeInfluenceDiscountModsList(Npc npcYou)
    {
        tradeInfluenceDiscounts.Clear();
        foreach (var it in AITradeInfluences)
        {
            if (it.AIPlayerID == npcYou.NTIdentity.OwnerID)
            {
                tradeInfluenceDiscounts.Add(it);
            }
        }

        return tradeInfluenceDiscounts;
    }

    public static int GetTradeInfluencesOfType(int aiPlayerID, AITradeInfluence.TYPE type)
    {
        int count = 0;
        foreach (var it in AITradeInfluences)
        {
            if (it.AIPlayerID == aiPlayerID && it.Type == type)
            {
                count++;
            }
        }

        return count;
    }


    public static int CreateTraderCurrencyCount(int aiPlayerID, AITradeDirect.AITradeDirectInfo aiInfo)
    {
        // The crime-dependent factor scales the randomly built base amount.
        float factor = GetTradeInfluenceOnCurrency(aiPlayerID, aiInfo);

        return CreateCurrencyCount(aiInfo.CurrencyCount_Start_Step_Steps, factor);
    }


    private static int CreateCurrencyCount(Vector3Int value, float factor)
    {
        // x is the base, y the step and z the step count. With (100, 50, 4) and a roll of 2 the
        // amount is 200; a factor of 0.5 then gives 100, and the int cast drops any fraction.
        int currency = value.x + value.y * TRandom.Range(0, value.z + 1);
        int currencyInfluenced = (int)(currency * factor);
        return currencyInfluenced;
    }

    private static float GetTradeInfluenceOnCurrency(int aiPlayerID, AITradeDirect.AITradeDirectInfo aiInfo)
    {
        // With no crime factors configured, the currency is left unscaled.
        if (aiInfo.CurrencyCrimesFactor.Count == 0)
        {
            return 1f;
        }


        int count = GetTradeInfluencesOfType(aiPlayerID, AITradeInfluence.TYPE.CRIME);
        // The crime count indexes the factor list, clamped to its last entry: factors [1, 0.8,
        // 0.5] with 5 crimes use 0.5.
        count = Mathf.Clamp(count, 0, aiInfo.CurrencyCrimesFactor.Count - 1);
        return aiInfo.CurrencyCrimesFactor[count];
    }


    public static decimal GetFinalDiscountMod(Npc npcYou, Npc npcTrader, float influence)
    {
        decimal charismaDiscountMod = GetCharismaDiscountMod(npcYou, influence);
        decimal buildComponentDiscountMod = GetBuildComponentDiscountMod(npcTrader, influence);
        decimal tradeInfluencesDiscountMod = GetTradeInfluencesDicountMod(npcYou, influence);
        decimal traitDiscountMod = GetTraitDiscountMod(npcYou, influence);

        return charismaDiscountMod + buildComponentDiscountMod + tradeInfluencesDiscountMod + traitDiscountMod;
    }

    /// <summary>
    /// Takes an amount already in currency units, while the int overloads treat their argument as
    /// hundredths. The format uses the current culture's decimal separator.
    /// </summary>
    public static string ConvertToCurrencyString(decimal currencyCount)
    {
        return currencyCount.ToString("0.00") + CURRENCY_SIGN();
    }

    public static string ConvertToCurrencyString(int currencyCount)
    {
        // 1234 hundredths become 12.34.
        decimal count = (decimal)currencyCount / 100m;
        return count.ToString("0.00") + CURRENCY_SIGN();
    }

    public static string ConvertToCurrencyStringResourceOverview(int currencyCount)
    {
        decimal count = (decimal)currencyCount / 100m;

        // At 10 or more the fraction is cut off, so 1234 shows as 12. From 1 to under 10, integer
        // division drops the last digit and one decimal remains: 357 becomes 350, shown as 3.5.
        // Below 1, including negative amounts, two decimals are shown.
        if (count >= 10)
        {
            return ((int)count) + CURRENCY_SIGN();
        }
        else if (count >= 1)
        {
            return ((decimal)(currencyCount / 10 * 10 / 100f)).ToString("0.0") + CURRENCY_SIGN();
        }

        return count.ToString("0.00") + CURRENCY_SIGN();
    }

    public static string ConvertToCurrencyStringItemPanel(int currencyCount)
    {
        decimal count = (decimal)currencyCount / 100m;

        // Same thresholds and rounding as ConvertToCurrencyStringResourceOverview.
        if (count >= 10)
        {
            return ((int)count) + CURRENCY_SIGN();
        }
        else if (count >= 1)
        {
            return ((decimal)(currencyCount / 10 * 10 / 100f)).ToString("0.0") + CURRENCY_SIGN();
        }

        return count.ToString("0.00") + CURRENCY_SIGN();
    }


    public static string CURRENCY_SIGN()
    {
        // Any mode not listed falls back to the dollar sign.
        if (Settings.CURRENCY_MODE == Settings.CURRENCYMODE.DOLLAR)
        {
            return "$";
        }
        else if (Settings.CURRENCY_MODE == Settings.CURRENCYMODE.EURO)
        {
            return "€";
        }
        else if (Settings.CURRENCY_MODE == Settings.CURRENCYMODE.POUND)
        {
            return "£";
        }
        else if (Settings.CURRENCY_MODE == Settings.CURRENCYMODE.RUBLE)
        {
            return "руб";
        }

        return "$";
    }

    public static void NT_AITradeInfluenceServer(int aiPlayerID, float value, float time, AITradeInfluence.TYPE type, long timeStamp)
    {
        // The duration is scaled by 1000 and added to timeStamp, so time 2.5 ends the influence
        // 2500 units after it starts. The influence is applied locally before being handed to
        // NetworkAIEventManager.
        NTS_AITradeInfluence nts = new NTS_AITradeInfluence()
        {
            AIPlayerID = aiPlayerID,
            Influence = value,
            TimeStampStart = timeStamp,
            TimeStampEnd = timeStamp + (long)(time * 1000),
            Type = (byte)type
        };
        NT_AITradeInfluence(nts);
        NetworkAIEventManager.SendAITradeInfluenceFromServer(nts);
    }

    public static void NT_AITradeInfluenceClient(NTS_AITradeInfluence nts)
    {
        NT_AITradeInfluence(nts);
    }

    private static void NT_AITradeInfluence(NTS_AITradeInfluence nts)
    {
        // Adds without checking for duplicates, so each call creates one more influence entry.
        AITradeInfluence rdi = new AITradeInfluence()
        {
            AIPlayerID = nts.AIPlayerID,
            Influence = nts.Influence,
            TimeStampStart = nts.TimeStampStart,
            TimeStampEnd = nts.TimeStampEnd,
            Type = (AITradeInfluence.TYPE)nts.Type
        };

        AITradeInfluences.Add(rdi);
    }

    public struct AINpcGroupFullInteractInfo
    {
        public AINpcGroupInteractionInfo.AINpcGroupTraderInfo AINpcTradeInfo;
        public int CountCaptives;
    }

    private readonly static List<AINpcGroupFullInteractInfo> tradeInfosReturn = new List<AINpcGroupFullInteractInfo>();
    private readonly static List<object> tradeObjects = new List<object>();
    /// <summary>
    /// Builds the trader list for an AI group. Traders matching radio-selected slots come first,
    /// then the rest are drawn by SpawnProbability, and the first maxCount entries get a captive
    /// count. The returned list is shared and refilled on each call.
    /// </summary>
    public static List<AINpcGroupFullInteractInfo> CreateAINpcGroupInteractionInfos(AINpcGroupCreateInfo aiInfo, int maxCount, int seed, AIRadioMessageManager.AIPlayerRadioMessageInfo aiInfoRadioMessage)
    {
        tradeInfosReturn.Clear();
        tradeObjects.Clear();
        AINpcGroupInteractionInfo groupInfo = AINpcCreateManager.GetAINpcGroupInteractionInfo(aiInfo.AINpcGroupInteractionInfoKS);

        if (aiInfoRadioMessage != null)
        {
            // A trader is added once for each selected slot whose option has the same TradeIcon,
            // and this pass ignores the demo lock.
            foreach (var it in groupInfo.AINpcGroupTraderInfos)
            {
                foreach (var index in aiInfoRadioMessage.SlotsSelected)
                {
                    if (it.TradeIcon == aiInfoRadioMessage.AIRadioMessageInfo.AIRadioMessageOptions[index].TradeIcon)
                    {
                        Log.Writeln("----- trader from radio call added " + it.TradeIcon);
                        tradeObjects.Add(it);
                    }
                }
            }
        }

        // Seeding covers both the probability draw and the captive rolls, so the same seed and
        // inputs give the same group. RestoreState at the end puts the previous random state back.
        TRandom.InitState(seed);

        TChance.Clear();

        foreach (var it in groupInfo.AINpcGroupTraderInfos)
        {
            if (Settings.IS_DEMOMODE && it.IsLockedByDemo)
            {
                continue;
            }

            // Traders already chosen by the radio call are left out of the draw.
            if (!tradeObjects.Contains(it))
            {
                TChance.AddTProbability(it, it.SpawnProbability);
            }
        }

        List<object> results = TChance.GetProbabilityList();
        foreach (var it in results)
        {
            tradeObjects.Add(it);
        }

        for (int i = 0; i < maxCount && i < tradeObjects.Count; i++)
        {
            AINpcGroupInteractionInfo.AINpcGroupTraderInfo result = tradeObjects[i] as AINpcGroupInteractionInfo.AINpcGroupTraderInfo;

            int count = 0;
            AITradeDirect.AITradeDirectInfo aiInfoDirect = GetAITradeDirectInfo(result.TradeKey);
            // A captive count is rolled only for direct trade infos with IsGenerateColonists,
            // using ColonistsCount.x as the lower bound and ColonistsCount.y + 1 as the upper
            // Range bound; otherwise it stays 0.
            if (aiInfoDirect != null && aiInfoDirect.IsGenerateColonists)
            {
                count = TRandom.Range(aiInfoDirect.ColonistsCount.x, aiInfoDirect.ColonistsCount.y + 1);
            }

            tradeInfosReturn.Add(new AINpcGroupFullInteractInfo() { AINpcTradeInfo = result, CountCaptives = count });
        }

        TRandom.RestoreState();

        return tradeInfosReturn;
    }


    private static void UpdateAIPlayerTradeTimes()
    {
        for (int i = 0; i < AIPlayerTradeWaitInfos.Count; i++)
        {
            // The timer advances before the check, so an entry is removed on the update where
            // Check reports true. RemoveAt(i--) keeps the next entry from being skipped.
            AIPlayerTradeWaitInfos[i].SyncTimerCD.UpdateAsync();
            if (AIPlayerTradeWaitInfos[i].SyncTimerCD.Check())
            {
                AIPlayerTradeWaitInfos.RemoveAt(i--);
            }
        }
    }

    public static void AddAIPlayerTradeTime(int aiPlayerID)
    {
        // At most one wait entry per AI player: a call while one exists keeps the running timer
        // instead of restarting it.
        foreach (var it in AIPlayerTradeWaitInfos)
        {
            if (it.AIPlayerID == aiPlayerID)
            {
                return;
            }
        }

        AIPlayerTradeWaitInfos.Add(new AIPlayerTradeWaitInfo()
        {
            AIPlayerID = aiPlayerID,
            SyncTimerCD = new SyncTimerCoolDown(10f)
        });
    }

    /// <summary>
    /// -1 means the player has no cooldown entry.
    /// </summary>
    public static float GetAIPlayerTradeTime(int aiPlayerID)
    {
        foreach (var it in AIPlayerTradeWaitInfos)
        {
            if (it.AIPlayerID == aiPlayerID)
            {
                return it.SyncTimerCD.GetTimeLeft();
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the timer's GetValue01, or -1 when the player has no entry.
    /// </summary>
    public static float GetAIPlayerTradeTime01(int aiPlayerID)
    {
        foreach (var it in AIPlayerTradeWaitInfos)
        {
            if (it.AIPlayerID == aiPlayerID)
            {
                return it.SyncTimerCD.GetValue01();
            }
        }
        return -1;
    }
}
