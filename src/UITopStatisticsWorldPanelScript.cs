/*
 * Fills a world statistics panel with play time, tree and plant counts across every terrain chunk,
 * animal herds, counters from several managers, and per-player and total statistics for creatures,
 * plants, trees and trade. UpdatePanel refreshes every group in turn and then rebuilds the layout.
 * Each group is summed into a list of TerrrainTreeStatisticInfo whose entry 0 is the group total,
 * then written to a UITextContainer that reuses its row objects. The switch buttons map a button
 * index to a player ID, with the main owner first and the other IDs in ascending order, and that
 * choice picks which player's statistics are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITopStatisticsWorldPanelScript : MonoBehaviour
{
    /// <summary>
    /// Each container has a title row that shows the group totals, plus pooled rows with one row
    /// per item type.
    /// </summary>
    [SerializeField]
    private UITextContainer uiTextContainerStart;

    [SerializeField]
    private UITextContainer uiTextContainerTrees;

    [SerializeField]
    private UITextContainer uiTextContainerPlants;

    [SerializeField]
    private UITextContainer uiTextContainerAnimals;

    [SerializeField]
    private UITextContainer uiTextContainerThings;

    /// <summary>
    /// The Player containers show the player picked with the switch buttons; the PlayerTotal
    /// containers are filled from AIPlayerStatisticTotal.
    /// </summary>
    [SerializeField]
    private UITextContainer uiTextContainerPlayerCreatures;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTrees;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerPlants;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTrade;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTotalCreatures;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTotalTrees;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTotalPlants;

    [SerializeField]
    private UITextContainer uiTextContainerPlayerTotalTrade;

    /// <summary>
    /// Rebuilt at the end of every UpdatePanel so the layout follows the changed row counts and
    /// texts.
    /// </summary>
    [SerializeField]
    public RectTransform content;

    [SerializeField]
    public UISwitchButtonsSelect uiSwitchButtonsPlayers;

    /// <summary>
    /// Full play time divided by 1000 at the last snapshot. The two play-time values are sampled
    /// again only when this number changes: 12345 and 12999 both give 12 and keep the old values,
    /// while 13000 gives 13 and takes new ones.
    /// </summary>
    private long lastTimeUpdate = 0;

    private long lastFullPlayTimeValue = 0;

    private long lastCurrentPlayTimeValue = 0;

    /// <summary>
    /// Holds a player ID taken from the sorted ID list, not a button index. It falls back to 0 when
    /// a button has no player.
    /// </summary>
    public int CurrentPlayerStatisticsIndex = 0;

    public void Init()
    {
        // The order of the actions sets the index each button passes to MakeButtonPlayerAction, so
        // button i reports i.
        uiSwitchButtonsPlayers.Init(new Action[] { ButtonActionP0, ButtonActionP1, ButtonActionP2, ButtonActionP3 });
    }

    public void ReInitButtonsOnNewGame()
    {
        CurrentPlayerStatisticsIndex = 0;
        // Sort ascending, then move the main owner to the front. With IDs 5, 1, 3 and main owner 3
        // this gives 1, 3, 5 and then 3, 1, 5. If the main owner is missing, Remove does nothing
        // and Insert still puts it first. MakeButtonPlayerAction builds the same order, so button
        // i stays tied to the same player.
        List<int> aIPlayerIDs = AIPlayerManager.GetAllAIPlayerIDs();
        aIPlayerIDs.Sort((int x, int y) => x.CompareTo(y));
        aIPlayerIDs.Remove(NTSettings.MAIN_OWNER_ID);
        aIPlayerIDs.Insert(0, NTSettings.MAIN_OWNER_ID);

        // Buttons beyond the number of players are hidden, so only indexes that have a player can
        // be clicked.
        for (int i = 0; i < uiSwitchButtonsPlayers.linkedButtons.Count; i++)
        {
            if (i < aIPlayerIDs.Count)
            {
                uiSwitchButtonsPlayers.linkedButtons[i].gameObject.SetActive(true);
                uiSwitchButtonsPlayers.linkedButtons[i].SetText(AIPlayerManager.GetAIPlayer(aIPlayerIDs[i]).Title);
            }
            else
            {
                uiSwitchButtonsPlayers.linkedButtons[i].gameObject.SetActive(false);
            }
        }

        // Selects the first button without running its action, which avoids the click sound, and
        // then applies the main owner's statistics directly.
        uiSwitchButtonsPlayers.SetButtonClickedAtIndexWithOutAction(0);
        MakeButtonPlayerAction(0);
    }

    private void ButtonActionP0()
    {
        MakeButtonPlayerAction(0);
        AudioKeys.Play("aui_ui_click00");
    }

    private void ButtonActionP1()
    {
        MakeButtonPlayerAction(1);
        AudioKeys.Play("aui_ui_click00");
    }

    private void ButtonActionP2()
    {
        MakeButtonPlayerAction(2);
        AudioKeys.Play("aui_ui_click00");
    }

    private void ButtonActionP3()
    {
        MakeButtonPlayerAction(3);
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Rebuilds the same ordered ID list as ReInitButtonsOnNewGame on every call, so an index keeps
    /// matching the button labels as long as the set of players does not change.
    /// </summary>
    private void MakeButtonPlayerAction(int index)
    {
        List<int> aIPlayerIDs = AIPlayerManager.GetAllAIPlayerIDs();
        aIPlayerIDs.Sort((int x, int y) => x.CompareTo(y));
        aIPlayerIDs.Remove(NTSettings.MAIN_OWNER_ID);
        aIPlayerIDs.Insert(0, NTSettings.MAIN_OWNER_ID);

        // An index past the list falls back to ID 0. If GetAIPlayer finds no player for that ID,
        // the previous texts stay on screen.
        if (index >= aIPlayerIDs.Count)
        {
            CurrentPlayerStatisticsIndex = 0;
        }
        else
        {
            CurrentPlayerStatisticsIndex = aIPlayerIDs[index];
        }

        UpdatePlayerStatisticCurrent();
    }

    public void UpdatePanel()
    {
        // Each step writes only to its own containers, so the order matters only in that the
        // layout rebuild comes after all of them.
        UpdateStart();
        UpdateTrees();
        UpdateAnimals();
        UpdateThings();

        UpdatePlayerStatisticCurrent();
        UpdatePlayerStatisticTotal();

        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
    }

    private void UpdateStart()
    {
        // The division makes the check change at most once per 1000 units of play time, so the
        // shown times stay steady between samples.
        long timeGetFullPlayTime = NTTimeManager.GetFullPlayTime() / 1000;
        if (lastTimeUpdate != timeGetFullPlayTime)
        {
            lastTimeUpdate = timeGetFullPlayTime;
            lastFullPlayTimeValue = NTTimeManager.GetFullPlayTime();
            lastCurrentPlayTimeValue = NTTimeManager.GetCurrentPlayTime();
        }

        // After the first call the count stays 2, so ReInitLists returns early and only the texts
        // change.
        uiTextContainerStart.ReInitLists(2);
        uiTextContainerStart.ReInitTexts(0, LanguageManager.GetEntry("ui_statistics_playtime_full_title"), NTTimeManager.ConvertToDoublePointMappedValue(lastFullPlayTimeValue));
        uiTextContainerStart.ReInitTexts(1, LanguageManager.GetEntry("ui_statistics_playtime_current_title"), NTTimeManager.ConvertToDoublePointMappedValue(lastCurrentPlayTimeValue));
    }

    private void UpdateThings()
    {
        // The labels here are fixed strings, not language entries. The 22 rows must cover every
        // index used below, from 0 to 21.
        uiTextContainerThings.ReInitLists(22);
        uiTextContainerThings.ReInitTexts(0, "Events:", AIEventManager.AIEvents.Count.ToString());
        uiTextContainerThings.ReInitTexts(1, "EventsPre:", AIEventManager.AIPreEvents.Count.ToString());
        uiTextContainerThings.ReInitTexts(2, "ColonistAttacks:", AINpcManager.aiControllersAttack.Count.ToString());
        uiTextContainerThings.ReInitTexts(3, "ColonistGroups:", AINpcManager.aiControllersGroup.Count.ToString());
        uiTextContainerThings.ReInitTexts(4, "ColonistBreakDowns:", AINpcManager.aiControllersBreakDown.Count.ToString());
        uiTextContainerThings.ReInitTexts(5, "ColonistPGroups:", AINpcManager.aiControllersPlayerGroup.Count.ToString());
        uiTextContainerThings.ReInitTexts(6, "AnimalHerds:", AIAnimalManager.aiControllersAnimalHerd.Count.ToString());
        uiTextContainerThings.ReInitTexts(7, "AnimalNests:", AIAnimalManager.aiControllersAnimalNest.Count.ToString());
        uiTextContainerThings.ReInitTexts(8, "AnimalDefends:", AIAnimalManager.aiControllersAnimalDefend.Count.ToString());
        uiTextContainerThings.ReInitTexts(9, "AnimalQuests:", AIAnimalManager.aiControllersAnimalQuest.Count.ToString());
        uiTextContainerThings.ReInitTexts(10, "AnimalAttacks:", AIAnimalManager.aiControllersAnimalAttack.Count.ToString());
        uiTextContainerThings.ReInitTexts(11, "Colonists:", NpcManager.Npcs.Count.ToString());
        uiTextContainerThings.ReInitTexts(12, "Creatures:", (NpcManager.Npcs.Count + NpcManager.Animals.Count).ToString());
        uiTextContainerThings.ReInitTexts(13, "TPNs:", TerrainPathManager.TerrainPathNavigatorPool.CurrentIndex.ToString());
        // Shows used path ends against all path ends, for example "4 / 10".
        uiTextContainerThings.ReInitTexts(14, "PEs:", AIPathManager.UsedTerraniPathEnds.Count + " / " + AIPathManager.GetAllEnds());
        uiTextContainerThings.ReInitTexts(15, "BCRs", MainManager.BuildingManager.BuildComponentsToRepair.Count.ToString());
        uiTextContainerThings.ReInitTexts(16, "ICSpecial:", MainManager.ItemContainerManager.ItemContainersSpecial.Count.ToString());
        uiTextContainerThings.ReInitTexts(17, "TechTimeMod:", ScienceManager.SP_VALUE_MODIFIER.ToString("0.00"));
        uiTextContainerThings.ReInitTexts(18, "AIQAll:", AIQuestManager.AIQuestControllers.Count.ToString());
        uiTextContainerThings.ReInitTexts(19, "AIQActive:", AIQuestManager.GetActiveAIQuestControllers().ToString());
        uiTextContainerThings.ReInitTexts(20, "AIQILinks:", AIQuestManager.AIQuestItemIconLinks.Count.ToString());
        uiTextContainerThings.ReInitTexts(21, "BMIs:", BuildMoveManager.BuildMoveInfos.Count.ToString());
    }

    private void UpdatePlayerStatisticTotal()
    {
        UpdatePlayerStatistics(AIStatisticsManager.AIPlayerStatisticTotal, uiTextContainerPlayerTotalTrees, uiTextContainerPlayerTotalPlants, uiTextContainerPlayerTotalCreatures, uiTextContainerPlayerTotalTrade);
    }

    private void UpdatePlayerStatisticCurrent()
    {
        // Looks up the player by the stored ID. With no player the method returns, leaving the
        // last shown values.
        AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(CurrentPlayerStatisticsIndex);
        if (aiPlayer == null)
        {
            return;
        }

        UpdatePlayerStatistics(AIStatisticsManager.GetAIPlayerStatistic(aiPlayer.OwnerID), uiTextContainerPlayerTrees, uiTextContainerPlayerPlants, uiTextContainerPlayerCreatures, uiTextContainerPlayerTrade);
    }

    /// <summary>
    /// All four groups share tssDictPlayerStatistics. Each pass clears it, puts the total entry at
    /// index 0, adds up its values and renders them before the next pass clears the list again. A
    /// null statistic leaves all four containers unchanged.
    /// </summary>
    private void UpdatePlayerStatistics(AIPlayerStatistic aiPlayerStatistic, UITextContainer uTrees, UITextContainer uPlants, UITextContainer uCreatures, UITextContainer uTrade)
    {
        if (aiPlayerStatistic == null)
        {
            return;
        }

        tssDictPlayerStatistics.Clear();
        tssDictPlayerStatistics.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        // Creatures use Value0 for killed and Value1 for butchered. Entries with the same ItemID
        // merge into one row: entries for ItemID 7 with 3 killed and 1 butchered, and for ItemID 9
        // with 2 killed and 0 butchered, give totals of 5 and 1 and two rows.
        foreach (KeyValuePair<int, AIPlayerStatistic.CreatureStatistic> c in aiPlayerStatistic.CreatureStatistics)
        {
            TerrrainTreeStatisticInfo mainTTSI = tssDictPlayerStatistics[0];
            mainTTSI.Value0 += c.Value.KilledCount;
            mainTTSI.Value1 += c.Value.ButcheredCount;

            TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictPlayerStatistics, c.Value.ItemID, ItemDataBase.TryGetName(c.Value.ItemID));
            ttsi.Value0 += c.Value.KilledCount;
            ttsi.Value1 += c.Value.ButcheredCount;
        }

        ReInitPlayerStatistics(uCreatures);


        tssDictPlayerStatistics.Clear();
        tssDictPlayerStatistics.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        // Plants use Value0 for harvested and Value1 for seeded.
        foreach (KeyValuePair<int, AIPlayerStatistic.TerrainPlantStatistic> p in aiPlayerStatistic.TerrainPlantStatistics)
        {
            TerrrainTreeStatisticInfo mainTTSI = tssDictPlayerStatistics[0];
            mainTTSI.Value0 += p.Value.HarvestedCount;
            mainTTSI.Value1 += p.Value.SeededCount;

            TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictPlayerStatistics, p.Value.ItemID, ItemDataBase.TryGetName(p.Value.ItemID));
            ttsi.Value0 += p.Value.HarvestedCount;
            ttsi.Value1 += p.Value.SeededCount;
        }

        ReInitPlayerStatistics(uPlants);


        tssDictPlayerStatistics.Clear();
        tssDictPlayerStatistics.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        // Trees add CutCount to both values, so both columns show the cut count.
        foreach (KeyValuePair<int, AIPlayerStatistic.TerrainTreeStatistic> t in aiPlayerStatistic.TerrainTreeStatistics)
        {
            TerrrainTreeStatisticInfo mainTTSI = tssDictPlayerStatistics[0];
            mainTTSI.Value0 += t.Value.CutCount;
            mainTTSI.Value1 += t.Value.CutCount;

            TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictPlayerStatistics, t.Value.ItemID, ItemDataBase.TryGetName(t.Value.ItemID));
            ttsi.Value0 += t.Value.CutCount;
            ttsi.Value1 += t.Value.CutCount;
        }

        ReInitPlayerStatistics(uTrees);


        tssDictPlayerStatistics.Clear();
        tssDictPlayerStatistics.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        // Trade uses Value0 for barter sold and Value1 for barter got.
        foreach (KeyValuePair<int, AIPlayerStatistic.ItemTradeStatistic> i in aiPlayerStatistic.ItemTradeStatistics)
        {
            TerrrainTreeStatisticInfo mainTTSI = tssDictPlayerStatistics[0];
            mainTTSI.Value0 += i.Value.BarterSold;
            mainTTSI.Value1 += i.Value.BarterGot;

            TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictPlayerStatistics, i.Value.ItemID, ItemDataBase.TryGetName(i.Value.ItemID));
            ttsi.Value0 += i.Value.BarterSold;
            ttsi.Value1 += i.Value.BarterGot;
        }

        ReInitPlayerStatistics(uTrade);
    }

    /// <summary>
    /// Renders the shared list. Entry 0 fills the title row, with Value1 in text 1 and Value0 in
    /// text 2. Every later entry becomes row i - 1 in the order it was first seen, because
    /// GetTTSByID appends new entries.
    /// </summary>
    private void ReInitPlayerStatistics(UITextContainer ui)
    {
        // Count is at least 1 because the total entry is always added, so this never asks for
        // fewer than zero rows.
        ui.ReInitLists(tssDictPlayerStatistics.Count - 1);
        ui.uiTextTitle.Texts[1].text = tssDictPlayerStatistics[0].Value1.ToString();
        ui.uiTextTitle.Texts[2].text = tssDictPlayerStatistics[0].Value0.ToString();

        for (int i = 1; i < tssDictPlayerStatistics.Count; i++)
        {
            ui.ReInitTexts(i - 1, tssDictPlayerStatistics[i].Name, tssDictPlayerStatistics[i].Value1.ToString(), tssDictPlayerStatistics[i].Value0.ToString());
        }
    }

    /// <summary>
    /// Scratch list reused on every call to avoid allocating a new list each refresh.
    /// </summary>
    private List<TerrrainTreeStatisticInfo> tssDictPlayerStatistics = new List<TerrrainTreeStatisticInfo>();

    // animals
    public void UpdateAnimals()
    {
        // Value0 counts the creatures in herds and Value1 counts the herds. Two herds of the same
        // animal with 4 and 3 creatures give one row with 2 herds and 7 animals.
        tssDictAnimals.Clear();
        tssDictAnimals.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        foreach (AIControllerAnimalHerd aiah in AIAnimalManager.aiControllersAnimalHerd)
        {
            TerrrainTreeStatisticInfo mainTTSI = tssDictAnimals[0];
            mainTTSI.Value0 += aiah.Creatures.Count;
            mainTTSI.Value1 += 1;

            // Herds are grouped by their animal item ID. The combined item name is used only when
            // a row is first created.
            TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictAnimals, aiah.ItemAnimal.PSIItem.ID, ItemDataBase.TryGetItemNameCombined(aiah.ItemAnimal));
            ttsi.Value0 += aiah.Creatures.Count;
            ttsi.Value1 += 1;
        }

        uiTextContainerAnimals.ReInitLists(tssDictAnimals.Count - 1);
        uiTextContainerAnimals.uiTextTitle.Texts[1].text = tssDictAnimals[0].Value1.ToString();
        uiTextContainerAnimals.uiTextTitle.Texts[2].text = tssDictAnimals[0].Value0.ToString();

        for (int i = 1; i < tssDictAnimals.Count; i++)
        {
            uiTextContainerAnimals.ReInitTexts(i - 1, tssDictAnimals[i].Name, tssDictAnimals[i].Value1.ToString(), tssDictAnimals[i].Value0.ToString());
        }
    }

    private List<TerrrainTreeStatisticInfo> tssDictAnimals = new List<TerrrainTreeStatisticInfo>();
    /// <summary>
    /// Walks every chunk of the 3D chunk grid once and fills the tree and plant lists in the same
    /// pass. Value0 counts all instances. Value1 counts those whose expire timer has not finished.
    /// </summary>
    public void UpdateTrees()
    {
        tssDictTrees.Clear();
        tssDictTrees.Add(new TerrrainTreeStatisticInfo() { IsMain = true });
        tssDictPlants.Clear();
        tssDictPlants.Add(new TerrrainTreeStatisticInfo() { IsMain = true });

        for (int x = 0; x < MainManager.TerrainManager.TerrainChunks3YSize.x; x++)
        {
            for (int y = 0; y < MainManager.TerrainManager.TerrainChunks3YSize.y; y++)
            {
                for (int z = 0; z < MainManager.TerrainManager.TerrainChunks3YSize.z; z++)
                {
                    // Indexes the grid with the bounds from TerrainChunks3YSize, so those bounds
                    // must not go past the array.
                    TerrainChunk3Y tc3y = MainManager.TerrainManager.TerrainChunks3Y[x, y, z];
                    foreach (KeyValuePair<ItemTerrainTree, TerrainChunkItemTerrainTrees> kvp in tc3y.TerrainChunkTreesDict)
                    {
                        TerrrainTreeStatisticInfo mainTTSI = tssDictTrees[0];
                        mainTTSI.Value0 += kvp.Value.TerrainTrees.Count;

                        // The same tree type found in several chunks adds into one row, because
                        // rows are matched by item ID.
                        TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictTrees, kvp.Value.ItemTerrainTree.PSIItem.ID, kvp.Value.ItemTerrainTree.PSIItem.Title);
                        ttsi.Value0 += kvp.Value.TerrainTrees.Count;

                        foreach (KeyValuePair<TerrainBlock, TerrainTree> kvpTT in kvp.Value.TerrainTrees)
                        {
                            // Only trees whose timer is still running count toward Value1, for the
                            // row and the total alike.
                            if (!kvpTT.Value.NTTimerExpire.IsFinished())
                            {
                                mainTTSI.Value1++;
                                ttsi.Value1++;
                            }
                        }
                    }

                    foreach (KeyValuePair<ItemTerrainPlant, TerrainChunkItemTerrainPlants> kvp in tc3y.TerrainChunkPlantsDict)
                    {
                        TerrrainTreeStatisticInfo mainTTSI = tssDictPlants[0];
                        mainTTSI.Value0 += kvp.Value.TerrainPlants.Count;

                        TerrrainTreeStatisticInfo ttsi = GetTTSByID(tssDictPlants, kvp.Value.ItemTerrainPlant.PSIItem.ID, kvp.Value.ItemTerrainPlant.PSIItem.Title);
                        ttsi.Value0 += kvp.Value.TerrainPlants.Count;

                        foreach (KeyValuePair<TerrainBlock, TerrainPlant> kvpTT in kvp.Value.TerrainPlants)
                        {
                            if (!kvpTT.Value.NTTimerExpire.IsFinished())
                            {
                                mainTTSI.Value1++;
                                ttsi.Value1++;
                            }
                        }
                    }
                }
            }
        }

        // trees

        uiTextContainerTrees.ReInitLists(tssDictTrees.Count - 1);
        // Title text 1 shows the running-timer count and text 2 shows the total count, the same
        // order used by the rows.
        uiTextContainerTrees.uiTextTitle.Texts[1].text = tssDictTrees[0].Value1.ToString();
        uiTextContainerTrees.uiTextTitle.Texts[2].text = tssDictTrees[0].Value0.ToString();

        for (int i = 1; i < tssDictTrees.Count; i++)
        {
            uiTextContainerTrees.ReInitTexts(i - 1, tssDictTrees[i].Name, tssDictTrees[i].Value1.ToString(), tssDictTrees[i].Value0.ToString());
        }

        // plants

        uiTextContainerPlants.ReInitLists(tssDictPlants.Count - 1);
        uiTextContainerPlants.uiTextTitle.Texts[1].text = tssDictPlants[0].Value1.ToString();
        uiTextContainerPlants.uiTextTitle.Texts[2].text = tssDictPlants[0].Value0.ToString();

        for (int i = 1; i < tssDictPlants.Count; i++)
        {
            uiTextContainerPlants.ReInitTexts(i - 1, tssDictPlants[i].Name, tssDictPlants[i].Value1.ToString(), tssDictPlants[i].Value0.ToString());
        }
    }

    /// <summary>
    /// Accumulator for one row. ID and Name identify the item type, and the meaning of Value0 and
    /// Value1 depends on the group being built.
    /// </summary>
    private class TerrrainTreeStatisticInfo
    {
        public bool IsMain = false;
        public int ID;
        public string Name;
        public int Value0 = 0;
        public int Value1 = 0;
    }
    private List<TerrrainTreeStatisticInfo> tssDictTrees = new List<TerrrainTreeStatisticInfo>();
    private List<TerrrainTreeStatisticInfo> tssDictPlants = new List<TerrrainTreeStatisticInfo>();

    /// <summary>
    /// Linear search by ID that returns the existing entry, or else appends a new one with the
    /// given name. The name is stored only on creation, so the first name seen for an ID is the one
    /// kept. Each lookup scans the whole list, entry 0 included.
    /// </summary>
    private TerrrainTreeStatisticInfo GetTTSByID(List<TerrrainTreeStatisticInfo> tssList, int id, string name)
    {
        foreach (TerrrainTreeStatisticInfo ttsi in tssList)
        {
            if (ttsi.ID == id)
            {
                return ttsi;
            }
        }
        TerrrainTreeStatisticInfo ttsiNew = new TerrrainTreeStatisticInfo();
        ttsiNew.ID = id;
        ttsiNew.Name = name;
        tssList.Add(ttsiNew);
        return ttsiNew;
    }

    /// <summary>
    /// Serializable so its references can be set in the inspector as part of the panel. It keeps
    /// row objects and shows or hides them instead of destroying them.
    /// </summary>
    [Serializable]
    public class UITextContainer
    {
        [SerializeField]
        public UITopStatisticsWorldTextSlotPanelScript uiTextTitle;

        [SerializeField]
        public GameObject prefabUIText;

        [SerializeField]
        public Transform parentUIText;

        [SerializeField]
        public RectTransform contentUITexts;

        /// <summary>
        /// Row count from the last ReInitLists. It starts at 0, so a first call with 0 returns
        /// without any work.
        /// </summary>
        private int lastCount = 0;

        public List<UITopStatisticsWorldTextSlotPanelScript> uiTexts = new List<UITopStatisticsWorldTextSlotPanelScript>();

        public void ReInitLists(int count)
        {
            if (count == lastCount)
            {
                return;
            }

            lastCount = count;

            // Rows are created only when too few exist and are never destroyed. With 5 rows and a
            // count of 3, rows 3 and 4 are hidden; a later count of 6 creates one new row and
            // shows all six.
            for (int i = 0; i < count; i++)
            {
                if (uiTexts.Count <= i)
                {
                    // uiTexts is passed in, and the check on the next iteration reads its count.
                    UITools.CreateAndLinkPanelPrefab(prefabUIText, parentUIText, uiTexts);
                }
            }

            for (int i = 0; i < uiTexts.Count; i++)
            {
                uiTexts[i].gameObject.SetActive(i < count);
            }

            // Runs only when the count changed, because unchanged counts return early above.
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentUITexts);
        }

        /// <summary>
        /// Writes msgs[i] into text slot i of row index. The row must exist, so ReInitLists must
        /// first be called with a count above index. Passing fewer messages than slots leaves the
        /// other slots unchanged.
        /// </summary>
        public void ReInitTexts(int index, params string[] msgs)
        {
            for (int i = 0; i < msgs.Length; i++)
            {
                uiTexts[index].Texts[i].text = msgs[i];
            }
        }
    }

    /// <summary>
    /// Closing goes through the main panel, which closes all top panels.
    /// </summary>
    public void ButtonActionClose()
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
    }
}
