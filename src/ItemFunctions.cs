/*
 * Static helpers for items. Resource-type keys are parsed into an enum and turned into localized
 * names, and `LoadBackItemTypes` fills a per-type icon table that `GetBackItemTypes` reads. Each
 * item unit's status stores a related controller as a type byte plus an ID. A container's
 * transport type is toggled locally and queued as a network state update. The receiving side
 * applies that value, and the server finishes the jobs of NPCs locked to a now-forbidden
 * container. Type predicates classify `Item` subclasses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ItemFunctions
{
    public enum ITEM_RESOURCE_TYPE { NULL, RESOURCE, MATERIAL, FOOD, WEAPON, AMMO, SPECIAL, CORPSE, QUEST }
    public enum ITEM_RELATEDCONTROLLER_TYPE { NULL, CREATURE, AIQUEST_CONTROLLER, AIQUEST_ITEM }
    public enum ITEM_TRANSPORT_TYPE { DEFAULT, FORBIDDEN, PRIORITY }

    /// <summary>
    /// Keys are parsed enum values, so every icon loaded under an unrecognized key lands on NULL.
    /// </summary>
    private static Dictionary<ITEM_RESOURCE_TYPE, Sprite> ItemResourceTypeIconsBack = new Dictionary<ITEM_RESOURCE_TYPE, Sprite>();

    public static ITEM_RESOURCE_TYPE GetItemResourceTypeFromKey(string key)
    {
        try
        {
            // The key is upper-cased first, so "food" and "Food" both give FOOD.
            return (ITEM_RESOURCE_TYPE)Enum.Parse(typeof(ITEM_RESOURCE_TYPE), key.ToUpper());
        }
        catch
        {
            // Any parse failure gives NULL, including a null key, which throws inside `ToUpper`
            // before `Enum.Parse` runs.
            return ITEM_RESOURCE_TYPE.NULL;
        }
    }

    public static string GetItemResourceTypeName(ITEM_RESOURCE_TYPE i)
    {
        // The entry key is built from the lower-cased enum name, for example FOOD gives
        // "ui_ingame_resource_type_food".
        return LanguageManager.GetEntry("ui_ingame_resource_type_" + i.ToString().ToLower());
    }

    public static string GetItemResourceTypeNameSpecial(ITEM_RESOURCE_TYPE i, bool isSpecial)
    {
        // Only corpses get a suffix: `isSpecial` picks the decomposing entry and false picks the
        // fresh one, giving "name (state)".
        if (i == ITEM_RESOURCE_TYPE.CORPSE)
        {
            return LanguageManager.GetEntry("ui_ingame_resource_type_" + i.ToString().ToLower())
                + " (" + LanguageManager.GetEntry(isSpecial ? "ui_ingame_resource_special_corpse_end_decomposing" : "ui_ingame_resource_special_corpse_end_fresh") + ")";
        }

        return LanguageManager.GetEntry("ui_ingame_resource_type_" + i.ToString().ToLower());
    }

    public static void LoadBackItemTypes(string key, Sprite sprite)
    {
        // `Dictionary.Add` throws `ArgumentException` on a repeated type, and two unknown keys
        // both parse to NULL, so the second of them throws.
        ItemResourceTypeIconsBack.Add(
            GetItemResourceTypeFromKey(key),
            sprite);
    }

    public static Sprite GetBackItemTypes(ITEM_RESOURCE_TYPE itemResourceType)
    {
        // A type with no loaded icon returns null, so callers must handle a missing sprite.
        if (!ItemResourceTypeIconsBack.ContainsKey(itemResourceType))
        {
            return null;
        }

        return ItemResourceTypeIconsBack[itemResourceType];
    }

    public static void LinkReleationType(ref ItemUnitResource itemUnit, ITEM_RELATEDCONTROLLER_TYPE type, object referencedObject)
    {
        // NULL returns early and leaves any earlier link on the status untouched.
        if (type == ITEM_RELATEDCONTROLLER_TYPE.NULL)
        {
            return;
        }

        if (type == ITEM_RELATEDCONTROLLER_TYPE.CREATURE)
        {
            // The type byte is written before the cast, so if `referencedObject` is not a
            // `Creature` the cast yields null and `.NTIdentity` throws with the type already
            // changed.
            itemUnit.Status.RelatedControllerType = (byte)type;

            var creature = referencedObject as Creature;
            itemUnit.Status.RelatedControllerTypeID = creature.NTIdentity.ID;
            return;
        }
        else if (type == ITEM_RELATEDCONTROLLER_TYPE.AIQUEST_CONTROLLER)
        {
            // The same rule holds here: `referencedObject` must be an `AIQuestController`, or the
            // ID read throws after the type is set.
            itemUnit.Status.RelatedControllerType = (byte)type;

            var aiQuestController = referencedObject as AIQuestController;
            itemUnit.Status.RelatedControllerTypeID = aiQuestController.ID;
            return;
        }
        else if (type == ITEM_RELATEDCONTROLLER_TYPE.AIQUEST_ITEM)
        {
            // `referencedObject` must be an `AIQuestItemIconLink`, or the ID read throws after the
            // type is set.
            itemUnit.Status.RelatedControllerType = (byte)type;

            var aiQuestItemIconLink = referencedObject as AIQuestItemIconLink;
            itemUnit.Status.RelatedControllerTypeID = aiQuestItemIconLink.ID;
            return;
        }
    }

    public static bool IsRelatedItem(ItemUnitResource itemUnit)
    {
        // Any non-NULL type byte counts as related, whatever the stored ID is.
        return !(itemUnit.Status.RelatedControllerType == (byte)ITEM_RELATEDCONTROLLER_TYPE.NULL);
    }

    public static bool IsItemUnitAIQuestItem(ItemUnitResource itemUnit)
    {
        if (itemUnit.Status.RelatedControllerType == (byte)ITEM_RELATEDCONTROLLER_TYPE.AIQUEST_ITEM)
        {
            return true;
        }

        return false;
    }

    public static int GetAIQuestItemAIPlayerID(ItemUnitResource itemUnit)
    {
        // The stored ID is looked up as an icon link without checking the type byte, so callers
        // should first confirm `IsItemUnitAIQuestItem`.
        var aiQuestItemIconLink = AIQuestManager.GetAIQuestItemIconLinkByID(itemUnit.Status.RelatedControllerTypeID);
        Log.Writeln("A " + aiQuestItemIconLink);
        if (aiQuestItemIconLink != null)
        {
            if (aiQuestItemIconLink.AIQuestController != null)
            {
                Log.Writeln("A2 " + aiQuestItemIconLink.AIQuestController.GetMainQuestTaker());
                return aiQuestItemIconLink.AIQuestController.GetMainQuestTaker();
            }
        }

        // -1 means either the link or its controller was not found.
        return -1;
    }

    public static void NTChangeItemContainerTransportTypeForbidClient(ItemContainer itemContainer, ITEM_TRANSPORT_TYPE typeValue)
    {
        // The stored byte is cast straight to the enum, so the comparisons below assume it holds
        // one of the three values.
        var currentSet = (ITEM_TRANSPORT_TYPE)itemContainer.ItemSlot.ItemUnit.Status.TransportType;

        var setValue = ITEM_TRANSPORT_TYPE.DEFAULT;

        // Requesting the current mode switches it back to DEFAULT; any other request sets that
        // mode. For example, PRIORITY over FORBIDDEN gives PRIORITY, and PRIORITY over PRIORITY
        // gives DEFAULT. Requesting DEFAULT always gives DEFAULT.
        if (typeValue == ITEM_TRANSPORT_TYPE.FORBIDDEN)
        {
            if (currentSet == typeValue)
            {
                setValue = ITEM_TRANSPORT_TYPE.DEFAULT;
            }
            else
            {
                setValue = ITEM_TRANSPORT_TYPE.FORBIDDEN;
            }
        }
        else if (typeValue == ITEM_TRANSPORT_TYPE.PRIORITY)
        {
            if (currentSet == typeValue)
            {
                setValue = ITEM_TRANSPORT_TYPE.DEFAULT;
            }
            else
            {
                setValue = ITEM_TRANSPORT_TYPE.PRIORITY;
            }
        }

        // The local status is written before the message is built, so the update carries the value
        // just set.
        itemContainer.ItemSlot.ItemUnit.Status.TransportType = (byte)setValue;

        var newState = new NTS_StateUpdateItemContainerTransportType()
        {
            NTIdentityIDItemContainer = itemContainer.NTIdentity.ID,
            Type = itemContainer.ItemSlot.ItemUnit.Status.TransportType
        };

        // The update is queued under the container's identity ID, which the receiver uses to find
        // the container again.
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerItemContainerTransportType.AddStateUpdate(itemContainer.NTIdentity.ID, newState);

        itemContainer.UpdateUI();
    }

    /// <summary>
    /// The receiver copies the sent value as it is, without toggling; an unknown container ID is
    /// ignored.
    /// </summary>
    public static void NTChangeItemContainerTransportTypeForbid(NTS_StateUpdateItemContainerTransportType nts)
    {
        var itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentityIDItemContainer);
        if (itemContainer == null)
        {
            return;
        }

        itemContainer.ItemSlot.ItemUnit.Status.TransportType = nts.Type;

        itemContainer.UpdateUI();
    }

    public static void NTChangeItemContainerJobCheckServer(NTS_StateUpdateItemContainerTransportType nts)
    {
        var itemContainer = NTIdentityManager.GetObjectAs<ItemContainer>(nts.NTIdentityIDItemContainer);
        if (itemContainer == null)
        {
            return;
        }

        var setValue = (ITEM_TRANSPORT_TYPE)itemContainer.ItemSlot.ItemUnit.Status.TransportType;
        // Only FORBIDDEN triggers any work; DEFAULT and PRIORITY containers are left alone.
        if (setValue == ITEM_TRANSPORT_TYPE.FORBIDDEN)
        {
            if (itemContainer.IsUsingMultiLock())
            {
                // The loop iterates a copy, so it is not disturbed if finishing a job changes
                // `ReferencedObjects`; entries that are not `Npc` are skipped.
                var fakelist = new List<object>(itemContainer.ItemContainerMultiLock.ReferencedObjects);

                foreach (var obj in fakelist)
                {
                    var npc = obj as Npc;
                    if (npc != null)
                    {
                        var itemContainerCollector = GetItemContainerCollectorOfJob(npc);
                        // An NPC whose consume job has a collector with `IsIgnoreForbid` keeps
                        // working on the forbidden container.
                        if (itemContainerCollector != null && itemContainerCollector.IsIgnoreForbid) { continue; }

                        NpcJobManager.FinishJobServer(npc, JobBase.JOB_FINISHREASON_FORBIDDEN);
                        continue;
                    }
                }
            }
            else
            {
                // Without a multi-lock, only the single locked object is checked, and only if it
                // is an `Npc`.
                var npc = itemContainer.GetLockedObject() as Npc;
                if (npc != null)
                {
                    var itemContainerCollector = GetItemContainerCollectorOfJob(npc);
                    if (itemContainerCollector != null && itemContainerCollector.IsIgnoreForbid) { return; }

                    NpcJobManager.FinishJobServer(npc, JobBase.JOB_FINISHREASON_FORBIDDEN);
                    return;
                } 
            }
        }

        return;
    }

    public static void TryReInitItemContainerTransporTypeUIMenus(ItemContainer itemContainer)
    {
        //Resource
        PlayerNpcController.TryReInitExistingCreatureS(itemContainer.ItemSlot.ItemUnit.ReferencedObject);

        //Container
        PlayerNpcController.TryReInitExistingItemContainerS(itemContainer);
    }

    private static ItemContainerCollector GetItemContainerCollectorOfJob(Npc npc)
    {
        // Only `CreatureJobConsume` jobs have a collector; any other job returns null, so a forbid
        // always finishes it.
        if (npc.NpcJobController.CurrentJob is CreatureJobConsume)
        {
            return ((CreatureJobConsume)npc.NpcJobController.CurrentJob).ItemContainerCollector;
        }

        return null;
    }

    public static void TryRemoveItemContainerPriority(ItemContainer itemContainer)
    {
        // A null container is allowed and does nothing.
        if (itemContainer == null)
        {
            return;
        }

        var setValue = (ITEM_TRANSPORT_TYPE)itemContainer.ItemSlot.ItemUnit.Status.TransportType;
        // Only PRIORITY is cleared, and only locally: unlike the toggle, no network state update
        // is queued here.
        if (setValue == ITEM_TRANSPORT_TYPE.PRIORITY)
        {
            itemContainer.ItemSlot.ItemUnit.Status.TransportType = (byte)ITEM_TRANSPORT_TYPE.DEFAULT;
            itemContainer.UpdateUI();
        }

        // Menus are re-initialized even when nothing changed.
        TryReInitItemContainerTransporTypeUIMenus(itemContainer);
    }

    //IsResource Check
    public static bool IsItemTypeResource(Item item)
    {
        // Medicine and rockets count as resources alongside normal resources.
        return (item is ItemResourceNormal || item is ItemMedicine || item is ItemRocket);
    }

    //IsCreature Check
    public static bool IsItemTypeCreature(Item item)
    {
        return item is ItemCreature;
    }

    //IsFood
    public static bool IsItemTypeFood(Item item)
    {
        return item is ItemConsumable;
    }

    //IsWeapon
    public static bool IsItemTypeWeapon(Item item)
    {
        return item is ItemEquipment;
    }
}
