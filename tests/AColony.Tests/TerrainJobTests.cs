using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Terrain jobs in the started new game: the terrain-job menu's tools mark what the colonists cut,
// mine and hunt by a drag of the mouse over the world; X held at the end of the drag unmarks.
[Collection("Started game")]
public class TerrainJobTests
{
    readonly StartedGame game;

    public TerrainJobTests(StartedGame game) => this.game = game;

    // the nearest unmarked target standing on the first colonist's start level (in the camera's view from the start), any level with anyLevel
    T Nearest<T>(System.Func<T, TerrainBlock> block, System.Func<T, bool> isMarked, bool anyLevel = false) where T : Object
    {
        Vector3Int at = game.StartColonistBlocks[0].TerrainBlockIndex;
        T nearest = null;
        float best = float.MaxValue;
        foreach (T target in Object.FindObjectsOfType(typeof(T)))
        {
            if (block(target) == null || (!anyLevel && !IsFlat(block(target).TerrainBlockIndex, at.y)) || isMarked(target)) continue;
            float d = Vector3.SqrMagnitude(block(target).TerrainBlockIndex - at);
            if (d < best) { best = d; nearest = target; }
        }
        return nearest;
    }

    // on the level, with no higher ground around it (which would hide it from the view)
    static bool IsFlat(Vector3Int i, int y)
    {
        for (int n = 0; n < 9; n++)
            if (TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[i.x - 1 + n % 3, 40, i.z - 1 + n / 3]).TerrainBlockIndex.y > y) return false;
        return i.y == y;
    }

    TerrainTree NearestTree() => Nearest<TerrainTree>(t => t.TerrainBlock, NpcJobBuildComponentAction.TerrainJobsCutTree.ContainsKey);

    // The menu button, a tool (1 cut trees, 2 mine, 3 hunt, 4 cut plants), a press over the block
    // and a release over the block (with a radius, over the square's corners around it).
    string Drag(int tool, TerrainBlock block, params string[] before) => Drag(tool, block, 0, before);

    string Drag(int tool, TerrainBlock block, int radius, params string[] before)
    {
        List<string> lines = new List<string>(before);
        Vector3Int i = block.TerrainBlockIndex;
        // the view over the block (other tests may have moved it), and back after
        lines.AddRange(new[] { "uc1234", "cam save", $"goto {i.x} {i.y} {i.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode " + tool,
            Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(block) - new Vector3(radius, 0, radius)), "press 0", null,
            Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(block) + new Vector3(radius, 0, radius)), "release 0", null, "call ModeChangeManager.SetModeNull", "cam load" });
        return game.Play(lines.Count + 1, lines.ToArray());
    }

    string DragCutTree(TerrainTree tree, params string[] before) => Drag(1, tree.TerrainBlock, before);

    static (string[] work, string[] back) WorkHours() => StartedGame.WorkHours(3);

    // Work hours, with the colonists back on their start blocks (the console), near the chosen target.
    string[] WorkAtHome() => WorkHours().work.Append("uc1234").Concat(game.StartColonistBlocks.Select((b, n) =>
        $"npc t {n} {b.TerrainBlockIndex.x} {b.TerrainBlockIndex.y} {b.TerrainBlockIndex.z}")).ToArray();

    // The cut-tree tool dragged over a tree marks it; in work hours a forester walks there and
    // cuts it: the tree is gone and the cut counts (info tcv, the statistics panel); its wood may be
    // hauled off at once. The tree's block is off the walking grid until it is cut.
    [Fact]
    public void CutTreeToolMarksATreeAndAForesterCutsIt()
    {
        TerrainTree tree = NearestTree();
        TerrainBlock treeBlock = tree.TerrainBlock;
        Assert.Null(treeBlock.TerrainNavLevel);
        int kind = tree.ItemTerrainTree.PSIItem.ID;
        float cutBefore = AIEventTriggerManager.TryGetreeCutValue(NTSettings.MAIN_OWNER_ID);
        string[] back = WorkHours().back;
        // the colonists work now (the schedule's hours on the work panel)
        DragCutTree(tree, WorkAtHome());
        Assert.Equal(NTSettings.MAIN_OWNER_ID, NpcJobBuildComponentAction.TerrainJobsCutTree[tree].NTIdentity.OwnerID);

        for (int i = 0; i < 25 && tree != null; i++) game.Play(400);
        Assert.True(tree == null, "tree at " + tree?.TerrainBlock.TerrainBlockIndex + ", colonists' jobs: " + string.Join("; ", NpcManager.NpcsMainPlayer.Select(n => n.NpcJobController.CurrentJob?.GetType().Name)));
        Assert.NotNull(treeBlock.TerrainNavLevel);
        string text = game.Play(3 + back.Length, back.Append("info tcv " + NTSettings.MAIN_OWNER_ID).ToArray());
        Assert.Contains("Tree Cut Value: " + (cutBefore + 1), text);
        // the statistics button shows the colony's cut trees of the kind (the world's total beside)
        int cut = AIStatisticsManager.GetAIPlayerStatistic(NTSettings.MAIN_OWNER_ID).TerrainTreeStatistics[kind].CutCount;
        text = game.Play(4, "call UITopMainPanelScript.ButtonActionStatistics", "show UITopStatisticsWorldPanelScript", "call UITopMainPanelScript.ButtonActionStatistics");
        Assert.Matches("\"" + System.Text.RegularExpressions.Regex.Escape(ItemDataBase.TryGetName(kind)) + "\"\\s*\\n.*?\"" + cut + "\"", text);
    }

    // Dragging the tool again with X held takes the mark back; a tree marked by no one is not
    // unmarked twice, and marking a marked tree keeps its one job.
    [Fact]
    public void CutTreeToolWithXUnmarks()
    {
        TerrainTree tree = NearestTree();
        DragCutTree(tree);
        TerrainJobCutTree job = NpcJobBuildComponentAction.TerrainJobsCutTree[tree];
        DragCutTree(tree);
        Assert.Same(job, NpcJobBuildComponentAction.TerrainJobsCutTree[tree]);

        DragCutTree(tree, "press X");
        game.Play(2, "release X");
        Assert.False(NpcJobBuildComponentAction.TerrainJobsCutTree.ContainsKey(tree));
        Assert.Null(job.GetLockObject());
    }

    // In work hours the tool dragged over the target's block marks it, a colonist walks there and
    // works it: the target is gone and its yield (itemID) lies on its block (or beside it, where a
    // pile lay).
    void MarkedTargetIsWorked(int tool, Object target, TerrainBlock block, System.Func<bool> isMarked, int itemID)
    {
        var (_, back) = WorkHours();
        try
        {
            Drag(tool, block, WorkAtHome());
            Assert.True(isMarked());
            // (in short steps: a stockpile's haulers may take the yield away soon after)
            for (int i = 0; i < 1200 && target != null; i++) game.Play(10);
            Assert.True(target == null, "colonists' jobs: " + string.Join("; ", NpcManager.NpcsMainPlayer.Select(n => n.NpcJobController.CurrentJob?.GetDescriptionFromJob())));
            Assert.Contains(MainManager.ItemContainerManager.itemContainers.Values, c => c.ItemSlot.ItemUnit.Item.PSIItem.ID == itemID
                && Vector3.SqrMagnitude(c.TerrainBlock.TerrainBlockIndex - block.TerrainBlockIndex) < 4f);
        }
        finally { game.Play(back.Length + 1, back); }
    }

    // The mine tool over a rock: a miner mines it and its stone lies there.
    [Fact]
    public void MineToolMarksARockAndAMinerLeavesItsStone()
    {
        TerrainRock rock = Nearest<TerrainRock>(r => r.TerrainBlock, NpcJobBuildComponentAction.TerrainJobsMineBlock.ContainsKey);
        MarkedTargetIsWorked(2, rock, rock.TerrainBlock, () => NpcJobBuildComponentAction.TerrainJobsMineBlock[rock].NTIdentity.OwnerID == NTSettings.MAIN_OWNER_ID, 101);
    }

    // The cut-plant tool over a wild plant: a planter cuts it and its berries lie there.
    [Fact]
    public void CutPlantToolMarksAPlantAndAPlanterCutsIt()
    {
        TerrainPlant plant = Nearest<TerrainPlant>(p => p.TerrainBlock, TerrainJobManager.TerrainJobsCutPlant.ContainsKey);
        MarkedTargetIsWorked(4, plant, plant.TerrainBlock, () => TerrainJobManager.TerrainJobsCutPlant[plant].NTIdentity.OwnerID == NTSettings.MAIN_OWNER_ID, 110);
    }

    // The hunt tool dragged around an animal marks it and in work hours a hunter goes for it (the
    // mark is taken back with X after).
    [Fact]
    public void HuntToolMarksAnAnimalAndAHunterGoes()
    {
        Animal animal = Nearest<Animal>(a => a.AnimalMoveController.GetCurrentTerrainBlock(), a => TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(a) != null, true);
        var (work, back) = WorkHours();
        try
        {
            game.Play(work.Length + 1, work);
            // (dragged again where it walked out of the square)
            for (int i = 0; i < 3 && TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal) == null; i++)
                Drag(3, animal.AnimalMoveController.GetCurrentTerrainBlock(), 1);
            Assert.Equal(NTSettings.MAIN_OWNER_ID, TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal).NTIdentity.OwnerID);
            bool isHunted = false;
            for (int i = 0; i < 80 && !isHunted; i++)
            {
                game.Play(50);
                isHunted = NpcManager.NpcsMainPlayer.Exists(npc => npc.CreatureCombatController.StatusControllerTarget == animal.AnimalStatusController);
            }
            Assert.True(isHunted);
        }
        finally { game.Play(back.Length + 1, back); Drag(3, animal.AnimalMoveController.GetCurrentTerrainBlock(), 1, "press X"); game.Play(2, "release X"); }
    }
}
