/*
 * Keeps one NPC's trade state: barter offers, random barter offers, price modifiers, carried
 * currency and direct-trade item options. SetUpBarter fills this state from AITradeManager data
 * looked up by the group's trade key. Save and Load copy the same fields to and from a save
 * record, and the option objects convert themselves the same way. Init must run before SetUpBarter
 * or either AI block check, because those read Npc. The block checks tell the caller whether the
 * NPC's group turns hostile-active when a trade is accepted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcTradeController : MonoBehaviour
{
    /// <summary>
    /// Stores the owning Npc. SetUpBarter reads its identity ID, and both block checks read its AI
    /// controller.
    /// </summary>
    public void Init(Npc npc)
    {
        this.Npc = npc;
    }

    public void Load(SaveNpcTradeController save)
    {
        this.TradeKey = save.TradeKey;
        // Rebuilt from its save form with ConvertTo. Save does the reverse with ConvertFrom.
        this.LastItemUnitTradedBarter = SaveItemUnitResource.ConvertTo(save.LastItemUnitTradedBarter);

        // Load appends to the three option lists without clearing them first. Saved entries keep
        // their order.
        foreach (SaveNpcBarterOption saveNpcBarterOption in save.SaveNpcBarterOptions)
        {
            NpcBarterOption npcBarterOption = new NpcBarterOption();
            npcBarterOption.Load(saveNpcBarterOption);
            this.NpcBarterOptions.Add(npcBarterOption);
        }

        foreach (SaveNpcBarterOption saveNpcBarterOption2 in save.SaveNpcBarterOptionsRandom)
        {
            NpcBarterOption npcBarterOption2 = new NpcBarterOption();
            npcBarterOption2.Load(saveNpcBarterOption2);
            this.NpcBarterOptionsRandom.Add(npcBarterOption2);
        }

        // Overwrites the field-initializer defaults with the saved values, so a loaded trader
        // keeps its own pricing and drop settings.
        this.StartPriceModYou = save.StartPriceModYou;
        this.StartPriceModTrader = save.StartPriceModTrader;
        this.StartPriceInfluenceYou = save.StartPriceInfluenceYou;
        this.StartPriceInfluenceTrader = save.StartPriceInfluenceTrader;
        this.CurrencyDropWhenKilled = save.CurrencyDropWhenKilled;
        this.MaxCurrencyWhenKilled = save.MaxCurrencyWhenKilled;

        this.CurrencyCount = save.CurrencyCount;

        this.IsSearchMarketTable = save.IsSearchMarketTable;
        this.IsNpcTrader = save.IsNpcTrader;

        foreach (SaveNpcTradeOption saveNpcTradeOption in save.SaveNpcTradeOptions)
        {
            NpcTradeOption npcTradeOption = new NpcTradeOption();
            npcTradeOption.Load(saveNpcTradeOption);
            this.NpcTradeOptions.Add(npcTradeOption);
        }
    }

    /// <summary>
    /// Mirrors Load field for field. Each option list is rebuilt through the option's own Save, so
    /// the list order is preserved.
    /// </summary>
    public SaveNpcTradeController Save()
    {
        SaveNpcTradeController save = new SaveNpcTradeController();
        save.LastItemUnitTradedBarter = SaveItemUnitResource.ConvertFrom(this.LastItemUnitTradedBarter);
        save.TradeKey = this.TradeKey;

        foreach (NpcBarterOption npcBarterOption in this.NpcBarterOptions)
        {
            save.SaveNpcBarterOptions.Add(npcBarterOption.Save());
        }

        foreach (NpcBarterOption npcBarterOption2 in this.NpcBarterOptionsRandom)
        {
            save.SaveNpcBarterOptionsRandom.Add(npcBarterOption2.Save());
        }

        save.StartPriceModYou = this.StartPriceModYou;
        save.StartPriceModTrader = this.StartPriceModTrader;
        save.StartPriceInfluenceYou = this.StartPriceInfluenceYou;
        save.StartPriceInfluenceTrader = this.StartPriceInfluenceTrader;
        save.CurrencyDropWhenKilled = this.CurrencyDropWhenKilled;
        save.MaxCurrencyWhenKilled = this.MaxCurrencyWhenKilled;

        save.CurrencyCount = this.CurrencyCount;

        save.IsSearchMarketTable = this.IsSearchMarketTable;
        save.IsNpcTrader = this.IsNpcTrader;

        foreach (NpcTradeOption npcTradeOption in this.NpcTradeOptions)
        {
            save.SaveNpcTradeOptions.Add(npcTradeOption.Save());
        }

        return save;
    }

    /// <summary>
    /// The product is truncated by the int cast and then capped. For example, 1001 × 0.4 = 400.4
    /// gives 400. With 100000 coins, 40000 exceeds the default cap and becomes 20000.
    /// </summary>
    public int GetCurrencyDroppedWhenKilled()
    {
        int num = (int)((float)this.CurrencyCount * this.CurrencyDropWhenKilled);
        if (num > this.MaxCurrencyWhenKilled)
        {
            num = this.MaxCurrencyWhenKilled;
        }

        return num;
    }

    /// <summary>
    /// A null aiInfo returns before any field changes. Otherwise the results are appended to the
    /// lists that already exist.
    /// </summary>
    public void SetUpBarter(AINpcGroupInteractionInfo.AINpcGroupTraderInfo aiInfo, int aiPlayerIDInteractor, bool isSearchMarketTable, bool isNpcTrader)
    {
        if (aiInfo == null)
        {
            return;
        }

        this.TradeKey = aiInfo.TradeKey;
        this.IsSearchMarketTable = isSearchMarketTable;
        this.IsNpcTrader = isNpcTrader;

        // Fixed barter offers get a count drawn from each action's CountRange. Their ActionValue
        // stays 0, unlike the random offers below.
        List<AITradeBarter.AITradeBarterAction> barterActionsList = AITradeManager.GetBarterActionsList(aiInfo.TradeKey, aiInfo.FixedBarterOptions, aiInfo.BarterOptionsCount, this.Npc.NTIdentity.ID, aiPlayerIDInteractor);
        for (int i = 0; i < barterActionsList.Count; i++)
        {
            NpcBarterOption npcBarterOption = new NpcBarterOption
            {
                ID = barterActionsList[i].ID,
                Count = TRandom.Range(barterActionsList[i].CountRange, true)
            };
            this.NpcBarterOptions.Add(npcBarterOption);
        }

        // Random barter offers come from the trade key and the interacting player. They also carry
        // the action's ActionValue.
        List<AITradeBarter.AITradeBarterAction> barterRandomActionsList = AITradeManager.GetBarterRandomActionsList(aiInfo.TradeKey, aiPlayerIDInteractor);
        for (int j = 0; j < barterRandomActionsList.Count; j++)
        {
            NpcBarterOption npcBarterOption2 = new NpcBarterOption
            {
                ID = barterRandomActionsList[j].ID,
                Count = TRandom.Range(barterRandomActionsList[j].CountRange, true),
                ActionValue = barterRandomActionsList[j].ActionValue
            };
            this.NpcBarterOptionsRandom.Add(npcBarterOption2);
        }

        // When the key has no direct-trade info, the price modifiers, currency and item options
        // keep their current values, which are the defaults on a fresh controller.
        AITradeDirect.AITradeDirectInfo aitradeDirectInfo = AITradeManager.GetAITradeDirectInfo(aiInfo.TradeKey);
        if (aitradeDirectInfo != null)
        {
            this.StartPriceModYou = aitradeDirectInfo.StartPriceModYou;
            this.StartPriceModTrader = aitradeDirectInfo.StartPriceModTrader;
            this.StartPriceInfluenceYou = aitradeDirectInfo.StartPriceInfluenceYou;
            this.StartPriceInfluenceTrader = aitradeDirectInfo.StartPriceInfluenceTrader;
            this.CurrencyDropWhenKilled = aitradeDirectInfo.CurrencyDropWhenKilled;
            this.MaxCurrencyWhenKilled = aitradeDirectInfo.MaxCurrencyWhenKilled;

            // Currency is generated per interacting player from the direct-trade info. It is not
            // copied from a fixed value.
            this.CurrencyCount = AITradeManager.CreateTraderCurrencyCount(aiPlayerIDInteractor, aitradeDirectInfo);
            
            // Allowed, MinCount, MaxCount and Probabilities are indexed in parallel with ItemIDs,
            // so each must have at least as many entries as ItemIDs.
            for (int i = 0; i < aitradeDirectInfo.ItemIDs.Count; i++)
            {
                bool flag = aitradeDirectInfo.Allowed[i];
                int num = aitradeDirectInfo.MinCount[i];
                int num2 = aitradeDirectInfo.MaxCount[i];
                float num3 = aitradeDirectInfo.Probabilities[i];
                int value = 0;
                // An item that is not allowed produces no option at all.
                if (!flag)
                {
                    continue;
                }
                // An item that fails the probability roll is still added, with Count 0. On
                // success, the range call gets MaxCount + 1 as its upper argument. For example,
                // MinCount 2 and MaxCount 5 pass 2 and 6.
                if (TRandom.GetRandomCheck01(num3))
                {
                    value = TRandom.Range(num, num2 + 1);
                }

                NpcTradeOption npcTradeOption = new NpcTradeOption
                {
                    ID = aitradeDirectInfo.ItemIDs[i],
                    Count = value
                };

                this.NpcTradeOptions.Add(npcTradeOption);
            }
        }
    }

    /// <summary>
    /// Decrements every entry whose ID matches, not just the first one. An ID that is not in the
    /// list changes nothing.
    /// </summary>
    public void RemoveBarterOptionCount(int id)
    {
        foreach (NpcBarterOption npcBarterOption in this.NpcBarterOptions)
        {
            if (npcBarterOption.ID == id)
            {
                npcBarterOption.Count--;
            }
        }
    }

    /// <summary>
    /// Same as RemoveBarterOptionCount, but it works on the random barter list.
    /// </summary>
    public void RemoveBarterOptionRandomCount(int id)
    {
        foreach (NpcBarterOption npcBarterOption in this.NpcBarterOptionsRandom)
        {
            if (npcBarterOption.ID == id)
            {
                npcBarterOption.Count--;
            }
        }
    }

    /// <summary>
    /// An ID unknown to ItemDataBase clears the last traded item with SetNull instead of keeping
    /// the previous one. A known ID builds a new unit with the given count, no extra data and a
    /// default status.
    /// </summary>
    public void AddLastItemUnitTradedBarter(int id, int count)
    {
        ItemResource itemByID = ItemDataBase.GetItemByID<ItemResource>(id);
        if (itemByID == null)
        {
            this.LastItemUnitTradedBarter.SetNull();
        }
        else
        {
            this.LastItemUnitTradedBarter = ItemUnitResource.NewItemUnitResource(itemByID, count, null, default(ItemUnitResource.StatusX));
        }
    }

    /// <summary>
    /// Returns the group's turn-to-activated-on-trade-accept flag. When the flag is true, it also
    /// fires the turn-to event, which requires the controller to be an AIControllerNpcGroup for the
    /// cast to succeed. It returns false when there is no AI controller or no group create info.
    /// </summary>
    public bool IsAIControllerBlockTradeServer()
    {
        if (this.Npc.AIController != null)
        {
            AINpcGroupCreateInfo aigroupCreateInfo = this.Npc.AIController.GetAIGroupCreateInfo();
            if (aigroupCreateInfo != null)
            {
                bool isTurnToActivatedOnTradeAccept = aigroupCreateInfo.AINpcGroupStatusInfo.IsTurnToActivatedOnTradeAccept;
                if (isTurnToActivatedOnTradeAccept)
                {
                    ((AIControllerNpcGroup)this.Npc.AIController).TryExecuteTurnToEventServer(true);
                }
                return isTurnToActivatedOnTradeAccept;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the same flag as the server check, but with no side effect, so the client can only
    /// query it.
    /// </summary>
    public bool IsAIControllerBlockTradeClient()
    {
        if (this.Npc.AIController != null)
        {
            AINpcGroupCreateInfo aigroupCreateInfo = this.Npc.AIController.GetAIGroupCreateInfo();
            if (aigroupCreateInfo != null)
            {
                bool isTurnToActivatedOnTradeAccept = aigroupCreateInfo.AINpcGroupStatusInfo.IsTurnToActivatedOnTradeAccept;
                return isTurnToActivatedOnTradeAccept;
            }
        }

        return false;
    }

    public Npc Npc { get; private set; }

    /// <summary>
    /// The trader's coin total. GetCurrencyDroppedWhenKilled derives the death drop from it.
    /// </summary>
    public int CurrencyCount;

	public bool IsSearchMarketTable;
	public bool IsNpcTrader;

    public ItemUnitResource LastItemUnitTradedBarter;

    public List<NpcBarterOption> NpcBarterOptions = new List<NpcBarterOption>();

    public List<NpcBarterOption> NpcBarterOptionsRandom = new List<NpcBarterOption>();

    /// <summary>
    /// These defaults stay in force until SetUpBarter finds direct-trade info or Load restores
    /// saved values.
    /// </summary>
    public float StartPriceModYou = 1f;
    public float StartPriceModTrader = 0.2f;
    public float StartPriceInfluenceYou = 1f;
    public float StartPriceInfluenceTrader = 0.25f;
    public float CurrencyDropWhenKilled = 0.4f;
    public int MaxCurrencyWhenKilled = 20000;

    public List<NpcTradeOption> NpcTradeOptions = new List<NpcTradeOption>();

    /// <summary>
    /// Empty until SetUpBarter or Load assigns the key that the AITradeManager lookups use.
    /// </summary>
    public string TradeKey = string.Empty;
}
