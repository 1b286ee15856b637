using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Crafting at a table built in the started new game: a click on the table shows its recipes,
// a recipe with the count typed in goes into the table's queue, and the colonists carry the
// ingredients in and craft.
[Collection("Last jobs")]
public class CraftingTests
{
    readonly StartedGame game;

    public CraftingTests(ChangedGame changed) => game = changed.Game;

    // A flat free ground block west of the colonists (the build tests take the east).
    static TerrainBlock FreeGround(int dz)
    {
        Vector3Int near = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0].NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        for (int x = near.x - 3; ; x--)
        {
            TerrainBlock b = BuildTests.Ground(x, near.z + dz);
            if (b != null && BuildTests.IsFlat(b) && !MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(b) && MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(b)) == null
                && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b) == null && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(TF.TerrainBlockBottomBlock(b)) == null && BuildTests.IsSeen(b))
            {
                return b;
            }
        }
    }

    static string Item(int id, int count, TerrainBlock b) => string.Format("item {0} {1} {2} {3} {4}", id, count, b.TerrainBlockIndex.x, b.TerrainBlockIndex.y, b.TerrainBlockIndex.z);

    // The view moved over the block (the colonists may have walked off the screen).
    static string GoTo(TerrainBlock b) => string.Format("goto {0} {1} {2}", b.TerrainBlockIndex.x, b.TerrainBlockIndex.y, b.TerrainBlockIndex.z);

    // Plays in steps of 100 frames until done (at most the rounds), the colonists' day plan all
    // work hours meanwhile (free time is spent on entertainment), put back after.
    string PlayWorking(int rounds, Func<bool> done, params string[] first)
    {
        // (the colonists fed first: a hungry one of the long shared game eats the berries given for the
        // meal; and those hurt in earlier fights brought back, who would keep to their beds)
        NpcManager.NpcsMainPlayer.ForEach(n => n.NpcStatusController.StatusFoodController.AchievedValue = n.NpcStatusController.StatusFoodController.FinalValue);
        Npc[] hurt = NpcManager.NpcsMainPlayer.Where(n => n.NpcStatusController.CurrentHealth < n.NpcStatusController.MaxHealth).ToArray();
        if (hurt.Length > 0) AnimalTests.BringBack(game, hurt);
        var (hours, back) = StartedGame.WorkHours(24);
        var work = new List<string>(first);
        work.AddRange(hours);
        try
        {
            string text = game.Play(work.Count + 1, work.ToArray());
            for (int i = 0; i < rounds && !done(); i++)
            {
                game.Play(100);
            }
            return text;
        }
        finally
        {
            game.Play(back.Length + 1, back);
        }
    }

    // A workbench (or the craft tab's Nth table) placed from the build menu and built by the
    // colonists from wood spawned beside it (what menu is open is closed first: the build menu's
    // button closes an open one).
    BuildComponentCraft BuildTable(TerrainBlock target, int n = 0)
    {
        TerrainBlock top = TF.TerrainBlockTopBlock(target);
        string text = PlayWorking(100, () => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(top) != null,
            "call UIBuildMenuPanelScript.ButtonActionClose", "uc1234", GoTo(target), null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "call UIItemSelectionSlotPanelScript#" + n + ".ButtonActionItem", BuildTests.AimAt(target), "click 0", null,
            "call UIBuildMenuPanelScript.ButtonActionClose", Item(100, 5, FreeGround(2)));
        BuildComponentCraft table = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(top);
        BuildComponentPre pre = MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(top);
        Assert.True(table != null, "blueprint " + (pre == null ? "none" : "items " + pre.BCIB.IsFull + ", progress " + pre.NTProgressController.IsFinished())
            + ", colonists: " + string.Join("; ", NpcManager.NpcsMainPlayer.Select(n => n.NpcJobController.CurrentJob?.GetDescriptionFromJob())) + "\n" + text);
        return table;
    }

    // The count field's number in the open job panel (the player types it, the field's end of edit
    // calls the panel's handler).
    static string TypeCount(int count)
    {
        int n = Array.FindIndex(UnityEngine.Object.FindObjectsOfType(typeof(TMP_InputField)), f => f.name == "UIBuildComponentCraftJobSetPanelScript.inputFieldCount");
        return "call TMP_InputField#" + n + ".set_text " + count;
    }

    // The line that shows a text of a panel (the text field's object, as TypeCount finds a field).
    static string ShowText(string field) => "show TextMeshProUGUI " + Array.FindIndex(UnityEngine.Object.FindObjectsOfType(typeof(TextMeshProUGUI)), f => f.name == field);

    // The table selected (once no colonist stands at it, whom the click would select), its craft
    // (or other) part and recipe chosen, the job panel set (its lines), the count typed in and the
    // job ordered.
    string Order(TerrainBlock target, int count, string part = "Craft", params string[] set)
    {
        Vector3 at = TF.GetTerrainBlockGlobalTopMiddlePosition(target);
        for (int i = 0; i < 20 && NpcManager.NpcsMainPlayer.Any(n => Vector3.Distance(n.NpcMoveController.GetCurrentPosition(), at) < 2f); i++)
        {
            game.Play(50);
        }
        var lines = new List<string> { GoTo(target), null, BuildTests.AimAt(target), "click 0", null, "call UIBuildComponentCraftJobTypeSelectPanelScript.ButtonAction" + part,
            "call UIBuildComponentCraftItemSlotPanelScript.ButtonActionItem" };
        lines.AddRange(set);
        lines.AddRange(new[] { TypeCount(count), "call UIBuildComponentCraftJobSetPanelScript.InputFieldActionCount", "call UIBuildComponentCraftJobSetPanelScript.ButtonActionCraft", "show UIBuildComponentCraftPanelScript" });
        return game.Play(lines.Count + 1, lines.ToArray());
    }

    [Fact]
    public void TwoMealsOrderedAtATableAreCraftedFromBerries()
    {
        TerrainBlock target = FreeGround(0);
        BuildComponentCraft table = BuildTable(target);
        string shown = Order(target, 2);
        Assert.Contains("textItem: \"1x item_meal\"", shown);
        Assert.Contains("textCount: \"2\"", shown);
        Assert.Equal(2, Assert.Single(table.CraftInfo.CraftJobs).Count);

        PlayWorking(100, () => table.CraftInfo.CraftJobs.Count == 0, "uc1234", Item(110, 4, FreeGround(-2)), "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Empty(table.CraftInfo.CraftJobs);
        Assert.Null(table.CraftInfo.CurrentCraftJob);
        // The last meal lies in the output slot (the one before was handed out for the next craft),
        // the berries are used up.
        Assert.Same(ItemDataBase.GetItemByID(111), table.BCI.BCItemSlots[0].ItemUnit.Item);
        Assert.Equal(1, table.BCI.BCItemSlots[0].ItemUnit.Count);
        Assert.All(table.BCI.BCItemSlots.Skip(1), slot => Assert.True(slot.IsNull()));
    }

    // Without the berries in the table no colonist can craft (the job waits for them); the queue's
    // buttons move a job up, change its count and delete the jobs.
    [Fact]
    public void AJobWithoutIngredientsWaitsAndTheQueueIsEdited()
    {
        TerrainBlock target = FreeGround(0);
        BuildComponentCraft table = BuildTable(target);
        string ordered = Order(target, 1);
        Assert.True(table.CraftInfo.CraftJobs.Count == 1, ordered);
        CraftInfo.CraftJob first = table.CraftInfo.CraftJobs[0];
        Assert.Same(first, table.CraftInfo.CurrentCraftJob);
        Assert.False(NpcJobBuildComponentAction.CreateJobSelectInfoCraftServer(NpcManager.NpcsMainPlayer[0], table).IsValid);

        Order(target, 3);
        string shown = game.Play(5, "call UIBuildComponentCraftJobSlotPanelScript#1.ButtonActionSwap true", null,
            "call UIBuildComponentCraftJobSlotPanelScript#0.ButtonActionAddCount 2", null, "show UIBuildComponentCraftPanelScript");
        Assert.Equal(new[] { 5, 1 }, table.CraftInfo.CraftJobs.Select(j => j.Count));
        Assert.Same(first, table.CraftInfo.CraftJobs[1]);
        Assert.Same(first, table.CraftInfo.CurrentCraftJob);
        Assert.Contains("textCount: \"5\"", shown);

        shown = game.Play(6, "call UIBuildComponentCraftJobSlotPanelScript.ButtonActionDelete", null, "call UIBuildComponentCraftJobSlotPanelScript.ButtonActionDelete", null,
            "show UIBuildComponentCraftPanelScript", "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Empty(table.CraftInfo.CraftJobs);
        Assert.Null(table.CraftInfo.CurrentCraftJob);
        Assert.DoesNotContain("textCount", shown);
    }

    // A stove (the craft tab's kitchen) cooks a meal: its job panel shows the food type the meal is
    // cooked from and that type's raw food (a click takes the berries out of the job and another
    // puts them back), and a cook carries the berries in and cooks.
    [Fact]
    public void AMealOrderedAtAStoveIsCookedFromRawFood()
    {
        TerrainBlock target = FreeGround(0);
        BuildComponentCraft stove = BuildTable(target, 1);
        Assert.Equal(BuildComponentCraft.COMPONENT_TYPE.KITCHEN, stove.ComponentType);
        string shown = Order(target, 1, "Craft", "call UIBuildComponentCraftJobSetPanelScript.ButtonActionChangeFoodType 1", "call UIBuildComponentCraftJobSetCookSlotPanelScript.ButtonActionSelect",
            "call UIBuildComponentCraftJobSetCookSlotPanelScript.ButtonActionSelect", "show UIBuildComponentCraftJobSetCookSlotPanelScript");
        shown += game.Play(2, ShowText("UIBuildComponentCraftJobSetPanelScript.textFoodType"));
        Assert.True(shown.Contains("textFoodType: \"ui_ingame_food_type_fruit\"") && shown.Contains("textCount: \"2\""), shown);
        CraftInfo.CraftJob job = Assert.Single(stove.CraftInfo.CraftJobs);
        Assert.Equal(BuildComponentCraft.CRAFT_TYPE.COOK, job.CraftItem.CraftType);
        Assert.Empty(job.ItemInfos);

        PlayWorking(100, () => stove.CraftInfo.CraftJobs.Count == 0, "uc1234", Item(110, 2, FreeGround(-2)), "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Empty(stove.CraftInfo.CraftJobs);
        Assert.Same(ItemDataBase.GetItemByID(111), stove.BCI.BCItemSlots[0].ItemUnit.Item);
    }

    // A butcher table butchers a hunted fly's corpse: the butcher job (the table's dismantle part)
    // allows the fly, a colonist carries its corpse in and butchers it into its meat, and the
    // colony's statistics count the fly butchered.
    [Fact]
    public void AHuntedAnimalsCorpseIsButcheredIntoMeat()
    {
        TerrainBlock target = FreeGround(0);
        BuildComponentCraft table = BuildTable(target, 2);
        Assert.Equal(BuildComponentCraft.COMPONENT_TYPE.BUTCHER, table.ComponentType);
        Animal animal = null;
        CombatTests.InFreeTime(game, () =>
        {
            var (npc, prey, index, home) = CombatTests.OrderToHunt(game);
            animal = prey;
            for (int i = 0; i < 150 && animal.AnimalStatusController.IsAlive() && !npc.NpcStatusController.IsDead(); i++)
            {
                game.Play(20);
            }
            AnimalTests.BringBack(game, npc);
            game.Play(3, $"npc t {index} {home.x} {home.y} {home.z}", "cam load");
        });
        Assert.True(animal.AnimalStatusController.IsDead());
        AIPlayerStatistic statistic = AIStatisticsManager.GetAIPlayerStatistic(NTSettings.MAIN_OWNER_ID);
        int butchered = statistic.CreatureStatistics.TryGetValue(animal.ItemCreature.PSIItem.ID, out var before) ? before.ButcheredCount : 0;

        string shown = Order(target, 1, "Dismantle", "show UIBuildComponentCraftJobSetCookSlotPanelScript");
        CraftInfo.CraftJob job = Assert.Single(table.CraftInfo.CraftJobs);
        Assert.True(job.CraftItem.CraftType == BuildComponentCraft.CRAFT_TYPE.BUTCHER, shown);
        PlayWorking(100, () => table.CraftInfo.CraftJobs.Count == 0, "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Empty(table.CraftInfo.CraftJobs);
        Assert.Same(ItemDataBase.GetItemByID(113), table.BCI.BCItemSlots[0].ItemUnit.Item);
        Assert.Equal(2, table.BCI.BCItemSlots[0].ItemUnit.Count);
        Assert.Equal(butchered + 1, statistic.CreatureStatistics[animal.ItemCreature.PSIItem.ID].ButcheredCount);
    }
}
