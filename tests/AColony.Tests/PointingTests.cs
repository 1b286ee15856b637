using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Pointing at the world in the started new game: the player aims the mouse at what the camera
// shows (the player's `aim` line goes through Camera.main) and clicks.
[Collection("Started game")]
public class PointingTests
{
    readonly StartedGame game;

    public PointingTests(StartedGame game) => this.game = game;

    // a creature stands within two blocks of it
    static bool Occupied(TerrainBlock b)
    {
        Vector3 at = TF.GetTerrainBlockGlobalTopMiddlePosition(b);
        foreach (Npc npc in NpcManager.Npcs) if (Vector3.Distance(npc.NpcMoveController.GetCurrentPosition(), at) < 2f) return true;
        foreach (Animal animal in NpcManager.Animals) if (Vector3.Distance(Creature.TryGetMoveControllerOfCreature(animal).GetCurrentPosition(), at) < 2f) return true;
        return false;
    }

    static TerrainBlock Ground(int x, int z) => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]);

    // A left click on a colonist selects it and opens its panel; a right click on a block (4 or more
    // east, on the walking grid: no tree's or rock's block; no creature near it) lists its orders
    // there, and the first ("go there") moves it to the block.
    [Fact]
    public void ClickSelectsAColonistAndRightClickOrdersIt()
    {
        Npc npc = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0];
        game.Play(4, Aim(npc.NpcMoveController.GetCurrentPosition()), "click 0", null);
        Assert.Same(npc, MainManager.MainPlayer.PlayerNpcController.CurrentCreature);
        Assert.True(MainManager.UIManager.UICreatureGEOverviewPanelScript.gameObject.activeSelf);
        Assert.True(npc.UITopNpcSectionMainPanelScript.IsSelected); // its row, with its name

        TerrainBlock here = npc.NpcMoveController.GetCurrentTerrainBlock();
        TerrainBlock target = Enumerable.Range(4, 8).Select(dx => Ground(here.TerrainBlockIndex.x + dx, here.TerrainBlockIndex.z)).First(b => b.TerrainNavLevel != null && !Occupied(b));
        string text = game.Play(4, Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(target)), "click 1", null, "show UINpcActionJobSelectPanelScript");
        Assert.Contains("textsJobs[]: \"Go there\"", text);
        Assert.Same(npc, MainManager.NpcJobManager.NpcJobsSelectInfo.Npc);

        game.Play(600, "call UINpcActionJobSelectPanelScript.ButtonActionJob 0");
        Assert.Same(target, npc.NpcMoveController.GetCurrentTerrainBlock());
    }

    // A click on an item pile opens the item panel with its name and count; a click on empty
    // ground then clears the selection.
    [Fact]
    public void ClickOnAnItemPileShowsItAndOnEmptyGroundClearsIt()
    {
        // a pile the camera sees: no terrain in front of it
        ItemContainer pile = null;
        Camera camera = MainManager.MainCamera.Camera;
        foreach (ItemContainer c in MainManager.ItemContainerManager.itemContainers.Values)
        {
            Vector3 top = TF.GetTerrainBlockGlobalTopMiddlePosition(c.TerrainBlock);
            if (pile == null && Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(top)), out RaycastHit hit, 1000f)
                && MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit) == c.TerrainBlock) pile = c;
        }
        string text = game.Play(5, Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(pile.TerrainBlock)), "click 0", null, "show UIItemInfoMenuPanelScript");
        Assert.Same(pile, MainManager.MainPlayer.PlayerNpcController.CurrentItemContainer);
        Assert.Contains("textTitle: \"" + pile.ItemSlot.ItemUnit.Item.PSIItem.Title + "\"", text);
        Assert.Contains("textCountValue: \"" + pile.ItemSlot.ItemUnit.Count + "\"", text);

        TerrainBlock empty = null;
        Vector3Int near = pile.TerrainBlock.TerrainBlockIndex;
        for (int x = near.x + 12; empty == null; x++)
        {
            TerrainBlock b = Ground(x, near.z);
            if (b != null && MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b) == null && !Occupied(b)) empty = b;
        }
        game.Play(4, Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(empty)), "click 0", null);
        Assert.Null(MainManager.MainPlayer.PlayerNpcController.CurrentItemContainer);
        Assert.Null(MainManager.MainPlayer.PlayerNpcController.CurrentCreature);
    }

    // A click on a pile of meat opens the item panel, which shows how its stages decay: meat rots
    // wherever it lies.
    [Fact]
    public void ClickOnAMeatPileShowsIt()
    {
        TerrainBlock b = BuildTests.FreeGround(-5);
        Vector3Int at = b.TerrainBlockIndex;
        string text = game.Play(7, "uc1234", $"item 113 1 {at.x} {at.y} {at.z}", null, BuildTests.AimAt(b), "click 0", null, "show UIItemInfoMenuPanelScript");
        Assert.Contains("textTitle: \"item_meat\"", text);
        Assert.Contains("textDecayTitle: \"ui_ingame_iteminfomenu_title_rots_not\"", text);
        game.Play(3, "call UIItemInfoMenuPanelScript.ButtonActionClose", null);
    }

    // A click on an animal walking about selects it, and its panel tells what it is doing.
    [Fact]
    public void ClickOnAWalkingAnimalShowsWhatItDoes()
    {
        Animal animal = NpcManager.Animals.First(a => a.AnimalStatusController.IsAlive() && Creature.TryGetCreatureJobController(a).CurrentJob is CreatureJobGoToTerrainBlock);
        Vector3Int at = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
        string text = game.Play(8, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", Aim(animal.AnimalStatusController.GetAimMiddlePosition()), "click 0", null, "show UICreatureGEOverviewPanelScript", "cam load");
        Assert.Same(animal, MainManager.MainPlayer.PlayerNpcController.CurrentCreature);
        Assert.Contains("textJobDiscription: \"Doing nothing", text);
    }
}
