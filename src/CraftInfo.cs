/*
 * Keeps a crafting station's recipe catalogue, its queue of craft jobs and the job in progress.
 * Init builds the catalogue from item database entries, and Load depends on that catalogue because
 * it looks saved recipes up in both recipe lists. Two draft job sets are prepared by small setter
 * calls: CraftJobSetT for creating a job and CraftJobSetE for editing one. CreateNTS methods turn
 * a draft into a message, and the matching FromNTS methods apply that message to CraftJobs.
 * SelectNextCraftJob and FinishCurrentJob move through the queue from its head and reinitialise
 * the station's progress controller with each recipe's ProgressTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class CraftInfo
{
    /// <summary>
    /// One recipe. For craft and cook recipes ItemUnit is the product and ItemUnitsCraft holds the
    /// inputs. For dismantle and butcher recipes ItemUnit is the item taken apart, ItemUnitsCraft
    /// holds that same item as its only entry, and ItemUnitsDismantle holds what it yields.
    /// </summary>
    public class CraftItem
    {
        public BuildComponentCraft.CRAFT_TYPE CraftType;
        public int SkillValue;
        public float ProgressTime;
        public ItemUnitResource ItemUnit;
        public List<ItemUnitResource> ItemUnitsCraft = new List<ItemUnitResource>();
        public List<ItemUnitResource> ItemUnitsDismantle = new List<ItemUnitResource>();

        /// <summary>
        /// Init fills this only for butcher recipes, with item ID and ButcherType pairs; for every
        /// other recipe it starts empty.
        /// </summary>
        public List<CraftItemInfo> ItemInfos = new List<CraftItemInfo>();
        public CraftItem()
        {

        }
        /// <summary>
        /// Appends to the unit lists rather than replacing them, so it expects a freshly
        /// constructed CraftItem; calling it twice would duplicate the inputs and outputs.
        /// </summary>
        public void Load(SaveBuildComponentCraftItem save)
        {
            CraftType = save.CraftType;
            SkillValue = save.SkillValue;
            ProgressTime = save.ProgressTime;

            ItemUnit = SaveItemUnitResource.ConvertTo(save.ItemUnit);

            foreach (SaveItemUnitResource save0 in save.ItemUnitsCraft)
            {
                ItemUnitsCraft.Add(SaveItemUnitResource.ConvertTo(save0));
            }
            foreach (SaveItemUnitResource save0 in save.ItemUnitsDismantle)
            {
                ItemUnitsDismantle.Add(SaveItemUnitResource.ConvertTo(save0));
            }

            // The list is taken over by reference, so this recipe and the save record share one
            // ItemInfos list.
            ItemInfos = save.ItemInfos;
        }
        /// <summary>
        /// Mirrors Load field by field; ItemInfos again goes out by reference, so later edits to
        /// this recipe's list also show in the returned record.
        /// </summary>
        public SaveBuildComponentCraftItem Save()
        {
            SaveBuildComponentCraftItem save = new SaveBuildComponentCraftItem();
            save.CraftType = this.CraftType;
            save.SkillValue = this.SkillValue;
            save.ProgressTime = this.ProgressTime;

            save.ItemUnit = SaveItemUnitResource.ConvertFrom(ItemUnit);

            foreach (ItemUnitResource item0 in ItemUnitsCraft)
            {
                save.ItemUnitsCraft.Add(SaveItemUnitResource.ConvertFrom(item0));
            }
            foreach (ItemUnitResource item0 in ItemUnitsDismantle)
            {
                save.ItemUnitsDismantle.Add(SaveItemUnitResource.ConvertFrom(item0));
            }

            save.ItemInfos = ItemInfos;
            return save;
        }
        /// <summary>
        /// The three lists are new, so a job can add or remove entries without touching the
        /// catalogue recipe it was copied from; the list elements and ItemUnit are reused as they
        /// are.
        /// </summary>
        public CraftItem GetCopy()
        {
            CraftItem item = new CraftItem();
            item.CraftType = this.CraftType;
            item.SkillValue = this.SkillValue;
            item.ProgressTime = this.ProgressTime;
            item.ItemUnit = this.ItemUnit;
            item.ItemInfos = new List<CraftItemInfo>(this.ItemInfos);
            item.ItemUnitsCraft = new List<ItemUnitResource>(this.ItemUnitsCraft);
            item.ItemUnitsDismantle = new List<ItemUnitResource>(this.ItemUnitsDismantle);
            return item;
        }
    }
    /// <summary>
    /// A queued order for one recipe. Count is how many runs remain, and ItemInfos is this job's
    /// own selection, kept apart from the recipe's defaults.
    /// </summary>
    public class CraftJob
    {
        public int ID;

        public CraftItem CraftItem;
        public bool IsInfinity;
        /// <summary>
        /// FinishCurrentJob lowers this by one per finished run unless IsInfinity is set, and
        /// removes the job once it reaches zero.
        /// </summary>
        public int Count = 1;

        public List<CraftItemInfo> ItemInfos = new List<CraftItemInfo>();
    }
    /// <summary>
    /// Draft values for a job that has not been sent yet; ID matters only for the edit draft, which
    /// targets an existing job.
    /// </summary>
    public class CraftJobSet
    {
        public int ID;

        public CraftItem CraftItem;
        public int Count;
        public bool IsInfinity;
        public List<CraftItemInfo> ItemInfos = new List<CraftItemInfo>();
    }
    /// <summary>
    /// Pair of item ID and type byte. For butcher recipes the byte is a cast
    /// CraftInfoPanel.ButcherType, so one item ID can appear once per type.
    /// </summary>
    [System.Serializable]
    public struct CraftItemInfo
    {
        public int ItemID;
        public byte Type;
    }

    public BuildComponentCraft BuildComponentCraft;

    /// <summary>
    /// Recipes from ItemIdsToCraft, each of type CRAFT or COOK.
    /// </summary>
    public List<CraftItem> CraftItemsCraft = new List<CraftItem>();
    /// <summary>
    /// Recipes from ItemIdsToDismantle, each of type DISMANTLE or BUTCHER.
    /// </summary>
    public List<CraftItem> CraftItemsDismantle = new List<CraftItem>();

    /// <summary>
    /// Queue order matters: SelectNextCraftJob always takes index 0, and the swap message exchanges
    /// two positions.
    /// </summary>
    public List<CraftJob> CraftJobs = new List<CraftJob>();

    public CraftJobSet CraftJobSetT = new CraftJobSet();
    public CraftJobSet CraftJobSetE = new CraftJobSet();

    /// <summary>
    /// Null while the station is idle; SelectNextCraftJob only picks a new job while this is null.
    /// </summary>
    public CraftJob CurrentCraftJob;

    /// <summary>
    /// Does nothing unless the station's item is an ItemBuildComponentCraft. It appends to the
    /// catalogue lists, so a second call would list every recipe twice.
    /// </summary>
    public void Init(BuildComponentCraft buildComponentCraft)
    {
        BuildComponentCraft = buildComponentCraft;

        if (BuildComponentCraft.ItemBuildComponent is ItemBuildComponentCraft item)
        {
            foreach (int itemID in item.PSIBuildCraftInfo.ItemIdsToCraft)
            {
                ItemResource itemResource = ItemDataBase.GetItemByID<ItemResource>(itemID);
                ItemFood itemFood = itemResource is ItemFood ? (ItemFood)itemResource : null;

                CraftItem craftItem = new CraftItem();
                // Food items become COOK recipes and all other items become CRAFT recipes; both
                // kinds go into the same craft list.
                craftItem.CraftType = itemResource is ItemFood ? BuildComponentCraft.CRAFT_TYPE.COOK : BuildComponentCraft.CRAFT_TYPE.CRAFT;
                craftItem.ProgressTime = itemResource.PSICraft.ProgressTime;
                craftItem.SkillValue = itemResource.PSICraft.SkillValue;

                // The product amount is PSICraft.ItemCount, so a recipe with ItemCount 3 yields a
                // unit of 3 per run.
                craftItem.ItemUnit = ItemUnitResource.NewItemUnitResource(itemResource, itemResource.PSICraft.ItemCount, null, new ItemUnitResource.StatusX());
                foreach (PSIItemUnit psiItemUnit in itemResource.PSICraft.PropertyStructItemUnitsRequired)
                {
                    craftItem.ItemUnitsCraft.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem), psiItemUnit.Count, null, new ItemUnitResource.StatusX()));
                }

                CraftItemsCraft.Add(craftItem);
            }
            foreach (int itemID in item.PSIBuildCraftInfo.ItemIdsToDismantle)
            {
                ItemResource itemResource = ItemDataBase.GetItemByID<ItemResource>(itemID);

                CraftItem craftItem = new CraftItem();
                // ItemButcher items become BUTCHER recipes and all other items become DISMANTLE
                // recipes.
                craftItem.CraftType = itemResource is ItemButcher ? BuildComponentCraft.CRAFT_TYPE.BUTCHER : BuildComponentCraft.CRAFT_TYPE.DISMANTLE;
                craftItem.ProgressTime = itemResource.PSIDismantle.ProgressTime;
                craftItem.SkillValue = itemResource.PSIDismantle.SkillValue;

                craftItem.ItemUnit = ItemUnitResource.NewItemUnitResource(itemResource, itemResource.PSIDismantle.ItemCount, null, new ItemUnitResource.StatusX());
                // The dismantled item is repeated here as the only input, so ItemUnitsCraft lists
                // the consumed units for every recipe kind.
                craftItem.ItemUnitsCraft.Add(ItemUnitResource.NewItemUnitResource(itemResource, itemResource.PSIDismantle.ItemCount, null, new ItemUnitResource.StatusX()));
                foreach (PSIItemUnit psiItemUnit in itemResource.PSIDismantle.PropertyStructItemUnitsSpawned)
                {
                    craftItem.ItemUnitsDismantle.Add(ItemUnitResource.NewItemUnitResource(ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem), psiItemUnit.Count, null, new ItemUnitResource.StatusX()));
                }

                CraftItemsDismantle.Add(craftItem);

                // Every item in the butcher list for this ButcherType gets a Resource entry, and
                // colonist items get a second Colonist entry. A list of one resource item and one
                // colonist item therefore yields three entries.
                if (itemResource is ItemButcher itemButcher)
                {
                    List<Item> itemList = ItemDataBase.GetButcherItemListSL(itemButcher.PSIButcher.ButcherType);
                    foreach (Item item1 in itemList)
                    {
                        craftItem.ItemInfos.Add(new CraftItemInfo() { ItemID = item1.PSIItem.ID, Type = (byte)CraftInfoPanel.ButcherType.Resource });
                        if (item1 is ItemColonist)
                        {
                            craftItem.ItemInfos.Add(new CraftItemInfo() { ItemID = item1.PSIItem.ID, Type = (byte)CraftInfoPanel.ButcherType.Colonist });
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Call this after Init. Each saved job rebuilds its recipe from the save record, then takes
    /// its inputs from the current catalogue where one matches, so saved inputs are replaced by
    /// catalogue data.
    /// </summary>
    public void Load(SaveBuildComponentCraft save)
    {
        for (int i = 0; i < save.SaveBuildComponentCraftJobs.Length; i++)
        {
            SaveBuildComponentCraftJob saveBuildComponentCraftJob = save.SaveBuildComponentCraftJobs[i];
            CraftItem item0 = new CraftItem();
            item0.Load(saveBuildComponentCraftJob.SaveBuildComponentCraftItem);

            foreach (CraftItem craftItem0 in CraftItemsCraft)
            {
                // Only catalogue recipes of type CRAFT match, so cook recipes keep the inputs read
                // from the save.
                if (craftItem0.CraftType == BuildComponentCraft.CRAFT_TYPE.CRAFT && craftItem0.ItemUnit.Item == item0.ItemUnit.Item)
                {
                    item0.ItemUnitsCraft = new List<ItemUnitResource>(craftItem0.ItemUnitsCraft);
                    break;
                }
            }

            CraftJob craftJob = new CraftJob();
            craftJob.CraftItem = item0;
            craftJob.ID = saveBuildComponentCraftJob.ID;
            craftJob.Count = saveBuildComponentCraftJob.Count;
            craftJob.IsInfinity = saveBuildComponentCraftJob.IsInfinity;

            // When IsBeforeCheck is set, a butcher job discards its saved recipe and selection and
            // takes a copy of the catalogue recipe with its default ItemInfos. The loop does not
            // break, so if several recipes match, the last one wins.
            if (save.IsBeforeCheck && item0.ItemUnit.Item is ItemButcher)
            {
                foreach (CraftItem craftItem0 in CraftItemsDismantle)
                {
                    if (craftItem0.ItemUnit.Item == item0.ItemUnit.Item)
                    {
                        craftJob.CraftItem = craftItem0.GetCopy();
                        craftJob.ItemInfos = new List<CraftItemInfo>(craftJob.CraftItem.ItemInfos);
                    }
                }
            }
            else
            {
                // The saved list is used as is, so the job shares it with the save record.
                craftJob.ItemInfos = saveBuildComponentCraftJob.ItemInfos;
            }

            CraftJobs.Add(craftJob);
        }

        // -1 means no current job, matching what Save writes. An ID with no matching job leaves
        // CurrentCraftJob null.
        if (save.SaveCurrentBuildComponentCraftJobID != -1)
        {
            CurrentCraftJob = GetCraftJobByID(save.SaveCurrentBuildComponentCraftJobID);
        }
    }
    /// <summary>
    /// Writes one record per queued job in queue order. Type stores CraftType as an int, but Load
    /// takes the type from the saved recipe instead.
    /// </summary>
    public void Save(ref SaveBuildComponentCraft save)
    {
        save.SaveBuildComponentCraftJobs = new SaveBuildComponentCraftJob[CraftJobs.Count];
        for (int i = 0; i < save.SaveBuildComponentCraftJobs.Length; i++)
        {
            save.SaveBuildComponentCraftJobs[i] = new SaveBuildComponentCraftJob();
            save.SaveBuildComponentCraftJobs[i].ID = CraftJobs[i].ID;
            save.SaveBuildComponentCraftJobs[i].SaveBuildComponentCraftItem = CraftJobs[i].CraftItem.Save();
            save.SaveBuildComponentCraftJobs[i].Count = CraftJobs[i].Count;
            save.SaveBuildComponentCraftJobs[i].Type = (int)CraftJobs[i].CraftItem.CraftType;
            save.SaveBuildComponentCraftJobs[i].IsInfinity = CraftJobs[i].IsInfinity;
            save.SaveBuildComponentCraftJobs[i].ItemInfos = CraftJobs[i].ItemInfos;
        }
        // -1 marks an idle station.
        save.SaveCurrentBuildComponentCraftJobID = CurrentCraftJob == null ? -1 : CurrentCraftJob.ID;
    }

    //создание
    public void ReInitCraftJobSet(CraftItem craftItem)
    {
        // Prepares the create draft for a recipe. Count goes back to 1, while IsInfinity and ID
        // keep their earlier values.
        CraftJobSetT.CraftItem = craftItem;
        CraftJobSetT.Count = 1;
        // Non-butcher recipes start with an empty selection; butcher recipes get a fresh copy of
        // the recipe's defaults, so toggling entries later does not change the catalogue.
        CraftJobSetT.ItemInfos.Clear();

        if (craftItem.ItemUnit.Item is ItemButcher)
        {
            CraftJobSetT.ItemInfos = new List<CraftItemInfo>(craftItem.ItemInfos);
        }
    }
    public void ChangeCraftJobSetCookItems(int idSet, byte type)
    {
        //idSet может быть объединенным предметом или обычным предметом
        List<int> setItems = new List<int>()
        {
            idSet
        };

        // When idSet names a combined item, its member IDs are toggled one by one instead of idSet
        // itself.
        ItemCombinedInfo itemCombinedInfo = ItemDataBase.GetItemCombinedInfoByID(idSet);
        if (itemCombinedInfo != null)
        {
            setItems = itemCombinedInfo.ItemsCombined;
        }

        // Each ID is toggled on its own: an entry with the same ID and type is removed, otherwise
        // one is added. With members 5 and 7, where only 5 is present, 5 is removed and 7 is
        // added, so a set can end up half selected.
        foreach (int itemID in setItems)
        {
            //если такой предмет существует и подходит по типу, то удалить
            bool isFind = false;
            // Only the first matching entry is removed.
            for (int i = 0; i < CraftJobSetT.ItemInfos.Count; i++)
            {
                CraftItemInfo itemInfo = CraftJobSetT.ItemInfos[i];
                if (itemInfo.ItemID == itemID && itemInfo.Type == type)
                {
                    CraftJobSetT.ItemInfos.RemoveAt(i);
                    isFind = true;
                    break;
                }
            }

            if (isFind)
            {
                continue;
            }

            //в противном случае добавить
            CraftJobSetT.ItemInfos.Add(new CraftItemInfo()
            {
                ItemID = itemID,
                Type = type
            });
        }
    }
    /// <summary>
    /// Any count change leaves infinite mode. The result is kept within 1 to 100: 98 plus 5 gives
    /// 100, and 1 minus 3 gives 1.
    /// </summary>
    public void ChangeCraftJobSetCount(int addValue)
    {
        CraftJobSetT.IsInfinity = false;
        CraftJobSetT.Count += addValue;
        CraftJobSetT.Count = Mathf.Clamp(CraftJobSetT.Count, 1, 100);
    }
    /// <summary>
    /// The same 1 to 100 clamp applies, so 0 becomes 1 and 250 becomes 100.
    /// </summary>
    public void SetCraftJobSetCount(int count)
    {
        CraftJobSetT.IsInfinity = false;
        CraftJobSetT.Count = count;
        CraftJobSetT.Count = Mathf.Clamp(CraftJobSetT.Count, 1, 100);
    }
    /// <summary>
    /// Count is left untouched, so turning infinity off brings back the earlier count.
    /// </summary>
    public void SetCraftJobSetInfinity(bool isInfinity)
    {
        CraftJobSetT.IsInfinity = isInfinity;
    }

    //редактирование
    public void SetCraftJobEditFromCraftJob(CraftJob craftJob)
    {
        // The recipe is shared with the job, but ItemInfos is copied, so toggles on the draft do
        // not reach the job until the edit message is applied.
        CraftJobSetE.CraftItem = craftJob.CraftItem;
        CraftJobSetE.ID = craftJob.ID;
        CraftJobSetE.Count = craftJob.Count;
        CraftJobSetE.IsInfinity = craftJob.IsInfinity;
        CraftJobSetE.ItemInfos = new List<CraftItemInfo>(craftJob.ItemInfos);
    }
    /// <summary>
    /// Same rule and 1 to 100 clamp as ChangeCraftJobSetCount, applied to the edit draft.
    /// </summary>
    public void ChangeCraftJobEditCount(int addValue)
    {
        CraftJobSetE.IsInfinity = false;
        CraftJobSetE.Count += addValue;
        CraftJobSetE.Count = Mathf.Clamp(CraftJobSetE.Count, 1, 100);
    }
    /// <summary>
    /// Same clamp as SetCraftJobSetCount, applied to the edit draft.
    /// </summary>
    public void SetCraftJobEditCount(int count)
    {
        CraftJobSetE.IsInfinity = false;
        CraftJobSetE.Count = count;
        CraftJobSetE.Count = Mathf.Clamp(CraftJobSetE.Count, 1, 100);
    }
    public void SetCraftJobEditInfinity(bool isInfinity)
    {
        CraftJobSetE.IsInfinity = isInfinity;
    }
    /// <summary>
    /// Same toggle logic as ChangeCraftJobSetCookItems, applied to the edit draft's selection.
    /// </summary>
    public void SetCraftJobEditItemIdForbidden(int idSet, byte type)
    {
        //idSet может быть объединенным предметом или обычным предметом
        List<int> setItems = new List<int>()
        {
            idSet
        };

        ItemCombinedInfo itemCombinedInfo = ItemDataBase.GetItemCombinedInfoByID(idSet);
        if (itemCombinedInfo != null)
        {
            setItems = itemCombinedInfo.ItemsCombined;
        }

        foreach (int itemID in setItems)
        {
            //если такой предмет существует и подходит по типу, то удалить
            bool isFind = false;
            for (int i = 0; i < CraftJobSetE.ItemInfos.Count; i++)
            {
                CraftItemInfo itemInfo = CraftJobSetE.ItemInfos[i];
                if (itemInfo.ItemID == itemID && itemInfo.Type == type)
                {
                    CraftJobSetE.ItemInfos.RemoveAt(i);
                    isFind = true;
                    break;
                }
            }

            if (isFind)
            {
                continue;
            }

            //в противном случае добавить
            CraftJobSetE.ItemInfos.Add(new CraftItemInfo()
            {
                ItemID = itemID,
                Type = type
            });
        }
    }

    //добавления задания
    public NTS_BuildComponentCraftAddCraftJob CreateNTSAddCraftJob()
    {
        NTS_BuildComponentCraftAddCraftJob nts = new NTS_BuildComponentCraftAddCraftJob();
        nts.NTIdentityIDBuildComponent = BuildComponentCraft.NTIdentity.ID;
        // The post-increment gives each message built here a new job ID taken from the station's
        // counter, so the ID is chosen on the sending side.
        nts.CraftJobID = BuildComponentCraft.JobIDCounter++;
        // The recipe travels as item ID plus CraftType, and AddCraftJobFromNTS uses both to find
        // it again in the catalogue.
        nts.CraftItemID = CraftJobSetT.CraftItem.ItemUnit.Item.PSIItem.ID;
        nts.Count = CraftJobSetT.Count;
        nts.IsInfinity = CraftJobSetT.IsInfinity;
        nts.CraftType = (int)CraftJobSetT.CraftItem.CraftType;
        // ToArray takes a snapshot, so later toggles on the draft do not change a message already
        // built.
        nts.ItemInfos = CraftJobSetT.ItemInfos.ToArray();
        return nts;
    }
    /// <summary>
    /// The job gets its own copy of the catalogue recipe. If no recipe matches the ID and type, the
    /// lookup returns null and GetCopy throws a NullReferenceException.
    /// </summary>
    public void AddCraftJobFromNTS(NTS_BuildComponentCraftAddCraftJob nts)
    {
        CraftJob item = new CraftJob();
        item.ID = nts.CraftJobID;
        item.CraftItem = GetCraftItemByItem(nts.CraftItemID, (BuildComponentCraft.CRAFT_TYPE)nts.CraftType).GetCopy();
        item.Count = nts.Count;
        item.IsInfinity = nts.IsInfinity;
        item.ItemInfos = new List<CraftItemInfo>(nts.ItemInfos);
        CraftJobs.Add(item);
    }
    /// <summary>
    /// Only the station identity and the job ID are sent.
    /// </summary>
    public NTS_BuildComponentCraftDeleteCraftJob CreateNTSDeleteCraftJob(CraftJob craftJob)
    {
        NTS_BuildComponentCraftDeleteCraftJob nts = new NTS_BuildComponentCraftDeleteCraftJob();
        nts.NTIdentityIDBuildComponent = BuildComponentCraft.NTIdentity.ID;
        nts.CraftJobID = craftJob.ID;
        return nts;
    }
    /// <summary>
    /// Only count, infinity and the selection are sent; the recipe of an existing job cannot be
    /// changed this way.
    /// </summary>
    public NTS_BuildComponentCraftEditCraftJob CreateNTSEditCraftJob()
    {
        NTS_BuildComponentCraftEditCraftJob nts = new NTS_BuildComponentCraftEditCraftJob();
        nts.NTIdentityIDBuildComponent = BuildComponentCraft.NTIdentity.ID;
        nts.CraftJobID = CraftJobSetE.ID;
        nts.Count = CraftJobSetE.Count;
        nts.IsInfinity = CraftJobSetE.IsInfinity;
        nts.ItemInfos = CraftJobSetE.ItemInfos.ToArray();
        return nts;
    }
    /// <summary>
    /// Returns false for an unknown ID even when no job is current.
    /// </summary>
    public bool IsCraftJobCurrentCraftJob(int id)
    {
        CraftJob craftJob = GetCraftJobByID(id);
        if (craftJob == null)
        {
            return false;
        }
        return craftJob == CurrentCraftJob;
    }
    /// <summary>
    /// Returns false if the ID is not queued. Deleting the current job clears CurrentCraftJob but
    /// does not start another one.
    /// </summary>
    public bool DeleteCraftJobFromNTS(NTS_BuildComponentCraftDeleteCraftJob nts)
    {
        CraftJob craftJob = GetCraftJobByID(nts.CraftJobID);
        if (craftJob == null)
        {
            return false;
        }
        CraftJobs.Remove(craftJob);
        if (CurrentCraftJob == craftJob)
        {
            CurrentCraftJob = null;
        }

        return true;
    }
    /// <summary>
    /// Overwrites the job's count, infinity flag and selection in place; the recipe and queue
    /// position stay as they were.
    /// </summary>
    public bool EditCraftJobFromNTS(NTS_BuildComponentCraftEditCraftJob nts)
    {
        CraftJob craftJob = GetCraftJobByID(nts.CraftJobID);
        if (craftJob == null)
        {
            return false;
        }

        craftJob.Count = nts.Count;
        craftJob.IsInfinity = nts.IsInfinity;
        craftJob.ItemInfos = new List<CraftItemInfo>(nts.ItemInfos);

        return true;
    }
    public NTS_BuildComponentCraftSwapCraftJob CreateNTSSwapCraftJob(int craftJobID0, int craftJobID1)
    {
        NTS_BuildComponentCraftSwapCraftJob nts = new NTS_BuildComponentCraftSwapCraftJob();
        nts.NTIdentityIDBuildComponent = BuildComponentCraft.NTIdentity.ID;
        nts.CraftJobID0 = craftJobID0;
        nts.CraftJobID1 = craftJobID1;
        return nts;
    }
    /// <summary>
    /// Both jobs must exist. Their queue positions are exchanged, so passing the same ID twice
    /// leaves the order unchanged.
    /// </summary>
    public bool SwapCraftJobFromNTS(NTS_BuildComponentCraftSwapCraftJob nts)
    {
        CraftJob craftJob0 = GetCraftJobByID(nts.CraftJobID0);
        CraftJob craftJob1 = GetCraftJobByID(nts.CraftJobID1);

        if (craftJob0 == null || craftJob1 == null)
        {
            return false;
        }

        int index0 = GetIndexOfCraftJob(craftJob0);
        int index1 = GetIndexOfCraftJob(craftJob1);

        CraftJob item = CraftJobs[index0];
        CraftJobs[index0] = CraftJobs[index1];
        CraftJobs[index1] = item;
        return true;
    }
    /// <summary>
    /// The ID only has to name a queued job. Whatever job is current is then cleared without
    /// leaving the queue, and SelectNextCraftJob takes the head again, which can be the same job.
    /// </summary>
    public bool CancelCraftJobFromNTS(NTS_BuildComponentCraftCancelCraftJob nts)
    {
        CraftJob craftJob0 = GetCraftJobByID(nts.CraftJobID);
        if (craftJob0 == null)
        {
            return false;
        }
        CurrentCraftJob = null;
        SelectNextCraftJob();
        return true;
    }
    /// <summary>
    /// Needs a current job; with CurrentCraftJob null this throws.
    /// </summary>
    public NTS_BuildComponentCraftCancelCraftJob CreateNTSCancelCraftJob()
    {
        NTS_BuildComponentCraftCancelCraftJob nts = new NTS_BuildComponentCraftCancelCraftJob();
        nts.NTIdentityIDBuildComponent = BuildComponentCraft.NTIdentity.ID;
        nts.CraftJobID = CurrentCraftJob.ID;
        return nts;
    }

    //утилиты
    private CraftItem GetCraftItemByItem(int id, BuildComponentCraft.CRAFT_TYPE craftType)
    {
        // CRAFT and COOK search the craft list, while DISMANTLE and BUTCHER search the dismantle
        // list. The first recipe with the item ID is returned without checking its type, and null
        // is returned when nothing matches.
        if (craftType == BuildComponentCraft.CRAFT_TYPE.CRAFT)
        {
            foreach (CraftItem craftItem in CraftItemsCraft)
            {
                if (craftItem.ItemUnit.Item.PSIItem.ID == id)
                {
                    return craftItem;
                }
            }
        }
        else if (craftType == BuildComponentCraft.CRAFT_TYPE.COOK)
        {
            foreach (CraftItem craftItem in CraftItemsCraft)
            {
                if (craftItem.ItemUnit.Item.PSIItem.ID == id)
                {
                    return craftItem;
                }
            }
        }
        else if (craftType == BuildComponentCraft.CRAFT_TYPE.DISMANTLE)
        {
            foreach (CraftItem craftItem in CraftItemsDismantle)
            {
                if (craftItem.ItemUnit.Item.PSIItem.ID == id)
                {
                    return craftItem;
                }
            }
        }
        else if (craftType == BuildComponentCraft.CRAFT_TYPE.BUTCHER)
        {
            foreach (CraftItem craftItem in CraftItemsDismantle)
            {
                if (craftItem.ItemUnit.Item.PSIItem.ID == id)
                {
                    return craftItem;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Linear search that returns the first job with this ID, or null.
    /// </summary>
    public CraftJob GetCraftJobByID(int id)
    {
        foreach (CraftJob item in CraftJobs)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns -1 for a job that is not in the queue.
    /// </summary>
    private int GetIndexOfCraftJob(CraftJob craftJob)
    {
        return CraftJobs.IndexOf(craftJob);
    }
    /// <summary>
    /// Returns the neighbour above or below, or null at either end. For a job not in the queue, the
    /// index starts at -1, so down returns the first job and up returns null.
    /// </summary>
    public CraftJob GetCraftJobUpDown(CraftJob craftJob, bool isUp)
    {
        int index = GetIndexOfCraftJob(craftJob) + (isUp ? -1 : 1);
        if (index < 0 || index >= CraftJobs.Count)
        {
            return null;
        }
        return CraftJobs[index];
    }
    /// <summary>
    /// Does nothing while a job is current or the queue is empty; otherwise it starts the head job
    /// and resets progress to that job's ProgressTime.
    /// </summary>
    public void SelectNextCraftJob()
    {
        if (CurrentCraftJob != null || CraftJobs.Count == 0)
        {
            return;
        }
        CurrentCraftJob = CraftJobs[0];
        this.BuildComponentCraft.NTProgressController.ReInit(CurrentCraftJob.CraftItem.ProgressTime);
    }
    /// <summary>
    /// Skips the idle check and replaces any current job. An unknown ID sets CurrentCraftJob to
    /// null, and the following ReInit call then throws.
    /// </summary>
    public void SelectSpecificCraftJob(int id)
    {
        CraftJob craftJob = GetCraftJobByID(id);
        this.CurrentCraftJob = craftJob;
        this.BuildComponentCraft.NTProgressController.ReInit(CurrentCraftJob.CraftItem.ProgressTime);
    }
    /// <summary>
    /// Needs a current job. A finite job with Count 2 drops to 1 and stays queued; at 0 it is
    /// removed. Infinite jobs are never removed here. The head of the queue is then started.
    /// </summary>
    public void FinishCurrentJob()
    {
        if (!CurrentCraftJob.IsInfinity)
        {
            CurrentCraftJob.Count--;
        }
        if (CurrentCraftJob.Count <= 0)
        {
            CraftJobs.Remove(CurrentCraftJob);
        }
        CurrentCraftJob = null;
        SelectNextCraftJob();
    }
    /// <summary>
    /// True only when the current job sits at the head of the queue.
    /// </summary>
    public bool IsCurrentJobFirst()
    {
        if (CurrentCraftJob == null || CraftJobs.Count == 0)
        {
            return false;
        }
        if (CurrentCraftJob == CraftJobs[0])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// An entry counts only when both the ID and the type match, so the same ID stored under
    /// another type returns false.
    /// </summary>
    public static bool ContainsItemInfo(List<CraftItemInfo> itemInfos, int itemID, byte type)
    {
        foreach (var item in itemInfos)
        {
            if (item.ItemID == itemID && item.Type == type)
            {
                return true;
            }
        }
        return false;
    }
}
