using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Food, substance and butcher kinds, and what happens around eating: which food a colonist
/// picks first, the plate on the table, the substance in hand, and the pans a kitchen shows while
/// cooking. Keys from the json files map to the enums here; the UI sprites of the kinds are kept
/// by key when the ItemLoader hands them back.
/// </summary>
public class ItemFoodManager : MonoBehaviour
{
    public enum FOOD_TYPE { NULL, NOT_AUTO_CONSUME, MEAT, FISH, VEGETABLE, FRUIT, GRAIN, MEAL }
    public enum CONSUME_TYPE { NULL, EAT, DRINK, SMOKE }
    public enum BUTCHER_TYPE { NULL, ANIMAL, HUMAN, INSECT }

    /// <summary>
    /// The pan model a kitchen slot shows while its ingredient of FoodType is being cooked.
    /// </summary>
    [Serializable]
    public class FoodTypePan
    {
        public FOOD_TYPE FoodType;
        public GameObject Prefab;
    }

    [SerializeField]
    private GameObject prefabPanDefault;
    [SerializeField]
    private List<FoodTypePan> foodTypePans = new List<FoodTypePan>();

    private static Dictionary<FOOD_TYPE, Sprite> foodTypeSprites = new Dictionary<FOOD_TYPE, Sprite>();
    private static Dictionary<BUTCHER_TYPE, Sprite> butcherTypeSprites = new Dictionary<BUTCHER_TYPE, Sprite>();

    // The plate object spawned on a table for each eating creature.
    private static Dictionary<object, GameObject> foodOnTable = new Dictionary<object, GameObject>();

    #region Keys

    /// <summary>
    /// The key is upper-cased and parsed, so "meat" and "Meat" both give MEAT; unknown or missing
    /// keys give NULL.
    /// </summary>
    public static FOOD_TYPE GetFoodTypeFromKey(string key)
    {
        return ParseKey(key, FOOD_TYPE.NULL);
    }

    public static CONSUME_TYPE GetConsumeTypeFromKey(string key)
    {
        return ParseKey(key, CONSUME_TYPE.NULL);
    }

    public static BUTCHER_TYPE GetButcherTypeFromKey(string key)
    {
        return ParseKey(key, BUTCHER_TYPE.NULL);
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

    public static string GetNameOfFoodType(FOOD_TYPE foodType)
    {
        return LanguageManager.GetEntry("ui_ingame_food_type_" + foodType.ToString().ToLower());
    }

    /// <summary>
    /// Stores the UI sprite of a food type; a later sprite for the same type replaces the first.
    /// </summary>
    public static void LoadBackFoodItems(string key, Sprite sprite)
    {
        foodTypeSprites[GetFoodTypeFromKey(key)] = sprite;
    }

    public static void LoadBackButcherItems(string key, Sprite sprite)
    {
        butcherTypeSprites[GetButcherTypeFromKey(key)] = sprite;
    }

    /// <summary>
    /// Insects go for cooked meals lying in the colony.
    /// </summary>
    public static bool IsInsectTargetItem(FOOD_TYPE foodType)
    {
        return foodType == FOOD_TYPE.MEAL;
    }

    #endregion

    #region Choice

    /// <summary>
    /// The kinds of food the colony of this creature has lying around (auto-consume food only) of
    /// the meal levels its settings allow, best first: each gets PSIFood.CompareValueFoodSort = its
    /// consume value, doubled when cooked and quartered when it can poison, and the list is sorted
    /// by it from high to low. A new list each call.
    /// </summary>
    public static List<ItemFood> CreateSortedFoodItemList(Npc npc)
    {
        List<ItemFood> list = new List<ItemFood>(MainManager.ItemContainerManager.GetAllExistingFoodItemsWOAutoConsume(npc.NTIdentity.OwnerID));
        list.RemoveAll(x => !IsMealLevelAllowed(npc.NpcStatusController, x));
        foreach (ItemFood itemFood in list)
        {
            float value = itemFood.PSIConsume.ConsumeValue;
            if (!itemFood.PSIFood.IsRaw)
            {
                value *= 2f;
            }
            if (itemFood.PSIConsume.SEPoisoningInfos.Count > 0)
            {
                value *= 0.25f;
            }
            itemFood.PSIFood.CompareValueFoodSort = Mathf.RoundToInt(value);
        }
        list.Sort((a, b) => b.PSIFood.CompareValueFoodSort.CompareTo(a.PSIFood.CompareValueFoodSort));
        return list;
    }

    /// <summary>
    /// Meal level of a food, the index of the creature's MealLevelAllowed settings: raw food 0, food
    /// cooked from one kind of ingredient 1, from more kinds 2.
    /// </summary>
    public static int GetMealLevel(ItemFood itemFood)
    {
        if (itemFood.PSIFood.IsRaw)
        {
            return 0;
        }
        return itemFood.PSIFood.PSIFoodCookInfos.Count > 1 ? 2 : 1;
    }

    public static bool IsMealLevelAllowed(CreatureStatusController statusController, ItemFood itemFood)
    {
        switch (GetMealLevel(itemFood))
        {
            case 0:
                return statusController.MealLevelAllowed0;
            case 1:
                return statusController.MealLevelAllowed1;
            default:
                return statusController.MealLevelAllowed2;
        }
    }

    /// <summary>
    /// The substances allowed in a breakdown, the strongest (highest consume value) first. A new
    /// list each call.
    /// </summary>
    public static List<ItemSubstance> CreateSortedSubstanceItemList(Npc npc)
    {
        List<ItemSubstance> list = new List<ItemSubstance>(MainManager.ItemContainerManager.GetAllExistingSubstanceItems());
        list.Sort((a, b) => b.PSIConsume.ConsumeValue.CompareTo(a.PSIConsume.ConsumeValue));
        return list;
    }

    #endregion

    #region Visuals

    /// <summary>
    /// Shows or hides what the colonist carries (the food or drink is put away while consuming).
    /// The carried object follows the colonist's own visibility as well.
    /// </summary>
    public static void TryMakeItemUnitTransportVisible(Npc npc, bool isVisible)
    {
        if (npc == null)
        {
            return;
        }
        npc.NpcItemUseController.IsItemHolderVisible = isVisible;
        npc.NpcItemUseController.SetVisibile(npc.currentVisibility);
    }

    /// <summary>
    /// isSpawn true: puts the food's table prefab in front of the seated colonist, DistPrefabTableSlot
    /// ahead in the direction rotationY, and hides the carried food. isSpawn false: removes that
    /// plate and shows the carried item again. Anything that is not food with a table prefab is
    /// ignored (the plate is still removed on false).
    /// </summary>
    public static void TrySpawnFoodOnTable(Npc npc, BuildComponent buildComponent, ItemConsumable itemConsumable, int slotIndex, float rotationY, bool isSpawn = true)
    {
        if (npc == null)
        {
            return;
        }

        GameObject existing;
        if (foodOnTable.TryGetValue(npc, out existing))
        {
            foodOnTable.Remove(npc);
            if (existing != null)
            {
                GameObject.DestroyImmediate(existing);
            }
        }

        ItemFood itemFood = itemConsumable as ItemFood;
        if (!isSpawn)
        {
            if (itemFood != null)
            {
                TryMakeItemUnitTransportVisible(npc, true);
            }
            return;
        }
        Log.Writeln(Log.INFO, npc.CreatureControlInfo.GetFullName() + " eats at " + buildComponent.ItemBuildComponent.PSIItem.Title + " at " + buildComponent.TerrainBlock.TerrainBlockIndex);
        if (itemFood == null || itemFood.PSIFood.PrefabTableSlot == null)
        {
            return;
        }

        Quaternion rotation = Quaternion.Euler(0f, rotationY, 0f);
        Vector3 position = npc.transform.position + rotation * Vector3.forward * itemFood.PSIFood.DistPrefabTableSlot;
        GameObject plate = (GameObject)UnityEngine.Object.Instantiate(itemFood.PSIFood.PrefabTableSlot, position, rotation);
        foodOnTable[npc] = plate;
        TryMakeItemUnitTransportVisible(npc, false);
    }

    /// <summary>
    /// isSpawn true: hides the carried substance and plays its tool effect (animation and the
    /// tool in hand; the substance prefab goes in the hand when the effect brings no tool).
    /// isSpawn false: stops the effect, clears the hand and shows the carried item again. Anything
    /// that is not a substance is ignored.
    /// </summary>
    public static void TrySpawnItemSubstance(Npc npc, ItemConsumable itemConsumable, bool isSpawn = true)
    {
        ItemSubstance itemSubstance = itemConsumable as ItemSubstance;
        if (npc == null || itemSubstance == null)
        {
            return;
        }

        if (isSpawn)
        {
            TryMakeItemUnitTransportVisible(npc, false);
            npc.NpcEffectController.Play(itemSubstance.PSIToolEffectInfo);
            NpcItemUseController.ItemHolder holder = npc.NpcItemUseController.ItemHolderTool;
            if (holder.GOItem == null && itemSubstance.PSISubstance.Prefab != null)
            {
                holder.GOItem = ItemCreator.TrySpawnItemOnToolHolder(itemSubstance.PSISubstance.Prefab, holder.Transform);
            }
        }
        else
        {
            npc.NpcEffectController.Stop();
            npc.NpcItemUseController.ItemHolderTool.Destroy();
            TryMakeItemUnitTransportVisible(npc, true);
        }
    }

    /// <summary>
    /// A new pan model for a kitchen slot, parented to the slot: the pan of the item's food type,
    /// or the default pan.
    /// </summary>
    public GameObject GetRightPan(Transform parent, Item item)
    {
        GameObject prefab = prefabPanDefault;
        ItemFood itemFood = item as ItemFood;
        if (itemFood != null)
        {
            foreach (FoodTypePan foodTypePan in foodTypePans)
            {
                if (foodTypePan.FoodType == itemFood.PSIFood.FoodType && foodTypePan.Prefab != null)
                {
                    prefab = foodTypePan.Prefab;
                    break;
                }
            }
        }

        GameObject pan = prefab != null ? (GameObject)UnityEngine.Object.Instantiate(prefab, parent) : new GameObject("Pan");
        if (prefab == null)
        {
            pan.transform.SetParent(parent, false);
        }
        pan.transform.localPosition = Vector3.zero;
        return pan;
    }

    #endregion
}
