using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Building in the started new game: the build menu chooses an item, a click on the ground places
// its blueprint, colonists carry the items in and build it.
[Collection("Started game")]
public class BuildTests
{
    readonly StartedGame game;

    public BuildTests(StartedGame game) => this.game = game;

    internal static TerrainBlock Ground(int x, int z) => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]);

    // The free ground block nearest to the east of the first colonist's start, a few blocks off
    // (the first of width free blocks in a row eastwards).
    internal static TerrainBlock FreeGround(int dz, int width = 1)
    {
        Vector3Int near = StartedGame.First.StartColonistBlocks[0].TerrainBlockIndex;
        for (int x = near.x + 3; ; x++)
        {
            TerrainBlock b = Ground(x, near.z + dz);
            if (Enumerable.Range(0, width).All(i => IsFree(Ground(x + i, near.z + dz))))
            {
                return b;
            }
        }
    }

    internal static bool IsFree(TerrainBlock b) => b != null && IsFlat(b) && !MainManager.TerrainBlockInfoDataBase.ContainsTerrainBlockAnything(b) && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(TF.TerrainBlockBottomBlock(b)) == null
        && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b) == null && IsSeen(b);

    // Nothing built or grown stands between its top and the view (the camera's direction, which
    // goto keeps), so a click there reaches it.
    internal static bool IsSeen(TerrainBlock b)
    {
        Vector3 back = -MainManager.MainCamera.Camera.transform.forward;
        return !Physics.Raycast(new Ray(TF.GetTerrainBlockGlobalTopMiddlePosition(b) + back * 0.1f, back), out _, 30f);
    }

    // Its neighbours are as high, so the camera's ray reaches its top.
    internal static bool IsFlat(TerrainBlock b)
    {
        Vector3Int i = b.TerrainBlockIndex;
        for (int dx = -1; dx <= 1; dx++)
            for (int dz = -1; dz <= 1; dz++)
                if (Ground(i.x + dx, i.z + dz)?.TerrainBlockIndex.y != i.y) return false;
        return true;
    }

    // The top of a walkable ground block, where the mouse points.
    internal static string AimAt(TerrainBlock walkable) => Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(walkable));

    [Fact]
    public void ATablePlacedFromTheBuildMenuIsBuiltByColonists()
    {
        TerrainBlock target = FreeGround(0);
        Vector3Int at = target.TerrainBlockIndex;
        string text = game.Play(18, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsFurniture", "show UIBuildMenuPanelScript", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "call UIItemSelectionSlotPanelScript.ButtonActionItem", AimAt(target), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose", AimAt(target), "click 0", null,
            "show UIBuildComponentPreInfoPanelScript", "cam load");
        BuildComponentPre pre = MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(target));
        Assert.NotNull(pre);
        Assert.Same(ItemDataBase.GetItemByID(1400), pre.ItemBuildComponent);
        // (the furniture tab, opened on the way, shows its own title)
        Assert.Contains("UIBuildMenuPanelScript.textTitle: \"ui_main_action_build_tab_furniture_title\"", text);
        // (a click on the blueprint opens its panel)
        Assert.Contains("UIBuildComponentPreInfoPanelScript.textTitle: \"" + pre.GetName() + "\"", text);
        Assert.Contains("UIBuildComponentPreInfoPanelScript.textProgressValue: \"0.0%\"", text);

        BuildComponentCraft built = null;
        PlayWorkHours(game, 5, FreeGround(2), () => (built = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(TF.TerrainBlockTopBlock(target))) != null);
        Assert.True(built != null, "items " + pre.BCIB.IsFull + ", progress " + pre.NTProgressController.IsFinished());
        Assert.Contains(built, MainManager.BuildingManager.BuildComponentsCraft);
        Assert.Same(ItemDataBase.GetItemByID(1400), built.ItemBuildComponent);
        Assert.DoesNotContain(pre, MainManager.BuildingManager.BuildPreManager.BuildComponentsPre);
        Assert.Null(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(target)));
    }

    // The wood (item 100) spawned by the console; the schedule panel makes the next hours work
    // hours (the day plan's free time is spent on entertainment), and puts them back after. Plays
    // until done or 10,000 frames.
    internal static void PlayWorkHours(StartedGame game, int wood, TerrainBlock woodAt, System.Func<bool> done)
    {
        Vector3Int at = woodAt.TerrainBlockIndex;
        var (hours, back) = StartedGame.WorkHours(4);
        var work = new System.Collections.Generic.List<string> { "uc1234", wood > 0 ? string.Format("item 100 {3} {0} {1} {2}", at.x, at.y, at.z, wood) : null };
        work.AddRange(hours);
        try
        {
            game.Play(work.Count + 1, work.ToArray());
            for (int i = 0; i < 100 && !done(); i++)
            {
                game.Play(100);
            }
        }
        finally
        {
            game.Play(back.Length + 1, back);
        }
    }

    // A click on ground where an item pile lies places nothing.
    [Fact]
    public void PlacingOnABlockedBlockIsRefused()
    {
        TerrainBlock target = FreeGround(-2);
        Vector3Int at = target.TerrainBlockIndex;
        game.Play(3, "uc1234", string.Format("item 100 1 {0} {1} {2}", at.x, at.y, at.z), null);
        Assert.NotNull(MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(target));
        int count = MainManager.BuildingManager.BuildPreManager.BuildComponentsPre.Count;
        game.Play(8, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "call UIItemSelectionSlotPanelScript.ButtonActionItem", AimAt(target), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Equal(count, MainManager.BuildingManager.BuildPreManager.BuildComponentsPre.Count);
        Assert.Null(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(target)));
    }

    // A wall drawn over three blocks (the construction tab, a drag) is built by colonists; a drag
    // in tear-down mode over it has a colonist take it down, and its wood lies on the ground.
    [Fact]
    public void AWallDrawnOverThreeBlocksIsBuiltAndTornDown()
    {
        TerrainBlock first = FreeGround(-4, 3);
        TerrainBlock[] wall = Enumerable.Range(0, 3).Select(i => TF.TerrainBlockTopBlock(Ground(first.TerrainBlockIndex.x + i, first.TerrainBlockIndex.z))).ToArray();
        // The view over the wall (other tests may have moved it), the mouse dragged from one top to
        // another (the ground's, then the wall's), the menu closed and the view back.
        Vector3Int mid = wall[1].TerrainBlockIndex;
        string[] Drag(TerrainBlock from, TerrainBlock to, params string[] tab) => new[] { "uc1234", "cam save", $"goto {mid.x} {mid.y} {mid.z}", null,
            "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu" }.Concat(tab).Concat(new[] { AimAt(from), "press 0", AimAt(to), "release 0", null,
            "call UIBuildMenuPanelScript.ButtonActionClose", "cam load" }).ToArray();
        game.Play(15, Drag(first, TF.TerrainBlockBottomBlock(wall[2]), "call UIBuildMenuPanelScript.ButtonActionBuildComponentsConstruction", "call UIItemSelectionSlotPanelScript.ButtonActionItem"));
        Assert.All(wall, b => Assert.NotNull(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(b)));

        PlayWorkHours(game, 6, FreeGround(2), () => wall.All(b => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b) != null));
        Assert.All(wall, b => Assert.NotNull(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b)));
        Assert.All(wall, b => Assert.Null(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(b)));

        int wood = Wood();
        game.Play(15, Drag(wall[0], wall[2], "call UIBuildMenuPanelScript.ButtonActionDestroyBuildComponent", "call UIBuildMenuPanelScript.ButtonActionDestroyModeBlocks"));
        Assert.All(wall, b => Assert.NotNull(TerrainJobManager.CheckIfTerrainJobDestroyBuildComponentAlreadyExists(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b))));
        PlayWorkHours(game, 0, FreeGround(2), () => wall.All(b => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b) == null));
        Assert.All(wall, b => Assert.Null(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentWall>(b)));
        Assert.True(Wood() >= wood + 6, "wood on the ground " + wood + " before, " + Wood() + " after");
    }

    // A built table moved (its menu's move, then a click on another block) is carried there by a
    // colonist: the blueprint placed takes the table's place, the old one goes.
    [Fact]
    public void ABuiltTableIsMovedToAnotherBlock()
    {
        TerrainBlock from = FreeGround(-6);
        Vector3Int at = from.TerrainBlockIndex;
        game.Play(13, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "call UIItemSelectionSlotPanelScript.ButtonActionItem", AimAt(from), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
        PlayWorkHours(game, 5, FreeGround(2), () => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(TF.TerrainBlockTopBlock(from)) != null);
        BuildComponentCraft table = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(TF.TerrainBlockTopBlock(from));
        Assert.NotNull(table);

        TerrainBlock to = TF.TerrainBlockTopBlock(FreeGround(-9));
        Vector3Int there = to.TerrainBlockIndex;
        string text = game.Play(17, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", null, AimAt(from), "click 0", null, "call UIBuildComponentPanelScript.ButtonActionMove",
            $"goto {there.x} {there.y} {there.z}", null, AimAt(TF.TerrainBlockBottomBlock(to)), "click 0", null, null, "call UIBuildMenuPanelScript.ButtonActionClose", "cam load");
        Assert.True(MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(to) != null, text);
        Assert.NotNull(BuildMoveManager.GetBuildMoveInfo(table));

        PlayWorkHours(game, 0, FreeGround(2), () => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(to) != null);
        Assert.NotNull(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(to));
        Assert.DoesNotContain(table, MainManager.BuildingManager.BuildComponentsCraft);
        Assert.Null(MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentCraft>(TF.TerrainBlockTopBlock(from)));
    }

    static int Wood() => MainManager.ItemContainerManager.itemContainers.Values.Where(c => c.ItemSlot.ItemUnit.Item?.PSIItem.ID == 100).Sum(c => c.ItemSlot.ItemUnit.Count);
}
