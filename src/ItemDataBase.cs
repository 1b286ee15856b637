using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every item the ItemLoader reads and hands them out by ID (or key for tools). Init runs
/// the whole ItemLoader; each LoadItem...InDataBase call registers one record. Besides the ID
/// tables, the database keeps the lists other code asks for again and again (food of a type,
/// butcher candidates, medicine, ...), filled as the items arrive. Those "SL" getters return the
/// stored list itself, not a copy, so a caller that sorts it sorts the stored list.
/// </summary>
public class ItemDataBase : MonoBehaviour
{
    /// <summary>
    /// An ID table whose indexer returns null for an unknown ID instead of throwing, as the
    /// loader's linking pass (DataBaseSF[id] == null) expects.
    /// </summary>
    public class DataBaseDictionary<T> : Dictionary<int, T> where T : class
    {
        public new T this[int id]
        {
            get
            {
                T value;
                TryGetValue(id, out value);
                return value;
            }
            set
            {
                base[id] = value;
            }
        }
    }

    private static DataBaseDictionary<Item> dataBase = new DataBaseDictionary<Item>();
    private static DataBaseDictionary<ItemCombinedInfo> dataBaseCombinedInfo = new DataBaseDictionary<ItemCombinedInfo>();
    private static DataBaseDictionary<ItemMineralResource> dataBaseMineralResource = new DataBaseDictionary<ItemMineralResource>();
    private static Dictionary<string, ItemCTool> dataBaseCT = new Dictionary<string, ItemCTool>();
    private static DataBaseDictionary<ItemSE> dataBaseSE = new DataBaseDictionary<ItemSE>();
    private static DataBaseDictionary<ItemSM> dataBaseSM = new DataBaseDictionary<ItemSM>();
    private static DataBaseDictionary<ItemSR> dataBaseSR = new DataBaseDictionary<ItemSR>();
    private static DataBaseDictionary<ItemSP> dataBaseSP = new DataBaseDictionary<ItemSP>();
    private static Dictionary<string, ItemSPA> dataBaseSPA = new Dictionary<string, ItemSPA>();
    public static DataBaseDictionary<ItemSF> DataBaseSF = new DataBaseDictionary<ItemSF>();

    // Every item in load order, and the stored lists handed out by the SL getters.
    private static List<Item> items = new List<Item>();
    private static Dictionary<ItemFoodManager.FOOD_TYPE, List<Item>> foodTypeItems = new Dictionary<ItemFoodManager.FOOD_TYPE, List<Item>>();
    private static Dictionary<ItemFoodManager.BUTCHER_TYPE, List<Item>> butcherItems = new Dictionary<ItemFoodManager.BUTCHER_TYPE, List<Item>>();
    private static Dictionary<ItemFunctions.ITEM_RESOURCE_TYPE, List<Item>> resourceItems = new Dictionary<ItemFunctions.ITEM_RESOURCE_TYPE, List<Item>>();
    private static List<Item> medicineItems = new List<Item>();
    private static List<Item> substanceItems = new List<Item>();
    private static List<Item> animalItems = new List<Item>();
    private static ItemColonist itemColonist;
    private static ItemCurrency itemCurrency;

    /// <summary>
    /// Empties the database and loads every data file through the ItemLoader, spread over frames.
    /// </summary>
    public static IEnumerator Init()
    {
        Clear();
        yield return ItemLoader.Init();
    }

    private static void Clear()
    {
        dataBase.Clear();
        dataBaseCombinedInfo.Clear();
        dataBaseMineralResource.Clear();
        dataBaseCT.Clear();
        dataBaseSE.Clear();
        dataBaseSM.Clear();
        dataBaseSR.Clear();
        dataBaseSP.Clear();
        dataBaseSPA.Clear();
        DataBaseSF.Clear();
        items.Clear();
        foodTypeItems.Clear();
        butcherItems.Clear();
        resourceItems.Clear();
        medicineItems.Clear();
        substanceItems.Clear();
        animalItems.Clear();
        itemColonist = null;
        itemCurrency = null;
    }

    #region Load

    /// <summary>
    /// Registers a fully filled item under its PSIItem.ID and sorts it into the stored lists. A
    /// second item with an ID already taken is logged and dropped, so the first one stays valid
    /// everywhere.
    /// </summary>
    public static void LoadItemInDataBase(Item item)
    {
        if (item == null || item.PSIItem == null)
        {
            Log.Writeln(Log.ERR_LI, "Can't load item without PSIItem into the database");
            return;
        }
        int id = item.PSIItem.ID;
        if (dataBase.ContainsKey(id))
        {
            Log.Writeln(Log.ERR_LI, "Item ID " + id + " already in database (" + dataBase[id].PSIItem.Title + "), skipped: " + item.PSIItem.Title);
            return;
        }
        dataBase.Add(id, item);
        items.Add(item);

        if (item is ItemFood itemFood && itemFood.PSIFood != null)
        {
            GetOrCreateList(foodTypeItems, itemFood.PSIFood.FoodType).Add(item);
        }
        if (item is ItemCreature itemCreature && itemCreature.PSIButcher != null)
        {
            GetOrCreateList(butcherItems, itemCreature.PSIButcher.ButcherType).Add(item);
        }
        if (item is ItemResource itemResource && itemResource.PSIResource != null)
        {
            AddSortedResourceOverview(GetOrCreateList(resourceItems, itemResource.PSIResource.ResourceType), item);
        }
        if (item is ItemMedicine)
        {
            medicineItems.Add(item);
        }
        if (item is ItemSubstance)
        {
            substanceItems.Add(item);
        }
        if (item is ItemAnimal)
        {
            animalItems.Add(item);
        }
        if (item is ItemColonist colonist && itemColonist == null)
        {
            itemColonist = colonist;
        }
        if (item is ItemCurrency currency && itemCurrency == null)
        {
            itemCurrency = currency;
        }
    }

    public static void LoadItemCombinedInfoInDataBase(ItemCombinedInfo item)
    {
        if (item == null || item.PSIItem == null)
        {
            return;
        }
        if (dataBaseCombinedInfo.ContainsKey(item.PSIItem.ID))
        {
            Log.Writeln(Log.ERR_LI, "Combined info ID " + item.PSIItem.ID + " already in database, skipped");
            return;
        }
        dataBaseCombinedInfo.Add(item.PSIItem.ID, item);
    }

    public static void LoadItemMineralResourceInDataBase(ItemMineralResource item)
    {
        AddByID(dataBaseMineralResource, item == null ? 0 : item.ID, item, "mineral resource");
    }

    public static void LoadItemCTInDataBase(ItemCTool item)
    {
        if (item == null || item.Key == null)
        {
            Log.Writeln(Log.ERR_LI, "Can't load tool without key into the database");
            return;
        }
        if (dataBaseCT.ContainsKey(item.Key))
        {
            Log.Writeln(Log.ERR_LI, "Tool key " + item.Key + " already in database, skipped");
            return;
        }
        dataBaseCT.Add(item.Key, item);
    }

    public static void LoadItemSEInDataBase(ItemSE item)
    {
        AddByID(dataBaseSE, item == null ? 0 : item.ID, item, "SE");
    }

    public static void LoadItemSMInDataBase(ItemSM item)
    {
        AddByID(dataBaseSM, item == null ? 0 : item.ID, item, "SM");
    }

    public static void LoadItemSRInDataBase(ItemSR item)
    {
        AddByID(dataBaseSR, item == null ? 0 : item.ID, item, "SR");
    }

    public static void LoadItemSFInDataBase(ItemSF item)
    {
        AddByID(DataBaseSF, item == null ? 0 : item.ID, item, "SF");
    }

    public static void LoadItemSPInDataBase(ItemSP item)
    {
        AddByID(dataBaseSP, item == null ? 0 : item.ID, item, "SP");
    }

    /// <summary>
    /// Science panels are keyed by their string ID.
    /// </summary>
    public static void LoadItemSPAInDataBase(ItemSPA item)
    {
        if (item == null || item.ID == null)
        {
            return;
        }
        if (dataBaseSPA.ContainsKey(item.ID))
        {
            Log.Writeln(Log.ERR_LI, "SPA ID " + item.ID + " already in database, skipped");
            return;
        }
        dataBaseSPA.Add(item.ID, item);
    }

    private static void AddByID<T>(DataBaseDictionary<T> table, int id, T item, string kind) where T : class
    {
        if (item == null)
        {
            return;
        }
        if (table.ContainsKey(id))
        {
            Log.Writeln(Log.ERR_LI, kind + " ID " + id + " already in database, skipped");
            return;
        }
        table.Add(id, item);
    }

    private static List<Item> GetOrCreateList<TKey>(Dictionary<TKey, List<Item>> lists, TKey key)
    {
        List<Item> list;
        if (!lists.TryGetValue(key, out list))
        {
            list = new List<Item>();
            lists.Add(key, list);
        }
        return list;
    }

    /// <summary>
    /// Keeps a resource list ordered by PSISortInfo.SortResourceOverview; equal values stay in
    /// load order.
    /// </summary>
    private static void AddSortedResourceOverview(List<Item> list, Item item)
    {
        float value = item.PSISortInfo == null ? 0f : item.PSISortInfo.SortResourceOverview;
        int index = list.Count;
        while (index > 0)
        {
            Item before = list[index - 1];
            float valueBefore = before.PSISortInfo == null ? 0f : before.PSISortInfo.SortResourceOverview;
            if (valueBefore <= value)
            {
                break;
            }
            index--;
        }
        list.Insert(index, item);
    }

    #endregion

    #region Get

    /// <summary>
    /// The item with this ID, or null (logged) when there is none.
    /// </summary>
    public static Item GetItemByID(int id)
    {
        Item item = dataBase[id];
        if (item == null)
        {
            Log.Writeln(Log.ERROR, "Item ID not in database: " + id);
        }
        return item;
    }

    /// <summary>
    /// The item with this ID as the asked kind, or null (logged) when there is none or it is of
    /// another kind.
    /// </summary>
    public static T GetItemByID<T>(int id) where T : Item
    {
        Item item = GetItemByID(id);
        if (item == null)
        {
            return null;
        }
        T itemT = item as T;
        if (itemT == null)
        {
            Log.Writeln(Log.ERROR, "Item ID " + id + " is a " + item.GetType().Name + ", not a " + typeof(T).Name);
        }
        return itemT;
    }

    /// <summary>
    /// Like GetItemByID, but a missing ID or another kind is an expected case: null, no log.
    /// </summary>
    public static T TryGetItemOfTypeWithID<T>(int id) where T : Item
    {
        return dataBase[id] as T;
    }

    public static ItemCombinedInfo GetItemCombinedInfoByID(int id)
    {
        return dataBaseCombinedInfo[id];
    }

    public static T GetItemCTByID<T>(string key) where T : ItemCTool
    {
        // A missing key is an expected case (effects without a tool): null, no log.
        ItemCTool item;
        if (key == null || !dataBaseCT.TryGetValue(key, out item))
        {
            return null;
        }
        return item as T;
    }

    public static ItemSE GetItemSEByID(int id)
    {
        ItemSE item = dataBaseSE[id];
        if (item == null)
        {
            Log.Writeln(Log.ERROR, "SE ID not in database: " + id);
        }
        return item;
    }

    public static ItemSM GetItemSMByID(int id)
    {
        ItemSM item = dataBaseSM[id];
        if (item == null)
        {
            Log.Writeln(Log.ERROR, "SM ID not in database: " + id);
        }
        return item;
    }

    public static ItemSP GetItemSPByID(int id)
    {
        ItemSP item = dataBaseSP[id];
        if (item == null)
        {
            Log.Writeln(Log.ERROR, "SP ID not in database: " + id);
        }
        return item;
    }

    /// <summary>
    /// The science panels (technology tree pages) in load order.
    /// </summary>
    public static List<ItemSPA> GetItemSPAList()
    {
        return new List<ItemSPA>(dataBaseSPA.Values);
    }

    /// <summary>
    /// The first colonist kind loaded (the colonist as a butcher candidate).
    /// </summary>
    public static ItemColonist GetItemColonist()
    {
        return itemColonist;
    }

    /// <summary>
    /// The first currency item loaded, used to pay in trades.
    /// </summary>
    public static ItemCurrency GetItemCurrency()
    {
        return itemCurrency;
    }

    /// <summary>
    /// The title of the item with this ID, or "Unknown".
    /// </summary>
    public static string TryGetName(int id)
    {
        Item item = dataBase[id];
        return item != null && item.PSIItem != null ? item.PSIItem.Title : "Unknown";
    }

    /// <summary>
    /// The title an item is shown under: the title of the combined info that has its ID or groups
    /// it, else its own title. For example a combined "Deer" over buck and doe names both.
    /// </summary>
    public static string TryGetItemNameCombined(Item item)
    {
        if (item == null || item.PSIItem == null)
        {
            return "Unknown";
        }
        int id = item.PSIItem.ID;
        ItemCombinedInfo combinedInfo = dataBaseCombinedInfo[id];
        if (combinedInfo == null)
        {
            foreach (ItemCombinedInfo ci in dataBaseCombinedInfo.Values)
            {
                if (ci.ItemsCombined != null && ci.ItemsCombined.Contains(id))
                {
                    combinedInfo = ci;
                    break;
                }
            }
        }
        return combinedInfo != null ? combinedInfo.PSIItem.Title : item.PSIItem.Title;
    }

    /// <summary>
    /// A new list of every item that is one of the given kinds (subclasses included), each once,
    /// in load order.
    /// </summary>
    public static List<Item> GetSpecificItemListSL(params Type[] types)
    {
        List<Item> result = new List<Item>();
        foreach (Item item in items)
        {
            foreach (Type type in types)
            {
                if (type != null && type.IsInstanceOfType(item))
                {
                    result.Add(item);
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The stored list of food items of this food type (empty if none).
    /// </summary>
    public static List<Item> GetFoodTypeItemListSL(ItemFoodManager.FOOD_TYPE foodType)
    {
        return GetOrCreateList(foodTypeItems, foodType);
    }

    /// <summary>
    /// The stored list of creature kinds butchered as this butcher type (empty if none).
    /// </summary>
    public static List<Item> GetButcherItemListSL(ItemFoodManager.BUTCHER_TYPE butcherType)
    {
        return GetOrCreateList(butcherItems, butcherType);
    }

    /// <summary>
    /// The stored list of resources of this resource type, ordered by SortResourceOverview.
    /// </summary>
    public static List<Item> GetResourceItemListSL(ItemFunctions.ITEM_RESOURCE_TYPE resourceType)
    {
        return GetOrCreateList(resourceItems, resourceType);
    }

    public static List<Item> GetMedicineItemListSL()
    {
        return medicineItems;
    }

    public static List<Item> GetAllSubstanceItemListSL()
    {
        return substanceItems;
    }

    public static List<Item> GetAnimalItemListSL()
    {
        return animalItems;
    }

    #endregion
}
