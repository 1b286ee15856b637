using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Terrain jobs in the started new game: the terrain-job menu's tools mark what the colonists cut,
// mine and hunt by a drag of the mouse over the world; X held at the end of the drag unmarks.
[Collection("Started game")]
public class TerrainJobTests
{
    readonly StartedGame game;

    public TerrainJobTests(StartedGame game) => this.game = game;

    static string Aim(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", p.x, p.y, p.z);

    // the nearest unmarked tree standing on the colonist's level (in the camera's view from the start)
    static TerrainTree NearestTree(Npc npc)
    {
        Vector3Int at = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        TerrainTree nearest = null;
        float best = float.MaxValue;
        foreach (TerrainTree tree in Object.FindObjectsOfType(typeof(TerrainTree)))
        {
            if (tree.TerrainBlock == null || tree.TerrainBlock.TerrainBlockIndex.y != at.y || NpcJobBuildComponentAction.TerrainJobsCutTree.ContainsKey(tree)) continue;
            float d = Vector3.SqrMagnitude(tree.TerrainBlock.TerrainBlockIndex - at);
            if (d < best) { best = d; nearest = tree; }
        }
        return nearest;
    }

    // The menu button, the cut-tree tool, a press and a release over the tree's block.
    string DragCutTree(TerrainTree tree, params string[] before)
    {
        List<string> lines = new List<string>(before);
        lines.AddRange(new[] { "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode 1",
            Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(tree.TerrainBlock)), "press 0", null, "release 0", null, "call ModeChangeManager.SetModeNull" });
        return game.Play(lines.Count + 1, lines.ToArray());
    }

    // The cut-tree tool dragged over a tree marks it; in work hours a forester walks there and
    // cuts it: the tree is gone and the cut counts (info tcv); its wood may be hauled off at once.
    [Fact]
    public void CutTreeToolMarksATreeAndAForesterCutsIt()
    {
        List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID);
        TerrainTree tree = NearestTree(npcs[0]);
        float cutBefore = AIEventTriggerManager.TryGetreeCutValue(NTSettings.MAIN_OWNER_ID);
        // the colonists work now (the schedule's hours on the work panel)
        int hour = NTTimeManager.GetHourAtTimeStamp(NTTimeManager.NTTimeGame);
        List<string> work = new List<string>();
        for (int row = 0; row < npcs.Count; row++)
            for (int h = hour; h < hour + 3; h++) work.Add("call UITopWorkPanelScript.ButtonActionScheduleHour " + row + " " + (h % 24) + " WORK");
        DragCutTree(tree, work.ToArray());
        Assert.Equal(NTSettings.MAIN_OWNER_ID, NpcJobBuildComponentAction.TerrainJobsCutTree[tree].NTIdentity.OwnerID);

        for (int i = 0; i < 10 && tree != null; i++) game.Play(400);
        Assert.True(tree == null);
        string text = game.Play(3, "uc1234", "info tcv " + NTSettings.MAIN_OWNER_ID);
        Assert.Contains("Tree Cut Value: " + (cutBefore + 1), text);
    }

    // Dragging the tool again with X held takes the mark back; a tree marked by no one is not
    // unmarked twice, and marking a marked tree keeps its one job.
    [Fact]
    public void CutTreeToolWithXUnmarks()
    {
        TerrainTree tree = NearestTree(NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0]);
        DragCutTree(tree);
        TerrainJobCutTree job = NpcJobBuildComponentAction.TerrainJobsCutTree[tree];
        DragCutTree(tree);
        Assert.Same(job, NpcJobBuildComponentAction.TerrainJobsCutTree[tree]);

        DragCutTree(tree, "press X");
        game.Play(2, "release X");
        Assert.False(NpcJobBuildComponentAction.TerrainJobsCutTree.ContainsKey(tree));
        Assert.Null(job.GetLockObject());
    }
}
