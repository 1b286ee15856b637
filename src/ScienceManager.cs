using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The technology tree of each player (owner): which science fields (ItemSF) the owner has
/// researched and which one is researched now. Fields come from ItemDataBase.DataBaseSF (Init); a
/// field can be researched once all its required fields are. A new world starts with no research
/// except the start fields of the scenario (UnlockScienceFieldStart). When the main player's research
/// changes, the build menu is rebuilt once at the end of the frame (LateUpdateScienceManager) and
/// the tutorial sections of a new field are triggered.
/// A colonist at a science table adds points of the table's type to the field researched now
/// (the host decides, the clients take its NTS_ScienceAddSciencePoint); the field is researched once
/// the points of every type it needs are reached. A field the owner has not researched keeps the
/// items of its lock infos out of the build menu.
/// SP_VALUE_MODIFIER scales the science points every field needs (tech speed setting).
/// </summary>
public class ScienceManager : MonoBehaviour
{
    public static float SP_VALUE_MODIFIER = 1.0f;

    private class ScienceOwnerInfo
    {
        public int CurrentScienceFieldID = -1;
        public HashSet<int> ResearchedScienceFieldIDs = new HashSet<int>();
        /// <summary>
        /// Points reached per field, by science point type.
        /// </summary>
        public Dictionary<int, Dictionary<int, float>> SciencePoints = new Dictionary<int, Dictionary<int, float>>();
    }

    /// <summary>
    /// The fields taking part in this game, by ID order (ignored fields are left out).
    /// </summary>
    private readonly List<ItemSF> scienceFields = new List<ItemSF>();
    private readonly Dictionary<int, ScienceOwnerInfo> scienceOwnerInfos = new Dictionary<int, ScienceOwnerInfo>();
    private readonly HashSet<int> ownersUIToReInit = new HashSet<int>();

    public static void SetSPValueModifier(float value)
    {
        SP_VALUE_MODIFIER = Mathf.Max(0.0f, value);
    }

    #region Init / destroy
    /// <summary>
    /// Once at start, after the item database is loaded.
    /// </summary>
    public void Init()
    {
        scienceFields.Clear();
        foreach (ItemSF itemSF in ItemDataBase.DataBaseSF.Values)
        {
            if (itemSF == null || itemSF.IsIgnore)
            {
                continue;
            }
            if (itemSF.IsLockedByDemos && Settings.IS_DEMOMODE)
            {
                continue;
            }
            scienceFields.Add(itemSF);
        }
        scienceFields.Sort((a, b) => a.ID.CompareTo(b.ID));
        scienceOwnerInfos.Clear();
        ownersUIToReInit.Clear();
    }

    /// <summary>
    /// A new world: nobody has researched anything yet.
    /// </summary>
    public void InitCreate()
    {
        scienceOwnerInfos.Clear();
        ownersUIToReInit.Add(NTSettings.MAIN_OWNER_ID);
    }

    public void DestroyAll()
    {
        scienceOwnerInfos.Clear();
        ownersUIToReInit.Clear();
    }
    #endregion

    #region Research
    /// <summary>
    /// A start field of the scenario: researched (with the fields it requires) without tutorial
    /// triggers.
    /// </summary>
    public void UnlockScienceFieldStart(int ownerID, int scienceFieldID)
    {
        ItemSF itemSF = GetScienceField(scienceFieldID);
        if (itemSF == null)
        {
            Log.Writeln(Log.WARN, "Unknown start science field: " + scienceFieldID);
            return;
        }
        SetResearched(ownerID, itemSF, true, new HashSet<int>());
    }

    /// <summary>
    /// Debug command: the main player researches every field.
    /// </summary>
    public void UnlockAllSciences()
    {
        HashSet<int> visited = new HashSet<int>();
        foreach (ItemSF itemSF in scienceFields)
        {
            SetResearched(NTSettings.MAIN_OWNER_ID, itemSF, false, visited);
        }
    }

    /// <summary>
    /// Debug command: the main player finishes the field being researched now.
    /// </summary>
    public void UnlockThisScience()
    {
        ItemSF current = GetCurrentScienceField(NTSettings.MAIN_OWNER_ID);
        if (current == null)
        {
            return;
        }
        SetResearched(NTSettings.MAIN_OWNER_ID, current, false, new HashSet<int>());
    }

    /// <summary>
    /// Marks the field researched, first the fields it requires; visited keeps a loop of
    /// requirements from recursing forever.
    /// </summary>
    private void SetResearched(int ownerID, ItemSF itemSF, bool isStart, HashSet<int> visited)
    {
        if (!visited.Add(itemSF.ID))
        {
            return;
        }
        foreach (ItemSF required in itemSF.RequiredScienceFields)
        {
            if (required != null)
            {
                SetResearched(ownerID, required, isStart, visited);
            }
        }

        ScienceOwnerInfo info = GetOrCreateOwnerInfo(ownerID);
        if (!info.ResearchedScienceFieldIDs.Add(itemSF.ID))
        {
            return;
        }
        if (info.CurrentScienceFieldID == itemSF.ID)
        {
            info.CurrentScienceFieldID = -1;
        }
        ownersUIToReInit.Add(ownerID);
        AIPlayerManager.OnScienceResearched(ownerID, itemSF.ID);

        if (!isStart && ownerID == NTSettings.MAIN_OWNER_ID)
        {
            Log.Writeln(Log.INFO, "SCIENCE RESEARCHED: " + itemSF.Key);
            AudioKeys.Play(AudioKeys.AUKEY_INGAME_TECHNOLOGY_RESEARCHED);
            TutorialManager.CheckTutorialSectionTriggeredByScienceField(itemSF.ID);
        }
    }

    /// <summary>
    /// The owner's choice of the field to research (host and clients alike); false, and nothing
    /// changes, for a field that is unknown, researched or whose required fields are not.
    /// </summary>
    public bool NTSetProgressInfo(NTS_ScienceSetProgressInfo nts)
    {
        ItemSF itemSF = GetScienceField(nts.ID);
        if (itemSF == null || !IsScienceFieldAvailable(nts.OwnerID, itemSF))
        {
            return false;
        }
        GetOrCreateOwnerInfo(nts.OwnerID).CurrentScienceFieldID = itemSF.ID;
        ownersUIToReInit.Add(nts.OwnerID);
        if (nts.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            Log.Writeln(Log.INFO, "SCIENCE CHOSEN: " + itemSF.Key);
            AudioKeys.Play(AudioKeys.AUKEY_INGAME_SELECT_TECHNOLOGY);
        }
        return true;
    }

    /// <summary>
    /// The host refused the owner's choice.
    /// </summary>
    public void NTActionInvalid(NTS_ScienceActionInvalid nts)
    {
        if (nts.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            Log.Writeln(Log.INFO, "SCIENCE ACTION INVALID: " + nts.Reason);
        }
    }

    /// <summary>
    /// Host: a colonist finished a point of the science type at a table; it counts for the field
    /// the colonist's owner researches now if the field needs that type, and the colonist gains
    /// science skill. Nothing happens while every field is researched.
    /// </summary>
    public void AddSciencePointServer(Npc npc, int scienceType)
    {
        int ownerID = npc.NTIdentity.OwnerID;
        ItemSF itemSF = GetCurrentScienceField(ownerID);
        ItemSP itemSP = ItemDataBase.GetItemSPByID(scienceType);
        if (itemSF == null || itemSP == null)
        {
            return;
        }
        NTS_ScienceAddSciencePoint nts = new NTS_ScienceAddSciencePoint()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            OwnerID = ownerID,
            ScienceFieldID = itemSF.ID,
            ScienceType = scienceType,
            IsValid = itemSF.ItemSciencePointInfos.Exists(t => t.ScienceType == scienceType),
            COF = 1f,
            NTS_NpcSkillSyncInfos = new NTS_NpcSkillSyncInfo[] { NpcAttributeManager.ASV_ScienceServer(npc, Mathf.RoundToInt(itemSP.SkillValue)) }
        };
        NTAddSciencePoint(nts);
        MainManager.NetworkMainManager.NetworkPlayerManager.SendScienceAddSciencePointServer(nts);
    }

    /// <summary>
    /// Host and clients: the point is added to the field, which is researched once the points of
    /// every type it needs are reached.
    /// </summary>
    public void NTAddSciencePoint(NTS_ScienceAddSciencePoint nts)
    {
        foreach (NTS_NpcSkillSyncInfo skill in nts.NTS_NpcSkillSyncInfos)
        {
            NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(skill);
        }
        ItemSF itemSF = GetScienceField(nts.ScienceFieldID);
        if (!nts.IsValid || itemSF == null || IsScienceFieldResearched(nts.OwnerID, itemSF.ID))
        {
            return;
        }
        ScienceOwnerInfo info = GetOrCreateOwnerInfo(nts.OwnerID);
        Dictionary<int, float> points;
        if (!info.SciencePoints.TryGetValue(itemSF.ID, out points))
        {
            points = new Dictionary<int, float>();
            info.SciencePoints.Add(itemSF.ID, points);
        }
        points[nts.ScienceType] = GetSciencePoints(nts.OwnerID, itemSF.ID, nts.ScienceType) + nts.COF;
        ownersUIToReInit.Add(nts.OwnerID);

        foreach (ItemSF.ItemSciencePointInfo pointInfo in itemSF.ItemSciencePointInfos)
        {
            if (GetSciencePoints(nts.OwnerID, itemSF.ID, pointInfo.ScienceType) < GetMaxRequiredPoints(pointInfo))
            {
                return;
            }
        }
        SetResearched(nts.OwnerID, itemSF, false, new HashSet<int>());
    }
    #endregion

    #region Getters
    public bool IsScienceFieldResearched(int ownerID, int scienceFieldID)
    {
        ScienceOwnerInfo info;
        return scienceOwnerInfos.TryGetValue(ownerID, out info) && info.ResearchedScienceFieldIDs.Contains(scienceFieldID);
    }

    public int GetCountResearchedSciences(int ownerID)
    {
        ScienceOwnerInfo info;
        return scienceOwnerInfos.TryGetValue(ownerID, out info) ? info.ResearchedScienceFieldIDs.Count : 0;
    }

    /// <summary>
    /// A field not researched yet whose required fields all are.
    /// </summary>
    public bool IsScienceFieldAvailable(int ownerID, ItemSF itemSF)
    {
        if (IsScienceFieldResearched(ownerID, itemSF.ID))
        {
            return false;
        }
        foreach (ItemSF required in itemSF.RequiredScienceFields)
        {
            if (required != null && !IsScienceFieldResearched(ownerID, required.ID))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The field the owner researches now: the chosen one while it is still open, else the first
    /// available field by ID; null when everything is researched.
    /// </summary>
    public ItemSF GetCurrentScienceField(int ownerID)
    {
        ScienceOwnerInfo info;
        if (scienceOwnerInfos.TryGetValue(ownerID, out info) && info.CurrentScienceFieldID >= 0)
        {
            ItemSF chosen = GetScienceField(info.CurrentScienceFieldID);
            if (chosen != null && IsScienceFieldAvailable(ownerID, chosen))
            {
                return chosen;
            }
        }
        foreach (ItemSF itemSF in scienceFields)
        {
            if (IsScienceFieldAvailable(ownerID, itemSF))
            {
                return itemSF;
            }
        }
        return null;
    }

    private ItemSF GetScienceField(int scienceFieldID)
    {
        return scienceFields.Find(t => t.ID == scienceFieldID);
    }

    /// <summary>
    /// The fields taking part in this game, by ID order.
    /// </summary>
    public List<ItemSF> GetScienceFields()
    {
        return scienceFields;
    }

    public float GetSciencePoints(int ownerID, int scienceFieldID, int scienceType)
    {
        ScienceOwnerInfo info;
        Dictionary<int, float> points;
        float value;
        if (scienceOwnerInfos.TryGetValue(ownerID, out info) && info.SciencePoints.TryGetValue(scienceFieldID, out points) && points.TryGetValue(scienceType, out value))
        {
            return value;
        }
        return 0f;
    }

    /// <summary>
    /// The points of a type a field needs, scaled by the tech speed (SP_VALUE_MODIFIER).
    /// </summary>
    public static float GetMaxRequiredPoints(ItemSF.ItemSciencePointInfo pointInfo)
    {
        return pointInfo.MaxRequiredPoints * SP_VALUE_MODIFIER;
    }

    /// <summary>
    /// True while a field the owner has not researched lists the item in its lock infos.
    /// </summary>
    public bool IsItemLockedByScience(Item item, int ownerID)
    {
        foreach (ItemSF itemSF in scienceFields)
        {
            if (IsScienceFieldResearched(ownerID, itemSF.ID))
            {
                continue;
            }
            foreach (ItemSF.ItemScienceItemLockInfo lockInfo in itemSF.ItemScienceItemLockInfos)
            {
                if (lockInfo.ItemID == item.PSIItem.ID || (lockInfo.ItemIDs != null && lockInfo.ItemIDs.Contains(item.PSIItem.ID)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private ScienceOwnerInfo GetOrCreateOwnerInfo(int ownerID)
    {
        ScienceOwnerInfo info;
        if (!scienceOwnerInfos.TryGetValue(ownerID, out info))
        {
            info = new ScienceOwnerInfo();
            scienceOwnerInfos.Add(ownerID, info);
        }
        return info;
    }
    #endregion

    #region UI
    /// <summary>
    /// Rebuilds what shows the research of the owner, if it is the main player.
    /// </summary>
    public void ReInitUI(int ownerID)
    {
        if (ownerID != NTSettings.MAIN_OWNER_ID || MainManager.UIManager == null)
        {
            return;
        }
        MainManager.UIManager.UIMainActionMenusPanelScript.UIBuildMenuPanelScript.ReInitFromScienceManager();
        MainManager.UIManager.UITopMainPanelScript.UITopSciencePanelScript.ReInit();
    }

    /// <summary>
    /// End of frame: owners whose research changed get their UI rebuilt once.
    /// </summary>
    public void LateUpdateScienceManager()
    {
        if (ownersUIToReInit.Count == 0)
        {
            return;
        }
        List<int> owners = new List<int>(ownersUIToReInit);
        ownersUIToReInit.Clear();
        foreach (int ownerID in owners)
        {
            ReInitUI(ownerID);
        }
    }
    #endregion

    #region Save / Load
    public SaveScienceManager Save()
    {
        SaveScienceManager save = new SaveScienceManager();
        foreach (KeyValuePair<int, ScienceOwnerInfo> pair in scienceOwnerInfos)
        {
            SaveScienceManager.SaveScienceOwnerInfo saveOwner = new SaveScienceManager.SaveScienceOwnerInfo()
            {
                OwnerID = pair.Key,
                CurrentScienceFieldID = pair.Value.CurrentScienceFieldID
            };
            saveOwner.ResearchedScienceFieldIDs.AddRange(pair.Value.ResearchedScienceFieldIDs);
            saveOwner.ResearchedScienceFieldIDs.Sort();
            save.SaveScienceOwnerInfos.Add(saveOwner);
        }
        return save;
    }

    /// <summary>
    /// Takes over the saved research (owner IDs already mapped by the caller); fields unknown to
    /// this version are dropped.
    /// </summary>
    public void Load(SaveScienceManager save)
    {
        scienceOwnerInfos.Clear();
        if (save == null)
        {
            return;
        }
        foreach (SaveScienceManager.SaveScienceOwnerInfo saveOwner in save.SaveScienceOwnerInfos)
        {
            ScienceOwnerInfo info = GetOrCreateOwnerInfo(saveOwner.OwnerID);
            info.CurrentScienceFieldID = saveOwner.CurrentScienceFieldID;
            foreach (int id in saveOwner.ResearchedScienceFieldIDs)
            {
                if (GetScienceField(id) != null)
                {
                    info.ResearchedScienceFieldIDs.Add(id);
                }
            }
            ownersUIToReInit.Add(saveOwner.OwnerID);
        }
    }
    #endregion
}
