using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Colonists' needs over game time in the shared new game.
[Collection("Changed game")]
public class NeedsTests
{
    readonly StartedGame game;

    public NeedsTests(ChangedGame changed) => game = changed.Game;

    // Food falls with game time; a hungry colonist walks to the berries a console line put beside
    // it, eats one (the berries get fewer, its food rises from under a third) and feels the
    // berries' mood. (Its food rises while it eats, so its lowest food is followed all the while.)
    [Fact]
    public void HungryColonistEatsBerriesOnTheGround()
    {
        Npc npc = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0];
        Vector3Int at = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        float food = Food(npc);
        game.Play(2, "uc1234", $"item 110 20 {at.x} {at.y} {at.z}");
        Assert.True(Food(npc) < food);
        int berries = Items(110);
        Dictionary<Npc, float> lowest = NpcManager.NpcsMainPlayer.ToDictionary(c => c, Food);
        for (int i = 0; i < 600 && Items(110) == berries; i++)
        {
            game.Play(200);
            foreach (Npc colonist in lowest.Keys.ToList())
            {
                lowest[colonist] = Mathf.Min(lowest[colonist], Food(colonist));
            }
        }
        Assert.True(Items(110) < berries, "no colonist ate");
        game.Play(2000);
        Assert.Contains(lowest.Keys, c => lowest[c] < 33f && Food(c) > lowest[c] + 20f && MoodManager.HasSM(c.NpcStatusController, 303));
    }

    static float Food(Npc colonist) => colonist.NpcStatusController.StatusFoodController.AchievedValue;

    // With its meal levels all taken off in its settings panel (each colonist selected by a click),
    // a hungry colonist finds no food: it says so, and searches again only when the want timer's
    // half hour (30,000 ms of game time, 1,800 frames) has run out. The meal levels are given back.
    [Fact]
    public void HungryColonistWithoutAllowedFoodSaysSoAndTriesAgainLater()
    {
        string[] meals = { "call UICreatureSESettingsPanelScript.ButtonActionMealLevelAllowed0", "call UICreatureSESettingsPanelScript.ButtonActionMealLevelAllowed1",
            "call UICreatureSESettingsPanelScript.ButtonActionMealLevelAllowed2" };
        List<Npc> colonists = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID);
        ToggleMeals(colonists, meals);
        try
        {
            Assert.All(colonists, c => Assert.False(c.NpcStatusController.MealLevelAllowed0 || c.NpcStatusController.MealLevelAllowed1 || c.NpcStatusController.MealLevelAllowed2));
            for (int i = 0; i < 70 && !colonists.Any(c => c.NpcStatusController.StatusFoodController.IsHungry()); i++)
            {
                game.Play(2000);
            }
            const string said = "Npc cannot find food | ";
            string text = "";
            for (int i = 0; i < 80 && !text.Contains(said); i++)
            {
                text = game.Play(100);
            }
            int at = text.IndexOf(said);
            Assert.True(at >= 0, "no colonist said it found no food");
            string who = said + text.Substring(at + said.Length).Split('\n')[0].Trim();
            // the next search 1,700 to 1,800 frames after the one just said
            Assert.DoesNotContain(who, game.Play(1650));
            Assert.Contains(who, game.Play(300));
        }
        finally
        {
            ToggleMeals(colonists, meals);
        }
        Assert.All(colonists, c => Assert.True(c.NpcStatusController.MealLevelAllowed0 && c.NpcStatusController.MealLevelAllowed1 && c.NpcStatusController.MealLevelAllowed2));
    }

    // Each colonist selected by a click (the view moved over it and back) and the settings panel's
    // buttons pressed for it.
    void ToggleMeals(List<Npc> colonists, string[] buttons)
    {
        game.Play(3, "uc1234", "cam save");
        foreach (Npc c in colonists.ToList())
        {
            // (clicked again while it walked out from under the mouse; hidden from the view behind
            // something built, it is put on open ground by the console)
            for (int i = 0; i < 5 && MainManager.MainPlayer.PlayerNpcController.CurrentCreature != c; i++)
            {
                if (i > 1)
                {
                    Vector3Int free = BuildTests.FreeGround(6 + 2 * colonists.IndexOf(c)).TerrainBlockIndex;
                    game.Play(3, "uc1234", $"npc t {NpcManager.NpcsMainPlayer.IndexOf(c)} {free.x} {free.y} {free.z}");
                }
                Vector3Int at = c.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
                game.Play(3, $"goto {at.x} {at.y} {at.z}");
                game.Play(4, Aim(c.NpcMoveController.GetCurrentPosition()), "click 0", null);
            }
            Assert.Same(c, MainManager.MainPlayer.PlayerNpcController.CurrentCreature);
            game.Play(buttons.Length + 1, buttons);
        }
        game.Play(2, "cam load");
    }

    // A bed placed from the build menu (furniture) and built by the colonists: with the schedule
    // panel's hours now and next set to sleep, a colonist walks to it and sleeps in it (the bed
    // has one place).
    [Fact]
    public void ColonistSleepsInABedInItsSleepHours()
    {
        BuildComponentBed bed = BuildBed(BuildTests.FreeGround(-3));

        var (hours, back) = StartedGame.WorkHours(2);
        game.Play(hours.Length + 1, hours.Select(l => l.Replace(" WORK", " SLEEP")).ToArray());
        try
        {
            for (int i = 0; i < 40 && !NpcManager.NpcsMainPlayer.Any(n => SleepsIn(n, bed)); i++)
            {
                game.Play(100);
            }
            Assert.Contains(NpcManager.NpcsMainPlayer, n => SleepsIn(n, bed));
        }
        finally
        {
            game.Play(back.Length + 1, back);
        }
    }

    // A bed placed from the build menu (furniture) on the block, built by the colonists.
    BuildComponentBed BuildBed(TerrainBlock target)
    {
        Vector3Int at = target.TerrainBlockIndex;
        game.Play(8, "call UIBuildMenuPanelScript.ButtonActionClose", "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture");
        int slot = System.Array.FindIndex(Object.FindObjectsOfType(typeof(UIItemSelectionSlotPanelScript)),
            s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == "build_bed"));
        game.Play(6, "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", BuildTests.AimAt(target), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
        Assert.NotNull(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(target)));
        BuildComponentBed bed = null;
        BuildTests.PlayWorkHours(game, 5, BuildTests.FreeGround(3), () => (bed = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentBed>(TF.TerrainBlockTopBlock(target))) != null);
        Assert.NotNull(bed);
        return bed;
    }

    static bool SleepsIn(Npc npc, BuildComponentBed bed) => npc.NpcJobController.CurrentJob is CreatureJobOffState job && job.IsSleep()
        && npc.NpcStatusController.BedNpcSlotCurrent?.BuildComponent == bed;

    static int Items(int id)
    {
        int count = 0;
        foreach (ItemContainer container in MainManager.ItemContainerManager.itemContainers.Values)
        {
            if (container.ItemSlot.ItemUnit.Item.PSIItem.ID == id)
            {
                count += container.ItemSlot.ItemUnit.Count;
            }
        }
        return count;
    }
}
