using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Saving the running game from its menu and loading it again from the main menu. Each
// test ends with a loaded game running, for the tests that follow on the shared game.
[Collection("Loaded game")]
public class SaveLoadTests
{
    readonly StartedGame game;

    public SaveLoadTests(ChangedGame changed) => game = changed.Game;

    // The in-game menu (exit key) opens the save page; the typed name is saved.
    string SaveFromMenu(string name)
    {
        return game.Play(7, "key Escape", null, "call UITopSettingsPanelScript.ButtonActionSaveGame", null,
            "call SaveAndLoadManager.TryCreateSaveName \"" + name + "\"",
            "call UISaveLoadPanelScript.ButtonActionInputFieldSaveName", "call UISaveLoadPanelScript.ButtonActionSave");
    }

    // Back to the main menu.
    void Exit()
    {
        var lines = new List<string> { "call UITopSettingsPanelScript.ButtonActionExitToMainMenu" };
        lines.AddRange(new string[200]);
        game.Play(lines.Count, lines.ToArray());
    }

    // Back to the main menu, Load Game, the slot (newest first: 0 is the save made on exit), ready.
    string ExitAndLoad(int slot)
    {
        Exit();
        return Load(slot);
    }

    string Load(int slot)
    {
        var lines = new List<string> { "call UIMainPanelScript.ButtonActionLoadGame" };
        lines.AddRange(new string[250]);
        lines.Add("call UISaveLoadSlotPanelScript#" + slot + ".ButtonActionSelect");
        lines.Add(null);
        lines.Add("call UINetworkReadyPanelScript#2.ButtonActionReady");
        string text = game.Play(lines.Count + 10, lines.ToArray());
        // Plays on in short steps until the game runs or the load gave up (the colonists walk on
        // from their saved places as soon as it runs).
        for (int i = 0; i < 100 && !NTSettings.IS_SCENE_LOADED && !text.Contains("ERROR in Loading"); i++)
        {
            text += game.Play(10);
        }
        return text;
    }

    static int NpcKey(Npc npc) => npc.NTIdentity.ID;

    // The item piles on the ground, corpses left out (the save leaves them out).
    static int Piles() => MainManager.ItemContainerManager.itemContainers.Values.Count(c => c.ItemSlot.ItemUnit.ReferencedObject == null);

    // The finished build components (walls, furniture, power parts): identity, item and block.
    static string[] BuildComponents() => MainManager.BuildingManager.BuildComponentsAll
        .Select(b => b.NTIdentity.ID + " " + b.ItemBuildComponent.PSIItem.ID + " " + b.TerrainBlock.TerrainBlockIndex).OrderBy(s => s).ToArray();

    // The stockpile and plant zones: identity, name, type, blocks and the items a stockpile refuses.
    static string[] Zones() => MainManager.TerrainZoneManager.TerrainZonesItems.Cast<TerrainZone>().Concat(MainManager.TerrainZoneManager.TerrainZonesPlants)
        .Select(z => z.NTIdentity.ID + " " + z.Name + " " + z.Type + " " + string.Join(",", z.TerrainBlockZoneAreaDict.Keys.Select(b => b.TerrainBlockIndex).OrderBy(i => i.x).ThenBy(i => i.z)) + " "
            + string.Join(",", ((z as TerrainZoneItems)?.TerrainZoneItemAllowedInfos.Values.Where(a => !a.ATIs[0].IsAllowed) ?? Enumerable.Empty<TerrainZoneItemAllowedInfo>()).Select(a => a.ItemID).OrderBy(i => i)))
        .OrderBy(s => s).ToArray();

    static string Aim(int dx, int dz, TerrainBlock from)
    {
        Vector3 p = TF.GetTerrainBlockGlobalTopMiddlePosition(TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[from.TerrainBlockIndex.x + dx, 40, from.TerrainBlockIndex.z + dz]));
        return string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", p.x, p.y, p.z);
    }

    // The trees and plants marked to be cut and the rocks marked to be mined: the job's identity and the target's block.
    static string[] Marks() => NpcJobBuildComponentAction.TerrainJobsCutTree.Values.Select(j => j.NTIdentity.ID + " tree " + j.TerrainTree.TerrainBlock.TerrainBlockIndex)
        .Concat(NpcJobBuildComponentAction.TerrainJobsMineBlock.Values.Select(j => j.NTIdentity.ID + " rock " + j.TerrainRock.TerrainBlock.TerrainBlockIndex))
        .Concat(TerrainJobManager.TerrainJobsCutPlant.Values.Select(j => j.NTIdentity.ID + " plant " + j.TerrainPlant.TerrainBlock.TerrainBlockIndex)).OrderBy(s => s).ToArray();

    // The running visits (wanderers): event, kind and the npcs of its group.
    static string[] Visits() => AIEventManager.AIEvents.OfType<AIEventColonistRequest>()
        .Select(e => e.EventID + " " + e.ItemAIEvent.ID + " " + string.Join(",", e.AIController.Npcs.Select(NpcKey).OrderBy(k => k))).OrderBy(s => s).ToArray();

    // The nearest unmarked target's block to the block on its level with no higher ground around (in view).
    static TerrainBlock Unmarked<T>(TerrainBlock from, Func<T, TerrainBlock> block, Func<T, bool> marked) where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>()
        .Where(t => block(t) != null && !marked(t)).Select(block).Where(b => Enumerable.Range(0, 9).All(n =>
            TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[b.TerrainBlockIndex.x - 1 + n % 3, 40, b.TerrainBlockIndex.z - 1 + n / 3]).TerrainBlockIndex.y <= b.TerrainBlockIndex.y))
        .OrderBy(b => Vector3.SqrMagnitude(b.TerrainBlockIndex - from.TerrainBlockIndex)).First();

    // The terrain job menu's tool (1 cut tree, 2 mine, 4 cut plant) over the block, the view over it and back.
    void Mark(int mode, TerrainBlock block)
    {
        Vector3Int at = block.TerrainBlockIndex;
        Vector3 top = TF.GetTerrainBlockGlobalTopMiddlePosition(block);
        string aim = string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", top.x, top.y, top.z);
        game.Play(15, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu",
            "call UITerrainJobMenuPanelScript.ButtonActionMode " + mode, aim, "press 0", null, aim, "release 0", null, "call ModeChangeManager.SetModeNull", "cam load");
    }

    [Fact]
    public void SavedGameLoadsFromTheMainMenuAsItWas()
    {
        string name = "Colony " + DateTime.Now.Ticks;
        // A stockpile dragged with the zone menu over two free blocks that the view sees, and
        // renamed (a name with a letter outside ASCII).
        TerrainBlock start = game.StartColonistBlocks[0], zone = BuildTests.FreeGround(-8, 2);
        Vector3Int at = zone.TerrainBlockIndex;
        game.Play(4, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}");
        game.Play(10, "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems",
            Aim(0, 0, zone), "press 0", null, Aim(1, 0, zone), "release 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionClose", "cam load");
        // The zone panel's name field hands its text to SendSetNewTerrainZoneName (the stand-in's
        // scene shares one input field between the panels, so the test hands it on).
        MainManager.TerrainZoneManager.SendSetNewTerrainZoneName(MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(zone).TerrainZoneItem, "Vorräte", null);
        // A tree, a rock and a plant marked with the terrain job menu's tools; wanderers come (the console's event 32).
        Mark(1, Unmarked<TerrainTree>(start, t => t.TerrainBlock, NpcJobBuildComponentAction.TerrainJobsCutTree.ContainsKey));
        Mark(2, Unmarked<TerrainRock>(start, r => r.TerrainBlock, NpcJobBuildComponentAction.TerrainJobsMineBlock.ContainsKey));
        Mark(4, Unmarked<TerrainPlant>(start, p => p.TerrainBlock, TerrainJobManager.TerrainJobsCutPlant.ContainsKey));
        game.Play(3, "uc1234", "aievent 32 0", null);
        SaveFromMenu(name);
        int seed = TerrainMapManager.RANDOMSEED;
        string world = TerrainMapManager.WorldName;
        long time = NTTimeManager.NTTimeGame;
        int piles = Piles();
        string[] buildComponents = BuildComponents();
        string[] zones = Zones();
        string[] marks = Marks();
        string[] visits = Visits();
        var dead = NpcManager.NpcsMainPlayer.Where(n => n.NpcStatusController.IsDead()).Select(NpcKey).ToList();
        var npcs = NpcManager.NpcsMainPlayer.ToDictionary(NpcKey, n => (n.transform.position,
            n.NpcJobController.NpcJobSections.Select(s => s.Priority + "/" + s.IsOn).ToArray(),
            n.NpcStatusController.StatusFoodController.AchievedValue, n.NpcStatusController.StatusSleepController.AchievedValue));
        game.Play(30);
        Assert.True(File.Exists(Application.dataPath + SaveAndLoadManager.LOC_SAVE_FILES + name + SaveAndLoadManager.END_SDATA));

        ExitAndLoad(1);

        Assert.Equal(name, SaveAndLoadManager.CurrentSaveFileInfo.SaveHead.Name);
        Assert.True(NTSettings.IS_SCENE_LOADED);
        Assert.Equal(UIManager.UIMODE.GAME, MainManager.UIManager.CurrentUIMode);
        Assert.Equal(seed, TerrainMapManager.RANDOMSEED);
        Assert.Equal(world, TerrainMapManager.WorldName);
        Assert.InRange(NTTimeManager.NTTimeGame, time, time + 60000L);
        Assert.Equal(piles, Piles());
        Assert.NotEmpty(buildComponents);
        Assert.Equal(buildComponents, BuildComponents());
        // Each loaded craft station lists its recipes once.
        Assert.All(MainManager.BuildingManager.BuildComponentsAll.OfType<BuildComponentCraft>(), c =>
            Assert.Equal(((ItemBuildComponentCraft)c.ItemBuildComponent).PSIBuildCraftInfo.ItemIdsToCraft.Count, c.CraftInfo.CraftItemsCraft.Count));
        Assert.Contains(zones, z => z.Contains(" Vorräte "));
        Assert.Equal(zones, Zones());
        Assert.Equal(3, marks.Select(m => m.Split(' ')[1]).Distinct().Count());
        Assert.Equal(marks, Marks());
        Assert.NotEmpty(visits);
        Assert.Equal(visits, Visits());
        Assert.Equal(npcs.Keys.OrderBy(k => k), NpcManager.NpcsMainPlayer.Select(NpcKey).OrderBy(k => k));
        float since = NTTimeManager.NTTimeGame - time;
        foreach (Npc npc in NpcManager.NpcsMainPlayer)
        {
            Assert.Equal(npcs[NpcKey(npc)].Item2, npc.NpcJobController.NpcJobSections.Select(s => s.Priority + "/" + s.IsOn).ToArray());
            if (dead.Contains(NpcKey(npc)))
            {
                continue; // a dead colonist's corpse is an item, and the save leaves corpses out
            }
            Assert.True(Vector3.Distance(npcs[NpcKey(npc)].Item1, npc.transform.position) < 4f, NpcKey(npc) + " moved away from " + npcs[NpcKey(npc)].Item1 + " to " + npc.transform.position);
            // Food and sleep as saved, changed only by the game time since the save.
            Assert.InRange(npc.NpcStatusController.StatusFoodController.AchievedValue, npcs[NpcKey(npc)].Item3 - since * StatusFoodController.DECREASE_PER_MS - 0.5f, npcs[NpcKey(npc)].Item3 + 0.5f);
            Assert.InRange(npc.NpcStatusController.StatusSleepController.AchievedValue, npcs[NpcKey(npc)].Item4 - since * StatusSleepController.DECREASE_PER_MS - 0.5f,
                npcs[NpcKey(npc)].Item4 + since * StatusSleepController.INCREASE_PER_MS + 0.5f);
        }
    }

    // The blueprints: block, item, delivered items and build progress.
    static Dictionary<string, (int[] items, float progress)> Blueprints() => MainManager.BuildingManager.BuildPreManager.BuildComponentsPre
        .ToDictionary(p => p.TerrainBlock.TerrainBlockIndex + " " + p.ItemBuildComponent.PSIItem.ID, p => (p.BCIB.BCIBSlots.Select(b => b.ItemUnitResource.Count).ToArray(), p.NTProgressController.AchievedUnits));

    // Two wall blueprints dragged with the construction tab, one given wood by colonists at work,
    // are saved; the game left to the main menu leaves none of its objects; loaded, the blueprints
    // stand as saved and colonists build them, each wall once.
    [Fact]
    public void BlueprintsComeBackAndALeftGameLeavesNoObjects()
    {
        TerrainBlock first = BuildTests.FreeGround(-12, 2);
        Vector3Int at = first.TerrainBlockIndex;
        TerrainBlock[] line = { TF.TerrainBlockTopBlock(first), TF.TerrainBlockTopBlock(BuildTests.Ground(at.x + 1, at.z)) };
        game.Play(15, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsConstruction", "call UIItemSelectionSlotPanelScript.ButtonActionItem",
            BuildTests.AimAt(first), "press 0", BuildTests.AimAt(TF.TerrainBlockBottomBlock(line[1])), "release 0", null, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
        BuildComponentPre[] pres = line.Select(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre).ToArray();
        Assert.All(pres, Assert.NotNull);
        // A wood beside them and work hours until a colonist has brought it (the hours set back after;
        // colonists of a game loaded just before spend their first hour idle).
        Vector3Int woodAt = BuildTests.FreeGround(2).TerrainBlockIndex;
        var (hours, back) = StartedGame.WorkHours(4);
        try
        {
            game.Play(hours.Length + 2, new[] { "uc1234", $"item 100 1 {woodAt.x} {woodAt.y} {woodAt.z}" }.Concat(hours).ToArray());
            for (int i = 0; i < 500 && !pres.Any(p => p.BCIB.BCIBSlots.Sum(b => b.ItemUnitResource.Count) > 0); i++)
            {
                game.Play(10);
            }
        }
        finally
        {
            game.Play(back.Length + 1, back);
        }
        SaveFromMenu("Blueprints " + DateTime.Now.Ticks);
        var saved = Blueprints();
        Assert.Contains(saved.Values, b => b.items.Sum() > 0);
        int walls = MainManager.BuildingManager.BuildComponentsWall.Count;

        Exit();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BuildComponentBase)));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Creature)));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(ItemContainer)));

        Load(1);
        var loaded = Blueprints();
        Assert.Equal(saved.Keys.OrderBy(k => k), loaded.Keys.OrderBy(k => k));
        foreach (var b in saved)
        {
            // as saved; colonists may have gone on for the few frames since the load
            Assert.True(b.Value.items.Zip(loaded[b.Key].items, (s, l) => s <= l).All(x => x) && b.Value.progress <= loaded[b.Key].progress,
                b.Key + " saved " + string.Join(",", b.Value.items) + " " + b.Value.progress + ", loaded " + string.Join(",", loaded[b.Key].items) + " " + loaded[b.Key].progress);
        }
        Assert.Equal(walls, UnityEngine.Object.FindObjectsOfType(typeof(BuildComponentWall)).Length);
        // The loaded world's blocks; colonists at work finish the blueprints (after their idle hour).
        line = line.Select(b => TF.GetTerrainBlockAtIndex(b.TerrainBlockIndex)).ToArray();
        BuildTests.PlayWorkHours(game, 4, BuildTests.FreeGround(2), () => line.All(b => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b) != null));
        Assert.All(line, b => Assert.NotNull(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b)));
        Assert.Equal(MainManager.BuildingManager.BuildComponentsWall.Count, UnityEngine.Object.FindObjectsOfType(typeof(BuildComponentWall)).Length);
    }

    [Fact]
    public void CorruptSaveIsRefusedWithTheGamesMessage()
    {
        // A save whose data file can't be written (a folder in its place) is not listed, and the
        // game saves again.
        string blocked = "Blocked " + DateTime.Now.Ticks;
        Directory.CreateDirectory(Application.dataPath + SaveAndLoadManager.LOC_SAVE_FILES + blocked + SaveAndLoadManager.END_SDATA);
        SaveFromMenu(blocked);
        game.Play(30);
        Assert.False(SaveAndLoadManager.IsSaving);
        Assert.DoesNotContain(SaveAndLoadManager.SaveFileInfos, i => i.SaveHead.Name == blocked);

        string name = "Corrupt " + DateTime.Now.Ticks;
        SaveFromMenu(name);
        // Wait for the save thread to write both files, then spoil the data file.
        game.Play(30);
        File.WriteAllBytes(Application.dataPath + SaveAndLoadManager.LOC_SAVE_FILES + name + SaveAndLoadManager.END_SDATA, new byte[] { 1, 2, 3, 4, 5 });

        string text = ExitAndLoad(1);

        Assert.Contains(LanguageManager.GetEntry("ui_network_connectinfo_msg_error_loading"), text);
        Assert.False(NTSettings.IS_SCENE_LOADED);

        // Deleted from the load page (selected, its players mapped; the delete button and yes), the
        // corrupt save leaves no player mapping behind.
        var lines = new List<string> { "call UIMainPanelScript.ButtonActionLoadGame" };
        lines.AddRange(new string[250]);
        lines.AddRange(new[] { "call UISaveLoadSlotPanelScript#1.ButtonActionSelect", null, "show UIDropDownMenu", "call UISaveLoadPanelScript.ButtonActionDelete", null, "call UIMainSurePanelScript.ButtonActionYes", null, "show UIDropDownMenu" });
        string[] deleted = game.Play(lines.Count + 1, lines.ToArray()).Split("calling UIMainSurePanelScript.ButtonActionYes");
        Assert.Contains("UIDropDownMenu.textCurrent", deleted[0]);
        Assert.Contains("no UIDropDownMenu #0 in the scene (0 active)", deleted[1]);

        // The save made on exit still loads: the game runs on.
        lines.Clear();
        lines.Add("call UISaveLoadSlotPanelScript#0.ButtonActionSelect");
        lines.Add(null);
        lines.Add("call UINetworkReadyPanelScript#2.ButtonActionReady");
        lines.AddRange(new string[800]);
        game.Play(lines.Count, lines.ToArray());
        Assert.True(NTSettings.IS_SCENE_LOADED);
        Assert.NotEmpty(NpcManager.NpcsMainPlayer);
    }
}
