/*
 * Turns deserialized JSON records into runtime objects for AI NPC groups, dialogs, quests, trades,
 * end events, AI events, UI sprites and weathers, and hands each one to the manager that owns it.
 * Each LoadJson method builds a path with CreatePath, deserializes a container with LoadT,
 * converts every entry and registers it, writing one log line per entry. The many Convert
 * overloads are chosen by parameter type, so nested records convert by calling Convert on their
 * children. Some conversions validate against registries such as AINpcCreateManager, ItemDataBase
 * and AIPlayerManager and throw on bad data, so those registries must be filled before these loads
 * run.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Linq.Expressions;
using Object = UnityEngine.Object;
using TMPro;
using UnityEngine.Rendering;

public static partial class ItemLoader
{
    /// <summary>
    /// Copies the turn-to flags and timing as they are, and maps the TurnToAction key to its
    /// runtime value through AICEventTriggerController. Trigger options go through the static
    /// JsonAINpcGroupStatusInfo.Convert on the JSON type, not through one of the overloads here.
    /// </summary>
    public static AINpcGroupStatusInfo Convert(JsonAINpcGroupStatusInfo j)
    {
        AINpcGroupStatusInfo aINpcGroupStatusInfo = new AINpcGroupStatusInfo
        {
            IsTurnToEventActive = j.IsTurnToEventActive,
            IsTurnToActivatedOnTradeAccept = j.IsTurnToActivatedOnTradeAccept,

            TurnToAction = AICEventTriggerController.GetTurnToActionOfKey(j.TurnToAction),
            TurnToTime = j.TurnToTime,
            TurnToAIEventItemID = j.TurnToAIEventItemID,

        };
        // Options are appended in the order the JSON lists them. A null option list would make
        // this foreach throw, so the JSON must at least supply an empty list.
        foreach (var twater in j.AINpcGroupStatusTriggerOptions)
        {
            aINpcGroupStatusInfo.AINpcGroupStatusTriggerOptions.Add(
                JsonAINpcGroupStatusInfo.Convert(twater)
                );
        }
        return aINpcGroupStatusInfo;
    }

    /// <summary>
    /// Only the key is carried over. It is checked here against the equip infos AINpcCreateManager
    /// already holds, so a reference to an unknown key stops loading at once instead of producing
    /// an object that points to nothing.
    /// </summary>
    public static AINpcCreateEquipInfoKS Convert(JsonAINpcCreateEquipInfoKS j)
    {

        AINpcCreateEquipInfoKS aINpcCreateEquipInfoKS = new AINpcCreateEquipInfoKS
        {
            KeyInfo = j.KeyInfo
        };

        // This check depends on the equip infos being registered in AINpcCreateEquipInfos before
        // this conversion runs. If the order of loads is changed, every key fails and loading
        // throws.
        if (!AINpcCreateManager.AINpcCreateEquipInfos.ContainsKey(aINpcCreateEquipInfoKS.KeyInfo))
        {
            throw new Exception("Cannot load EqiuipInfoKey");
        }

        return aINpcCreateEquipInfoKS;
    }
    /// <summary>
    /// Copies the key and the two probabilities, then converts each equip chance through the
    /// AINpcCreateEquipChance overload below. Chances keep their JSON order.
    /// </summary>
    public static AINpcCreateEquipInfo Convert(JsonAINpcCreateEquipInfo j)
    {
        AINpcCreateEquipInfo aINpcCreateEquipInfo = new AINpcCreateEquipInfo
        {
            KeyThis = j.KeyThis,
        };
        aINpcCreateEquipInfo.MeleeToRangeProbability = j.MeleeToRangeProbability;
        aINpcCreateEquipInfo.MeleeHasShieldProbability = j.MeleeHasShieldProbability;

        foreach (var twater in j.AIEquipChances)
        {
            aINpcCreateEquipInfo.AIEquipChances.Add(
                ItemLoader.Convert(twater)
                );
        }
        return aINpcCreateEquipInfo;
    }

    /// <summary>
    /// The equipment type comes in as a key and is mapped through
    /// EquipmentBase.GetAIEquipmentTypeTypeByKey. Note that the JSON field AIEquipmentValue lands
    /// in EquipmentValue, so a search by one name will not find the other.
    /// </summary>
    public static AINpcCreateEquipChance Convert(JsonAINpcCreateEquipChance j)
    {

        AINpcCreateEquipChance aINpcCreateEquipChance = new AINpcCreateEquipChance
        {
            AIEquipmentType = EquipmentBase.GetAIEquipmentTypeTypeByKey(j.AIEquipmentType),
            EquipmentValue = j.AIEquipmentValue,
            MaxUnits = j.MaxUnits,
        };
        return aINpcCreateEquipChance;
    }

    /// <summary>
    /// The new object has no scalar fields of its own. Each chance is converted by the static
    /// JsonAINpcCreateSEChanceInfo.Convert and appended in JSON order.
    /// </summary>
    public static AINpcCreateSEChanceInfo Convert(JsonAINpcCreateSEChanceInfo j)
    {
        AINpcCreateSEChanceInfo aINpcCreateSEChanceInfo = new AINpcCreateSEChanceInfo
        {     };

        foreach (var twater in j.AINpcCreateSEChances)
        {
            aINpcCreateSEChanceInfo.AINpcCreateSEChances.Add(
                JsonAINpcCreateSEChanceInfo.Convert(twater)
                );
        }
        return aINpcCreateSEChanceInfo;
    }



    /// <summary>
    /// Schedules are assigned in a single step, with no checks and no per-entry conversion.
    /// </summary>
    public static AINpcCreateScheduleInfo Convert(JsonAINpcCreateScheduleInfo j)
    {
        AINpcCreateScheduleInfo aINpcCreateScheduleInfo = new AINpcCreateScheduleInfo
        { Schedules = j.Schedules};

        return aINpcCreateScheduleInfo;
    }


    /// <summary>
    /// Only the key is copied. Unlike the equip key holder above, this key is not checked against
    /// any registry here.
    /// </summary>
    public static AINpcCreateClothesInfoKS Convert(JsonAINpcCreateClothesInfoKS j)
    {

        AINpcCreateClothesInfoKS aINpcCreateClothesInfoKS = new AINpcCreateClothesInfoKS
        {
            KeyInfo = j.KeyInfo
        };

        return aINpcCreateClothesInfoKS;
    }

    /// <summary>
    /// Copies the key and converts each slot through the AINpcCreateClothesInfoSlot overload below,
    /// keeping the JSON order.
    /// </summary>
    public static AINpcCreateClothesInfo Convert(JsonAINpcCreateClothesInfo j)
    {
        AINpcCreateClothesInfo aINpcCreateClothesInfo = new AINpcCreateClothesInfo
        {
            KeyThis = j.KeyThis
        };
        foreach (var twater in j.AINpcCreateClothesInfoSlots)
        {
            aINpcCreateClothesInfo.AINpcCreateClothesInfoSlots.Add(
                ItemLoader.Convert(twater)
                );
        }
        return aINpcCreateClothesInfo;
    }

    public static AINpcCreateClothesInfoSlot Convert(JsonAINpcCreateClothesInfoSlot j)
    {

        // P and BeltOn are copied directly. CSH, CSS, CS0, CS1 and CSSTraitShortSighted each pass
        // through JsonAINpcCreateClothesInfoSlot.Convert, so any change to that converter affects
        // all five of them.
        AINpcCreateClothesInfoSlot aINpcCreateClothesInfoSlot = new AINpcCreateClothesInfoSlot
        {
            P = j.P, CSH = JsonAINpcCreateClothesInfoSlot.Convert(j.CSH), CSS = JsonAINpcCreateClothesInfoSlot.Convert(j.CSS), CS0 = JsonAINpcCreateClothesInfoSlot.Convert(j.CS0), CS1 = JsonAINpcCreateClothesInfoSlot.Convert(j.CS1),
            BeltOn = j.BeltOn,
            CSSTraitShortSighted = JsonAINpcCreateClothesInfoSlot.Convert(j.CSSTraitShortSighted),
        };
        return aINpcCreateClothesInfoSlot;
    }

    /// <summary>
    /// Key-only holder. As with the clothes key, nothing validates the key during this conversion.
    /// </summary>
    public static AINpcCreateSupplyBagInfoKS Convert(JsonAINpcCreateSupplyBagInfoKS j)
    {

        AINpcCreateSupplyBagInfoKS aINpcCreateSupplyBagInfoKS = new AINpcCreateSupplyBagInfoKS
        {
            KeyInfo = j.KeyInfo
        };

        return aINpcCreateSupplyBagInfoKS;
    }

    /// <summary>
    /// Plain copy of the food and drink supply values, including the drink item ID, with no lookups
    /// or checks.
    /// </summary>
    public static AINpcCreateSupplyBagInfo Convert(JsonAINpcCreateSupplyBagInfo j)
    {
        AINpcCreateSupplyBagInfo aINpcCreateSupplyBagInfo = new AINpcCreateSupplyBagInfo
        {
            KeyThis = j.KeyThis,
            UnitsFood = j.UnitsFood,
            ConsumeValueFood = j.ConsumeValueFood,
            ConsumeTimeFood = j.ConsumeTimeFood,
            UnitsDrink = j.UnitsDrink,
            ConsumeValueDrink = j.ConsumeValueDrink,
            ConsumeTimeDrink = j.ConsumeTimeDrink,
            ItemSEIDDrink = j.ItemSEIDDrink,

        };
        return aINpcCreateSupplyBagInfo;
    }

    /// <summary>
    /// Key-only holder for an attack info, returned without validation.
    /// </summary>
    public static AINpcGroupAttackInfoKS Convert(JsonAINpcGroupAttackInfoKS j)
    {
        AINpcGroupAttackInfoKS aINpcGroupAttackInfoKS = new AINpcGroupAttackInfoKS
        {
            KeyInfo = j.KeyInfo,
        };
        return aINpcGroupAttackInfoKS;
    }

    /// <summary>
    /// Copies the scalar attack and prepare settings. Afterwards it resolves the siege build
    /// components from item IDs into item objects.
    /// </summary>
    public static AINpcGroupAttackInfo Convert(JsonAINpcGroupAttackInfo j)
    {
        AINpcGroupAttackInfo aINpcGroupAttackInfo = new AINpcGroupAttackInfo
        {
            KeyThis = j.KeyThis,
            MinEquipmentPoints = j.MinEquipmentPoints,
            EquipmentPointMultiplier = j.EquipmentPointMultiplier,

            PrepareTimeDefault = j.PrepareTimeDefault,
            PrepareTimeSiege = j.PrepareTimeSiege,

            PrepareColonistWaitTime = j.PrepareColonistWaitTime,

            PrepareStrategyProbabilityDefault = j.PrepareStrategyProbabilityDefault,
            PrepareStrategyProbabilitySiege = j.PrepareStrategyProbabilitySiege,

            AttackStrategyProbabilityDefault = j.AttackStrategyProbabilityDefault,
            AttackStrategyProbabilityDestruction = j.AttackStrategyProbabilityDestruction,
            AttackStrategyProbabilityRevenge = j.AttackStrategyProbabilityRevenge,

            ItemAIEventAttack = j.ItemAIEventAttack,
            ItemAIEventRevengeTime = j.ItemAIEventRevengeTime,
            ItemAIEventRevenge = j.ItemAIEventRevenge,
        };
        // Each ID is looked up in ItemDataBase as an ItemBuildComponent, and the result is
        // appended in JSON order. The item database must therefore already hold these items when
        // this runs.
        foreach (var twater in j.ItemsBuildComponentStrategySiege)
        {
            aINpcGroupAttackInfo.ItemsBuildComponentStrategySiege.Add(ItemDataBase.GetItemByID<ItemBuildComponent>(twater));
        }
        return aINpcGroupAttackInfo;
    }

    /// <summary>
    /// Loads every dialog container from the AIDialogs file. Each container gets four keyed
    /// collections (fields, answers, actions and conditions), then its start field, and is then
    /// registered with AIDialogManager. Cross-references between these collections stay as plain
    /// values from the JSON and are not resolved here.
    /// </summary>
    private static void LoadJsonAIDialogs()
    {
        string path = CreatePath(LOC_AIDIALOGS);
        var jc = LoadT<JsonAIDialogMainContainer>(path);

        foreach (var twater in jc.AIDialogContainers)
        {
            AIDialogContainer aIDialogContainer = new AIDialogContainer();
            aIDialogContainer.KeyThis = twater.KeyThis;

            foreach (var tfield in twater.AIDialogFields)
            {
                // Maps the field action type from its key, converts the text through
                // JsonAIDialogText.Convert, and copies the field's answer references as they are.
                // Those references are not checked against the container's answers at this point.
                AIDialogField aIDialogField = new AIDialogField
                {
                    KeyThis = tfield.KeyThis,
                    IsTriggerTutorialCharismBarter = tfield.IsTriggerTutorialCharismBarter,
                    IsTriggerTutorialCharismBarterRandom = tfield.IsTriggerTutorialCharismBarterRandom,
                    ActionType = AIDialogManager.GetFieldActionTypeOfKey(tfield.ActionType),
                    ActionValue = tfield.ActionValue,
                    ActionString = tfield.ActionString,
                    AIDialogText = JsonAIDialogText.Convert(tfield.AIDialogText),
                    AIDialogAnswers = tfield.AIDialogAnswers
                };
                // Fields are stored by their own KeyThis, which is what the start-field lookup
                // after the loops relies on.
                aIDialogContainer.AIDialogFields.Add(aIDialogField.KeyThis, aIDialogField);
            }
            foreach (var tanswer in twater.AIDialogAnswers)
            {
                // Maps the answer colour from its key and converts the text. The answer's
                // condition and action references are copied without being resolved.
                AIDialogAnswer aIDialogAnswer = new AIDialogAnswer
                {
                    KeyThis = tanswer.KeyThis,
                    ColorType = AIDialogManager.GetAnswerColorTypeOfKey(tanswer.ColorType),
                    AIDialogText = JsonAIDialogText.Convert(tanswer.AIDialogText),
                    AIDialogConditions = tanswer.AIDialogConditions,
                    AIDialogActions = tanswer.AIDialogActions
                };
                aIDialogContainer.AIDialogAnswers.Add(aIDialogAnswer.KeyThis, aIDialogAnswer);
            }
            foreach (var taction in twater.AIDialogActions)
            {
                // Maps the action type from its key and copies the menu flags together with
                // KeyField, which is stored as given.
                AIDialogAction aIDialogAction = new AIDialogAction
                {
                    ActionType = AIDialogManager.GetActionTypeOfKey(taction.ActionType),
                    ActionValue = taction.ActionValue,
                    IsCloseMenu = taction.IsCloseMenu,
                    IsOpenSkillMenuTarget = taction.IsOpenSkillMenuTarget,
                    IsOpenTradeMenu = taction.IsOpenTradeMenu,
                    IsOpenQuestMenu = taction.IsOpenQuestMenu,
                    IsWFSA = taction.IsWFSA,
                    KeyThis = taction.KeyThis,
                    KeyField = taction.KeyField,
                };
                aIDialogContainer.AIDialogActions.Add(aIDialogAction.KeyThis, aIDialogAction);
            }
            foreach (var tcondi in twater.AIDialogConditions)
            {
                // Maps the condition type from its key and copies BValue.
                AIDialogCondition aIDialogCondition = new AIDialogCondition
                {
                    KeyThis = tcondi.KeyThis,
                    ConditionType = AIDialogManager.GetAnswerConditionTypeOfKey(tcondi.ConditionType),
                    BValue = tcondi.BValue,
                };
                aIDialogContainer.AIDialogConditions.Add(aIDialogCondition.KeyThis, aIDialogCondition);
            }

            // This must come after the fields loop, because it looks up KeyStartField among the
            // fields just added. A start key that names no field fails this lookup and stops
            // loading of the remaining containers.
            aIDialogContainer.AIDialogFieldStart = aIDialogContainer.AIDialogFields[twater.KeyStartField];

            // The container is handed over only after all four collections and the start field are
            // set, so the manager never receives a half-built dialog.
            AIDialogManager.LoadAIDialogContainer(aIDialogContainer);
            Log.Writeln("Loaded AIDialog: " + aIDialogContainer.KeyThis);
        }
    }

    /// <summary>
    /// Loads the quest-creation containers for NPC groups. Each one is converted, with nested
    /// validation, and then passed to AINpcCreateManager.LoadFromItemLoader.
    /// </summary>
    private static void LoadJsonAIQuestsCreateInfos()
    {
        string path = CreatePath(LOC_AIQUESTS_CREATEINFOS);
        var jc = LoadT<JsonAINpcGroupQuestCreateInfoContainerFinal>(path);

        foreach (var twater in jc.AINpcGroupQuestCreateInfoContainers)
        {
            // Uses the container overload below, which walks down through create infos, single
            // entries and override values.
            AINpcGroupQuestCreateInfoContainer aINpcGroupQuestCreateInfoContainer = Convert(twater);

            AINpcCreateManager.LoadFromItemLoader(aINpcGroupQuestCreateInfoContainer);
            Log.Writeln("Loaded AIQuestCreateInfo: " + aINpcGroupQuestCreateInfoContainer.KeyThis);
        }
    }

    /// <summary>
    /// Key-only holder with no validation.
    /// </summary>
    public static AINpcGroupQuestCreateInfoKS Convert(JsonAINpcGroupQuestCreateInfoKS j)
    {
        AINpcGroupQuestCreateInfoKS aINpcGroupQuestCreateInfoKS = new AINpcGroupQuestCreateInfoKS
        {
            KeyInfo = j.KeyInfo
        };
        return aINpcGroupQuestCreateInfoKS;
    }

    /// <summary>
    /// Copies the key and converts each create info through the overload below, keeping the JSON
    /// order.
    /// </summary>
    public static AINpcGroupQuestCreateInfoContainer Convert(JsonAINpcGroupQuestCreateInfoContainer j)
    {
        AINpcGroupQuestCreateInfoContainer aINpcGroupQuestCreateInfoContainer = new AINpcGroupQuestCreateInfoContainer
        {
            KeyThis = j.KeyThis
        };
        foreach (var twater in j.AINpcGroupQuestCreateInfos)
        {
            aINpcGroupQuestCreateInfoContainer.AINpcGroupQuestCreateInfos.Add(
                Convert(twater));
        }
        return aINpcGroupQuestCreateInfoContainer;
    }

    /// <summary>
    /// Copies the tech key, accept time and quest cap, then converts each single quest entry. The
    /// tech key is stored as a plain value and is not checked here.
    /// </summary>
    public static AINpcGroupQuestCreateInfo Convert(JsonAINpcGroupQuestCreateInfo j)
    {
        AINpcGroupQuestCreateInfo aINpcGroupQuestCreateInfo = new AINpcGroupQuestCreateInfo
        {
            AITechKey = j.AITechKey,
            QuestAcceptTime = j.QuestAcceptTime,
            MaxQuests = j.MaxQuests
        };
        foreach (var twater in j.AINpcGroupQuestCreateInfosSingle)
        {
            aINpcGroupQuestCreateInfo.AINpcGroupQuestCreateInfosSingle.Add(
                Convert(twater));
        }
        return aINpcGroupQuestCreateInfo;
    }

    /// <summary>
    /// Pairs a quest key with its probability and converts the override values. The validation in
    /// that conversion means a bad override throws from inside this initializer.
    /// </summary>
    public static AINpcGroupQuestCreateInfoSingle Convert(JsonAINpcGroupQuestCreateInfoSingle j)
    {
        AINpcGroupQuestCreateInfoSingle aINpcGroupQuestCreateInfoSingle = new AINpcGroupQuestCreateInfoSingle
        {
            KeyQuest = j.KeyQuest,
            Probability = j.Probability,
            AINpcGroupQuestOverrideValues = Convert(j.AINpcGroupQuestOverrideValues)
        };

        return aINpcGroupQuestCreateInfoSingle;
    }

    /// <summary>
    /// Copies the override values and then validates them. Item IDs and counts form parallel lists
    /// whose lengths must match, and task and reward IDs must name resource items that exist. Quest
    /// item IDs get only the length check, not the item lookup.
    /// </summary>
    public static AINpcGroupQuestOverrideValues Convert(JsonAINpcGroupQuestOverrideValues j)
    {
        AINpcGroupQuestOverrideValues aINpcGroupQuestOverrideValues = new AINpcGroupQuestOverrideValues
        {
            Difficulty = j.Difficulty,
            Time = j.Time,
            CurrencyCount = j.CurrencyCount,
            QuestItemIDs = j.QuestItemIDs,
            QuestItemCounts = j.QuestItemCounts,
            TaskItemIDs = j.TaskItemIDs,
            TaskItemCounts = j.TaskItemCounts,
            RewardItemIDs = j.RewardItemIDs,
            RewardItemCounts = j.RewardItemCounts,

            AIQuestNestEquipmentPoints = j.AIQuestNestEquipmentPoints,
            AIQuestNestHealth = j.AIQuestNestHealth,
        };
        // Example: three QuestItemIDs with two QuestItemCounts throws here. Each pair is checked
        // in turn (quest, then task, then reward), so only the first mismatch is reported.
        if (aINpcGroupQuestOverrideValues.QuestItemIDs.Count != aINpcGroupQuestOverrideValues.QuestItemCounts.Count)
        {
            throw new Exception("AIQuestItems: QuestItemIDs != QuestItemCounts");
        }
        if (aINpcGroupQuestOverrideValues.TaskItemIDs.Count != aINpcGroupQuestOverrideValues.TaskItemCounts.Count)
        {
            throw new Exception("AIQuestItems: TaskItemIDs != TaskItemCounts");
        }
        if (aINpcGroupQuestOverrideValues.RewardItemIDs.Count != aINpcGroupQuestOverrideValues.RewardItemCounts.Count)
        {
            throw new Exception("AIQuestItems: RewardItemIDs != RewardItemCounts");
        }

        // Each task item ID must resolve to an ItemResource in ItemDataBase, so resource items
        // have to be loaded before this runs. The exception message names the first ID that fails.
        foreach (var twater in aINpcGroupQuestOverrideValues.TaskItemIDs)
        {
            if (ItemDataBase.GetItemByID<ItemResource>(twater) == null)
            {
                throw new Exception("AIQuestItems: TaskItemInvalid " + twater);
            }
        }
        // The same lookup is applied to reward IDs, and the first one that fails is named in the
        // message.
        foreach (var twater in aINpcGroupQuestOverrideValues.RewardItemIDs)
        {
            if (ItemDataBase.GetItemByID<ItemResource>(twater) == null)
            {
                throw new Exception("AIQuestItems: RewardItemInvalid " + twater);
            }
        }
        return aINpcGroupQuestOverrideValues;
    }

    /// <summary>
    /// Loads every quest definition, converts it and registers it with AIQuestManager, logging each
    /// one by its key.
    /// </summary>
    private static void LoadJsonAIQuests()
    {
        string path = CreatePath(LOC_AIQUESTS);
        var jc = LoadT<JsonAIQuestInfoContainer>(path);

        foreach (var twater in jc.AIQuestInfos)
        {
            AIQuestInfo aIObjectiveInfo = Convert(twater);
            AIQuestManager.LoadFromItemLoader(aIObjectiveInfo);
            Log.Writeln("Loaded AIQuestInfo: " + aIObjectiveInfo.KeyThis);
        }
    }

    /// <summary>
    /// Maps QuestType and RewardType from their keys. It converts all four type-specific
    /// sub-records whatever QuestType is chosen, so the JSON has to supply each of them. Type items
    /// and reward items are converted afterwards, in JSON order.
    /// </summary>
    public static AIQuestInfo Convert(JsonAIQuestInfo j)
    {
        AIQuestInfo aIQuestInfo = new AIQuestInfo
        {
            KeyThis = j.KeyThis,
            TitleKey = j.TitleKey,
            HintKey = j.HintKey,
            DescriptionKeys = j.DescriptionKeys,
            Difficulty = j.Difficulty,
            Time = j.Time,
            AIQuestMPInfo = Convert(j.AIQuestMPInfo),
            QuestType = AIQuestManager.GetQuestTypeOfKey(j.QuestType),
            ItemRange = j.ItemRange,
            AIQuestInfoTypeQuestItemNest = Convert(j.AIQuestInfoTypeQuestItemNest),
            AIQuestInfoTypeGiveCreatureCorpse = Convert(j.AIQuestInfoTypeGiveCreatureCorpse),
            AIQuestInfoTypeTriggerEvent = Convert(j.AIQuestInfoTypeTriggerEvent),
            AIQuestInfoTypeTerrainJob = Convert(j.AIQuestInfoTypeTerrainJob),
            RewardType = AIQuestManager.GetRewardTypeOfKey(j.RewardType),
            CurrencyCount = j.CurrencyCount,

        };
        foreach (var twater in j.AIQuestInfoTypeItems)
        {
            aIQuestInfo.AIQuestInfoTypeItems.Add(Convert(twater));
        }
        foreach (var twater in j.AIQuestInfoRewardItems)
        {
            aIQuestInfo.AIQuestInfoRewardItems.Add(Convert(twater));
        }

        return aIQuestInfo;
    }
    /// <summary>
    /// Copies the multiplayer flag and the two factor collections as given.
    /// </summary>
    public static AIQuestMPInfo Convert(JsonAIQuestMPInfo j)
    {
        AIQuestMPInfo aIQuestMPInfo = new AIQuestMPInfo()
        {
            IsMPQuest = j.IsMPQuest,
            EquipmentPointFactors = j.EquipmentPointFactors,
            RewardCurrencyFactors = j.RewardCurrencyFactors
        };
        return aIQuestMPInfo;
    }

    /// <summary>
    /// Plain copy of item ID, count and probability for a quest type item. The ID is not checked
    /// against the item database here.
    /// </summary>
    public static AIQuestInfoTypeItem Convert(JsonAIQuestInfoTypeItem j)
    {
        AIQuestInfoTypeItem aIQuestInfoTypeItem = new AIQuestInfoTypeItem
        {
            ItemID = j.ItemID,
            Count = j.Count,
            Probability = j.Probability
        };
        return aIQuestInfoTypeItem;
    }

    /// <summary>
    /// Copies the nest settings: quest item, equipment points, nest health, the nest and creature
    /// IDs, the rage-attack event ID and the spawn collections. None of these values is validated
    /// at this point.
    /// </summary>
    public static AIQuestInfoTypeQuestItemNest Convert(JsonAIQuestInfoTypeQuestItemNest j)
    {
        AIQuestInfoTypeQuestItemNest aIQuestInfoTypeQuestItemNest = new AIQuestInfoTypeQuestItemNest
        {
            QuestItemID = j.QuestItemID,
            QuestItemCount = j.QuestItemCount,
            EquipmentPoints = j.EquipmentPoints,

            MaxHealthNest = j.MaxHealthNest,

            AnimalQuestKey = j.AnimalQuestKey,
            ItemNestID = j.ItemNestID,

            ItemCreatureID = j.ItemCreatureID,
            ItemCreatureIDsSpawn = j.ItemCreatureIDsSpawn,

            AIEventItemIDRageAttack = j.AIEventItemIDRageAttack,

            ItemCreaturesProbabilities = j.ItemCreaturesProbabilities,
            ItemCreaturesStartWaitTimes = j.ItemCreaturesStartWaitTimes,
            ItemCreatureMaxUnits = j.ItemCreatureMaxUnits,


        };
        return aIQuestInfoTypeQuestItemNest;
    }

    /// <summary>
    /// Copies the allowed creatures collection as it is.
    /// </summary>
    public static AIQuestInfoTypeGiveCreatureCorpse Convert(JsonAIQuestInfoTypeGiveCreatureCorpse j)
    {
        AIQuestInfoTypeGiveCreatureCorpse aIQuestInfoTypeGiveCreatureCorpse = new AIQuestInfoTypeGiveCreatureCorpse
        {
            AllowedCreatures = j.AllowedCreatures,
        };
        return aIQuestInfoTypeGiveCreatureCorpse;
    }

    /// <summary>
    /// Copies the event item IDs as they are.
    /// </summary>
    public static AIQuestInfoTypeTriggerEvent Convert(JsonAIQuestInfoTypeTriggerEvent j)
    {
        AIQuestInfoTypeTriggerEvent aIQuestInfoTypeTriggerEvent = new AIQuestInfoTypeTriggerEvent
        {
            ItemEventIDs = j.ItemEventIDs,
        };
        return aIQuestInfoTypeTriggerEvent;
    }

    /// <summary>
    /// The input object is not read, and an empty instance is returned.
    /// </summary>
    public static AIQuestInfoTypeTerrainJob Convert(JsonAIQuestInfoTypeTerrainJob j)
    {
        AIQuestInfoTypeTerrainJob aIQuestInfoTypeTerrainJob = new AIQuestInfoTypeTerrainJob
        {
        };
        return aIQuestInfoTypeTerrainJob;
    }

    /// <summary>
    /// Plain copy of item ID, count and probability for a reward item, with no lookup.
    /// </summary>
    public static AIQuestInfoRewardItem Convert(JsonAIQuestInfoRewardItem j)
    {
        AIQuestInfoRewardItem aIQuestInfoRewardItem = new AIQuestInfoRewardItem
        {
            ItemID = j.ItemID,
            Count = j.Count,
            Probability = j.Probability
        };
        return aIQuestInfoRewardItem;
    }

    /// <summary>
    /// Loads item trade prices and registers each with AITradeManager. Entries have no KeyThis, so
    /// the log names each one by its ItemID.
    /// </summary>
    private static void LoadJsonAITradesPrices()
    {
        string path = CreatePath(LOC_AITRADES_PRICES);
        var jc = LoadT<JsonAITradePriceInfoContainer>(path);

        foreach (var twater in jc.AITradePriceInfos)
        {
            AITradePriceInfo aITradePriceInfo = Convert(twater);
            AITradeManager.LoadFromItemLoader(aITradePriceInfo);
            Log.Writeln("Loaded AITradePriceInfo: " + aITradePriceInfo.ItemID);
        }
    }

    public static AITradePriceInfo Convert(JsonAITradePriceInfo j)
    {
        AITradePriceInfo aITradePriceInfo = new AITradePriceInfo
        {
            ItemID = j.ItemID,
            Price = j.Price,

        };
        return aITradePriceInfo;
    }

    /// <summary>
    /// Loads the direct-trade definitions, converts each one and registers it with AITradeManager,
    /// logging by key.
    /// </summary>
    private static void LoadJsonAITradesDirect()
    {
        string path = CreatePath(LOC_AITRADES_DIRECT);
        var jc = LoadT<JsonAITradeDirectInfoContainer>(path);

        foreach (var twater in jc.AITradeDirectInfos)
        {
            AITradeDirect.AITradeDirectInfo aITradeDirectInfo = Convert(twater);

            AITradeManager.LoadFromItemLoader(aITradeDirectInfo);
            Log.Writeln("Loaded AITradeDirect: " + aITradeDirectInfo.KeyThis);
        }
    }

    /// <summary>
    /// Copies price modifiers, currency settings, item settings and colonist generation. Several
    /// JSON names differ from their targets: MiCount becomes MinCount, MaCount becomes MaxCount,
    /// Probabs becomes Probabilities and GenerateColonists becomes IsGenerateColonists.
    /// </summary>
    public static AITradeDirect.AITradeDirectInfo Convert(JsonAITradeDirectInfo j)
    {
        AITradeDirect.AITradeDirectInfo aITradeDirectInfo = new AITradeDirect.AITradeDirectInfo
        {
            KeyThis = j.KeyThis,

            StartPriceModYou = j.StartPriceModYou,
            StartPriceModTrader = j.StartPriceModTrader,

            StartPriceInfluenceYou = j.StartPriceInfluenceYou,
            StartPriceInfluenceTrader = j.StartPriceInfluenceTrader,

            CurrencyCount_Start_Step_Steps = j.CurrencyCount_Start_Step_Steps,
            CurrencyDropWhenKilled = j.CurrencyDropWhenKilled,
            MaxCurrencyWhenKilled = j.MaxCurrencyWhenKilled,
            CurrencyCrimesFactor = j.CurrencyCrimesFactor,

            ItemIDs = j.ItemIDs,
            Allowed = j.Allowed,
            MinCount = j.MiCount,
            MaxCount = j.MaCount,
            Probabilities = j.Probabs,

            IsGenerateColonists = j.GenerateColonists,
            ColonistsCount = j.ColonistsCount,
        };
        return aITradeDirectInfo;
    }

    /// <summary>
    /// Loads barter containers. Unlike the other trade loaders, it registers them through
    /// AITradeManager.LoadBarterInfo.
    /// </summary>
    private static void LoadJsonAITradesBarter()
    {
        string path = CreatePath(LOC_AITRADES_BARTER);
        var jc = LoadT<JsonAITradeBarterInfoContainers>(path);

        foreach (var twater in jc.AITradeBarterInfoContainers)
        {
            AITradeBarter.AITradeBarterInfoContainer aITradeBarterInfoContainer = Convert(twater);

            AITradeManager.LoadBarterInfo(aITradeBarterInfoContainer);
            Log.Writeln("Loaded AITradeBarter: " + aITradeBarterInfoContainer.KeyThis);
        }
    }

    /// <summary>
    /// For each barter info, builds an action collection keyed by ID, two item-info collections
    /// keyed by ID (target and interactor) and a list of random items. Tech keys on actions and on
    /// random items are checked as they are read. The infos are appended in JSON order.
    /// </summary>
    public static AITradeBarter.AITradeBarterInfoContainer Convert(JsonAITradeBarterInfoContainer j)
    {
        AITradeBarter.AITradeBarterInfoContainer aITradeBarterInfoContainer = new AITradeBarter.AITradeBarterInfoContainer
        {
            KeyThis = j.KeyThis,
        };
        foreach (var twater in j.AITradeBarterInfos)
        {
            // Only MaxTiers is copied directly, and the collections are filled by the loops that
            // follow.
            AITradeBarter.AITradeBarterInfo aITradeBarterInfo = new AITradeBarter.AITradeBarterInfo
            {

                MaxTiers = twater.MaxTiers
            };
            foreach (var tact in twater.AITradeBarterActions)
            {
                AITradeBarter.AITradeBarterAction aITradeBarterAction = new AITradeBarter.AITradeBarterAction
                {
                    ID = tact.ID,
                    IDAdd = tact.IDAdd,
                    IDRemove = tact.IDRemove,
                    CountRange = tact.CountRange,
                    ActionValue = tact.ActionValue,

                    AITechKeys = tact.AITechKeys,
                };
                // The label only tells you where a bad key came from. For a container "Trader" and
                // action ID 3 it reads "Trader 3 barter". The check runs before the action is
                // stored.
                AIPlayerManager.CheckAITechKeyExisting(aITradeBarterAction.AITechKeys, aITradeBarterInfoContainer.KeyThis + " " + aITradeBarterAction.ID + " barter");
                aITradeBarterInfo.AITradeBarterActions.Add(aITradeBarterAction.ID, aITradeBarterAction);
            }
            // The JSON section AIEventItemBarterInfoGetTarget fills
            // AITradeItemBarterInfoGetTarget. Each item info converts its structs through the
            // AITradeBarterItemStructX overload.
            foreach (var titeminfo in twater.AIEventItemBarterInfoGetTarget)
            {
                AITradeBarter.AITradeBarterItemInfo aITradeBarterItemInfo = new AITradeBarter.AITradeBarterItemInfo
                {
                    ID = titeminfo.ID
                };
                foreach (var titemstruct in titeminfo.AITradeBarterItemStructs)
                {
                    aITradeBarterItemInfo.AITradeBarterItemStructs.Add(
                        Convert(titemstruct)
                    );
                }
                aITradeBarterInfo.AITradeItemBarterInfoGetTarget.Add(aITradeBarterItemInfo.ID, aITradeBarterItemInfo);
            }
            // Built the same way as the target side, but stored in the interactor collection.
            foreach (var titeminfo in twater.AIEventItemBarterInfoGetInteractor)
            {
                AITradeBarter.AITradeBarterItemInfo aITradeBarterItemInfo = new AITradeBarter.AITradeBarterItemInfo
                {
                    ID = titeminfo.ID
                };
                foreach (var titemstruct in titeminfo.AITradeBarterItemStructs)
                {
                    aITradeBarterItemInfo.AITradeBarterItemStructs.Add(
                       Convert(titemstruct)
                   );
                }
                aITradeBarterInfo.AITradeItemBarterInfoGetInteractor.Add(aITradeBarterItemInfo.ID, aITradeBarterItemInfo);
            }
            // Random items are kept in a list, not a keyed collection. Their label ends in "barter
            // random", which tells their errors apart from action errors.
            foreach (var titeminfo in twater.AITradeBarterRandomItemInfos)
            {
                AITradeBarter.AITradeBarterRandomItemInfo aITradeBarterRandomItemInfo = new AITradeBarter.AITradeBarterRandomItemInfo
                {
                    ItemID = titeminfo.ItemID,
                    Counts = titeminfo.Counts,

                    AITechKeys = titeminfo.AITechKeys,
                };
                AIPlayerManager.CheckAITechKeyExisting(aITradeBarterRandomItemInfo.AITechKeys, aITradeBarterInfoContainer.KeyThis + " " + aITradeBarterRandomItemInfo.ItemID + " barter random");
                aITradeBarterInfo.AITradeBarterRandomItemInfos.Add(
                    aITradeBarterRandomItemInfo
                );
            }
            aITradeBarterInfoContainer.AITradeBarterInfos.Add(aITradeBarterInfo);
        }
        return aITradeBarterInfoContainer;
    }

    /// <summary>
    /// Plain copy of the item struct fields, including RequiredCharsim and PSIItemUnit under those
    /// exact names.
    /// </summary>
    public static AITradeBarter.AITradeBarterItemStructX Convert(JsonAITradeBarterItemStructX j)
    {
        AITradeBarter.AITradeBarterItemStructX aITradeBarterItemStructX = new AITradeBarter.AITradeBarterItemStructX()
        {
            ID = j.ID,
            Probability = j.Probability,
            SkillValue = j.SkillValue,

            RequiredCharsim = j.RequiredCharsim,
            PSIItemUnit = j.PSIItemUnit,
        };
        return aITradeBarterItemStructX;
    }

    /// <summary>
    /// Loads end-event defend containers. The log line is written before registration, so if
    /// LoadFromItemLoader fails, the last logged key is the entry that failed.
    /// </summary>
    private static void LoadJsonAIEndEvents()
    {
        string path = CreatePath(LOC_AIENDEVENTS);
        var jc = LoadT<JsonAIEndEventDefendInfoMainContainer>(path);

        foreach (var twater in jc.AIEndEventDefendInfoContainers)
        {
            AIEndEventManager.AIEndEventDefendInfoContainer aIEndEventDefendInfoContainer = Convert(twater);

            Log.Writeln("Loaded AIEndEvent: " + aIEndEventDefendInfoContainer.KeyThis);

            AIEndEventManager.LoadFromItemLoader(aIEndEventDefendInfoContainer);
        }
    }

    /// <summary>
    /// Copies the key and converts each defend info in JSON order.
    /// </summary>
    public static AIEndEventManager.AIEndEventDefendInfoContainer Convert(JsonAIEndEventDefendInfoContainer j)
    {
        AIEndEventManager.AIEndEventDefendInfoContainer aIEndEventDefendInfoContainer = new AIEndEventManager.AIEndEventDefendInfoContainer
        {
            KeyThis = j.KeyThis,
        };
        foreach (var twater in j.AIEndEventDefendInfos)
        {
            aIEndEventDefendInfoContainer.AIEndEventDefendInfos.Add(
                Convert(twater));
        }
        return aIEndEventDefendInfoContainer;
    }

    /// <summary>
    /// Plain copy of the type, target, spawn position, timing, AI container reference, count,
    /// equipment points and prepare time, with no validation.
    /// </summary>
    public static AIEndEventManager.AIEndEventDefendInfo Convert(JsonAIEndEventDefendInfo j)
    {
        AIEndEventManager.AIEndEventDefendInfo aIEndEventDefendInfo = new AIEndEventManager.AIEndEventDefendInfo
        {
            Type = j.Type,
            Target = j.Target,
            SpawnPositionType = j.SpawnPositionType,
            TimeOffSet = j.TimeOffSet,
            AIInfoContainerKey = j.AIInfoContainerKey,
            AIInfoContainerIndex = j.AIInfoContainerIndex,
            Count = j.Count,
            EquipmentPoints = j.EquipmentPoints,
            TimePrepare = j.TimePrepare
        };
        return aIEndEventDefendInfo;
    }

    /// <summary>
    /// Loads AI events. It resolves localized text through LanguageManager, loads the sprite and
    /// maps key strings to types, then fills the sub-info objects on the new ItemAIEvent and
    /// registers it with AIEventManager.
    /// </summary>
    private static void LoadJsonAIEvents()
    {
        string path = CreatePath(LOC_AIEVENTS);
        var jc = LoadT<JsonAIEventsContainer>(path);

        foreach (var twater in jc.JsonAIEvents)
        {
            // Hint is left null when the JSON hint is empty or missing, instead of being looked
            // up. Every other text field is always passed to LanguageManager.GetEntry.
            ItemAIEvent aIEvent = new ItemAIEvent
            {
                ID = twater.ID,
                Title = LanguageManager.GetEntry(twater.Title),
                Description = LanguageManager.GetEntry(twater.Description),
                Description2 = LanguageManager.GetEntry(twater.Description2),
                Hint = (string.IsNullOrEmpty(twater.Hint)) ? null : LanguageManager.GetEntry(twater.Hint),
                Sprite = LoadSprite(twater.Sprite, false),

                MinTime = twater.MinTime,

                ColorType = AIEventManager.GetAIEventColorTypeKey(twater.ColorType),

                ItemAIEventAnswerOptionSection = JsonItemAIEvents.Convert(twater.JsonItemAIEventAnswerOptionSection),

                IsStopTimeOnStartSP = twater.IsStopTimeOnStartSP,
                IsNotOpeningOnClick = twater.IsNotOpeningOnClick,
            };

            // These assignments write into sub-info objects that ItemAIEvent itself provides,
            // since none is created here. A null sub-info would throw at the first assignment into
            // it.
            aIEvent.AIEventSpawnRequirementInfo.MinNpcCount = twater.AIEventSpawnRequirementInfo.MinNpcCount;

            // The trigger event type is taken from the JSON field EventTypePlayer and mapped
            // through AIETAIPlayerController.
            aIEvent.AIEventTriggerInfo.EventType = AIETAIPlayerController.GetEventTypeOfKey(twater.AIEventTriggerInfo.EventTypePlayer);
            aIEvent.AIEventTriggerInfo.Probability = twater.AIEventTriggerInfo.Probability;
            aIEvent.AIEventTriggerInfo.ProbabilityMultiplier = twater.AIEventTriggerInfo.ProbabilityMultiplier;
            aIEvent.AIEventTriggerInfo.AITechKey = twater.AIEventTriggerInfo.AITechKey;
            aIEvent.AIEventTriggerInfo.IsTriggerDirectAttack = twater.AIEventTriggerInfo.IsTriggerDirectAttack;
            aIEvent.AIEventTriggerInfo.IsNotUpdatingSchedule = twater.AIEventTriggerInfo.IsNotUpdatingSchedule;
            aIEvent.AIEventTriggerInfo.IsLockedByDemo = twater.AIEventTriggerInfo.IsLockedByDemo;

            aIEvent.AIEventColonistInfo.IsSetColonistsWeaponsArmed = twater.AIEventColonistInfo.IsSetColonistsWeaponsArmed;

            // Unlike the neighbouring sub-infos, which are filled one field at a time, the
            // lightning strike info is replaced as a whole by the object that the converter
            // returns.
            aIEvent.AIEventLightningStrikeInfo = JsonItemAIEvents.JsonItemAIEvent.Convert(twater.AIEventLightningStrikeInfo);

            aIEvent.AIEventCreateGroupInfo.GroupKey = twater.AIEventCreateGroupInfo.GroupKey;

            aIEvent.AIEventConsumeInfo.RelatedSE = twater.AIEventConsumeInfo.RelatedSE;
            aIEvent.AIEventConsumeInfo.TreshHold = twater.AIEventConsumeInfo.TreshHold;

            aIEvent.AIEventMoodInfo.MoodIDsSuccessPlayer = twater.AIEventMoodInfo.MoodIDsSuccessPlayer;

            aIEvent.AIEventDifficultyInfo.IsBlockedByPeaceTime = twater.AIEventDifficultyInfo.IsBlockedByPeaceTime;

            // The end event info is replaced as a whole in the same way.
            aIEvent.AIEventEndEventInfo = JsonItemAIEvents.JsonItemAIEvent.Convert(twater.AIEventEndEventInfo);

            AIEventManager.LoadItemAIEventFromLoad(aIEvent);
            // The log shows the localized title, not its language key, followed by the ID.
            Log.Writeln("Loaded AIEvent: " + aIEvent.Title + " " + aIEvent.ID);
        }
    }

    /// <summary>
    /// Reads the UI sprite file and passes three lists of key and sprite pairs to their registries:
    /// food types and butcher types go to ItemFoodManager, and item types go to ItemFunctions.
    /// </summary>
    private static void LoadJsonUI()
    {
        string path = CreatePath(LOC_UI);
        var jc = LoadT<JsonUIFoodContainer>(path);

        foreach (var twater in jc.JsonUIFoodTypeSprites)
        {
            ItemFoodManager.LoadBackFoodItems(twater.Key, LoadSprite(twater.Sprite, false));
        }
        foreach (var twater in jc.JsonUIButcherTypeSprites)
        {
            ItemFoodManager.LoadBackButcherItems(twater.Key, LoadSprite(twater.Sprite, false));
        }
        foreach (var twater in jc.JsonUIItemTypeSprites)
        {
            ItemFunctions.LoadBackItemTypes(twater.Key, LoadSprite(twater.Sprite, false));
        }
    }

    /// <summary>
    /// Reads the weather file and leaves the conversion to LoadWeathersContainer. That split lets
    /// an already-deserialized container be loaded without going through the file.
    /// </summary>
    private static void LoadWeathers()
    {
        string path = CreatePath(LOC_WEATHER);
        var jc = LoadT<JsonWeathersContainer>(path);

        LoadWeathersContainer(jc);
    }

    private static void LoadWeathersContainer(JsonWeathersContainer jc)
    {
        foreach (var twater in jc.JsonWeathers)
        {
            // Localizes the title and loads the sprite, the prefab and the panel colour. TimeSpan
            // is copied unchanged.
            ItemWeather itemWeather = new ItemWeather
            {
                ID = twater.ID,

                Title = LanguageManager.GetEntry(twater.Title),
                Sprite = LoadSprite(twater.Sprite, false),
                PrefabWeather = LoadPrefab(twater.PrefabWeather),
                ColorPanel = LoadColor(twater.ColorPanel),
                TimeSpan = twater.TimeSpan,
            };
            // The Weather component is read from the prefab asset itself, not from an instance. In
            // Unity, GetComponent returns null when the prefab's root has no Weather.
            itemWeather.Weather = itemWeather.PrefabWeather.GetComponent<Weather>();

            // Registration happens only after the Weather component is set, so WeatherManager
            // receives a complete item.
            WeatherManager.LoadWeatherFromInit(itemWeather);
            Log.Writeln("Loaded Weather: " + itemWeather.Title + " " + itemWeather.ID);
        }
    }
}
