using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Zones in the started new game: the zone menu's stockpile tool dragged over blocks makes a zone,
// and colonists in their work hours haul loose items onto it; its plant tool makes a plant zone
// that planters sow and harvest. Each test takes its zone away after.
[Collection("Started game")]
public class ZoneTests
{
    readonly StartedGame game;

    public ZoneTests(StartedGame game) => this.game = game;

    static string Aim(TerrainBlock b)
    {
        Vector3 p = TF.GetTerrainBlockGlobalTopMiddlePosition(b);
        return string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", p.x, p.y, p.z);
    }

    static TerrainBlock Ground(int x, int z) => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]);

    // No tree on the 5x5 blocks around the block and no ground higher on the 7x7 (nothing between
    // the camera and the blocks).
    static bool Open(TerrainBlock center)
    {
        var trees = new HashSet<TerrainBlock>(Object.FindObjectsOfType(typeof(TerrainTree)).Cast<TerrainTree>().Select(t => t.TerrainBlock));
        return Enumerable.Range(0, 25).All(k => !trees.Contains(Off(center, k % 5 - 2, k / 5 - 2)))
            && Enumerable.Range(0, 49).All(k => Off(center, k % 7 - 3, k / 7 - 3).TerrainBlockIndex.y <= center.TerrainBlockIndex.y);
    }

    // The block nearest to (dx, dz) away from the given one with free flat open ground 3x3 in front.
    static TerrainBlock Flat(TerrainBlock near, int dx, int dz)
    {
        TerrainBlock at = Off(near, dx, dz);
        for (int r = 0; ; r++)
            for (int i = -r; i <= r; i++)
                foreach (TerrainBlock b in new[] { Off(at, i, -r), Off(at, i, r), Off(at, -r, i), Off(at, r, i) })
                    if (Enumerable.Range(0, 9).All(k => BuildTests.IsFree(Off(b, k % 3, k / 3))) && Open(Off(b, 1, 1))) return b;
    }

    // Where a colonist free for work stands (other tests may have left the others busy or far off).
    static TerrainBlock FreeColonist() => (NpcManager.NpcsMainPlayer.FirstOrDefault(n => n.NpcJobController.CurrentJob == null || n.NpcJobController.CurrentJob is CreatureJobGoToTerrainBlock)
        ?? NpcManager.NpcsMainPlayer[0]).NpcMoveController.GetCurrentTerrainBlock();

    static TerrainBlock Off(TerrainBlock b, int dx, int dz) => Ground(b.TerrainBlockIndex.x + dx, b.TerrainBlockIndex.z + dz);

    static bool Has(TerrainZoneItems zone, int itemID) =>
        zone.TerrainBlockZoneAreaDict.Keys.Any(b => MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b)?.ItemSlot.ItemUnit.Item.PSIItem.ID == itemID);

    static bool HasBerries(TerrainZoneItems zone) => Has(zone, 110);

    // The lines with the view moved over the block before and back after (other tests may have
    // moved it).
    static string[] Over(TerrainBlock b, params string[] lines)
    {
        Vector3Int i = b.TerrainBlockIndex;
        return new[] { "uc1234", "cam save", $"goto {i.x} {i.y} {i.z}", null }.Concat(lines).Concat(new[] { "cam load", null }).ToArray();
    }

    // The zone menu's stockpile (or plant) tool dragged with the button from one block to another.
    void Drag(string tool, TerrainBlock from, TerrainBlock to, int button = 0)
    {
        string[] lines = Over(from, "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZone" + tool,
            Aim(from), "press " + button, null, Aim(to), "release " + button, null, "call UIZoneMenuItemsPanelScript.ButtonActionClose");
        game.Play(lines.Length + 1, lines);
    }

    // The drag's new zone.
    T Drag<T>(List<T> zones, string tool, TerrainBlock from, TerrainBlock to)
    {
        int before = zones.Count;
        Drag(tool, from, to);
        Assert.Equal(before + 1, zones.Count);
        return zones.Last();
    }

    TerrainZoneItems Drag(TerrainBlock from, TerrainBlock to) => Drag(MainManager.TerrainZoneManager.TerrainZonesItems, "Items", from, to);

    // A block of the zone with no pile on it (a click there selects the zone, not a pile).
    static TerrainBlock Bare(TerrainZone zone) => zone.TerrainBlockZoneAreaDict.Keys.FirstOrDefault(b => MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b) == null) ?? zone.TerrainBlockZoneAreaDict.Keys.First();

    // A click on the zone (the view over it) opens its menu; its delete and the yes remove it.
    void Delete(TerrainZone zone)
    {
        TerrainBlock at = Bare(zone);
        string[] lines = Over(at, Aim(at), "click 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionDelete", "call UISurePanelScript.ButtonActionYes", null);
        game.Play(lines.Length + 1, lines);
    }

    // Plays on with the colonists' schedule set to work for the next hours (the work panel), then
    // sets it back.
    string PlayAtWork(int frames, params string[] lines) => game.PlayAtWork(frames, lines);

    // The stockpile tool dragged over 3x3 blocks makes a zone there; berries spawned outside it
    // (console) are carried onto its blocks. Its menu's delete takes it away after.
    [Fact]
    public void DraggedStockpileGetsBerriesHauled()
    {
        TerrainBlock from = Flat(FreeColonist(), 3, 3), to = Off(from, 2, 2);
        TerrainZoneItems zone = Drag(from, to);
        try
        {
            Assert.Equal(9, zone.TerrainBlockZoneAreaDict.Count);
            Assert.True(zone.TerrainBlockZoneAreaDict.ContainsKey(from) && zone.TerrainBlockZoneAreaDict.ContainsKey(to));

            TerrainBlock outside = Off(from, -2, 1);
            PlayAtWork(1000, "uc1234", "item 110 5 " + outside.TerrainBlockIndex.x + " " + outside.TerrainBlockIndex.y + " " + outside.TerrainBlockIndex.z);
            // (a colonist may first end an idle wait or a job elsewhere)
            for (int i = 0; i < 8 && !HasBerries(zone); i++) PlayAtWork(1000);
            Assert.True(HasBerries(zone), "zone: " + string.Join(",", zone.TerrainBlockZoneAreaDict.Keys.Select(b => MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b)?.ItemSlot.ItemUnit.Item.PSIItem.ID))
                + " jobs: " + string.Join("; ", NpcManager.NpcsMainPlayer.Select(n => n.NpcJobController.CurrentJob?.GetDescriptionFromJob())));
        }
        finally { Delete(zone); }
        Assert.DoesNotContain(zone, MainManager.TerrainZoneManager.TerrainZonesItems);
    }

    // A click on the zone opens its menu; the berries' check mark in its filter forbids them: wood
    // spawned beside it is hauled onto it, berries are not. Its menu's delete (and yes) removes it.
    [Fact]
    public void ForbiddenBerriesStayOutOfTheStockpileAndDeleteRemovesIt()
    {
        TerrainBlock from = Flat(FreeColonist(), -6, -6), to = Off(from, 2, 2);
        TerrainZoneItems zone = Drag(from, to);

        string[] open = Over(from, Aim(Bare(zone)), "click 0", null, "show UIZoneMenuItemsPanelScript");
        string text = game.Play(open.Length + 1, open);
        Assert.Same(zone, MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems);
        Assert.Contains("UIZoneMenuItemDictionarySection.textTitle", text);
        // The food section opened (a click on its head) shows the berries' entry.
        Object[] heads = Object.FindObjectsOfType(typeof(UIZoneMenuItemDictionarySectionHead));
        int food = System.Array.FindIndex(heads, h => ((UIZoneMenuItemDictionarySectionHead)h).uSec.ItemResourceType == ItemFunctions.ITEM_RESOURCE_TYPE.FOOD);
        game.Play(2, "uiclick UIZoneMenuItemDictionarySectionHead " + food);
        UIButtonCheckMark berries = null;
        foreach (UIZoneMenuItemDictionaryEntry e in Object.FindObjectsOfType(typeof(UIZoneMenuItemDictionaryEntry)))
        {
            if (e.Item?.PSIItem.ID == 110) berries = (UIButtonCheckMark)typeof(UIZoneMenuItemDictionaryEntry).GetField("uiCheckMark", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e);
        }
        int n = System.Array.IndexOf(Object.FindObjectsOfType(typeof(UIButtonCheckMark)), berries);
        game.Play(3, "uiclick UIButtonCheckMark " + n, "call UIZoneMenuItemsPanelScript.ButtonActionClose");
        Assert.False(berries.IsOn);

        TerrainBlock near = Off(from, -2, 1), near2 = Off(from, -2, 2);
        PlayAtWork(1000, "uc1234", "item 110 5 " + near.TerrainBlockIndex.x + " " + near.TerrainBlockIndex.y + " " + near.TerrainBlockIndex.z,
            "item 100 5 " + near2.TerrainBlockIndex.x + " " + near2.TerrainBlockIndex.y + " " + near2.TerrainBlockIndex.z);
        for (int i = 0; i < 8 && !Has(zone, 100); i++) PlayAtWork(1000);
        Assert.True(Has(zone, 100));
        Assert.False(HasBerries(zone));

        Delete(zone);
        Assert.DoesNotContain(zone, MainManager.TerrainZoneManager.TerrainZonesItems);
        Assert.Null(MainManager.TerrainZoneManager.GetTerrainZoneItemSlotOnTerrainBlock(from));
        Assert.Null(MainManager.MainPlayer.PlayerZoneController.CurrentTerrainZoneItems);
    }

    // The plant tool dragged over 3x3 blocks around a ripe wild berry bush makes a plant zone; a
    // click on it opens its menu, whose berry-bush slot makes that the zone's plant: in work hours
    // planters harvest the bush and sow every block. A right drag over the zone takes it away.
    [Fact]
    public void PlantZoneIsHarvestedAndSown()
    {
        Vector3Int at = FreeColonist().TerrainBlockIndex;
        TerrainPlant bush = Object.FindObjectsOfType(typeof(TerrainPlant)).Cast<TerrainPlant>().OrderBy(p => Vector3.SqrMagnitude(p.TerrainBlock.TerrainBlockIndex - at))
            .First(p => p.IsToHarvest && !p.IsSeededByPlayer && p.TerrainZonePlantSlot == null && BuildTests.IsFlat(p.TerrainBlock) && Open(p.TerrainBlock));
        TerrainBlock block = bush.TerrainBlock, from = Off(block, -1, -1), to = Off(block, 1, 1);
        TerrainZonePlants zone = Drag(MainManager.TerrainZoneManager.TerrainZonesPlants, "Plants", from, to);
        try
        {
            Assert.Same(zone.TerrainBlockZoneAreaDict[block], bush.TerrainZonePlantSlot);
            string[] choose = Over(block, Aim(Bare(zone)), "click 0", null, "uiclick UIZoneMenuPlantSlotPanelScript 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionClose");
            game.Play(choose.Length + 1, choose);
            Assert.Same(bush.ItemTerrainPlant, zone.ItemTerrainPlantAllowed);

            for (int i = 0; i < 8 && (bush != null || zone.GetPlantValidCount() < 9); i++) PlayAtWork(1000);
            Assert.True(bush == null);
            Assert.Equal(9, zone.GetAllTerrainPlantsOnMe().Count(p => p.IsSeededByPlayer && p.ItemTerrainPlant == zone.ItemTerrainPlantAllowed));
        }
        finally { Drag("Plants", from, to, 1); }
        Assert.DoesNotContain(zone, MainManager.TerrainZoneManager.TerrainZonesPlants);
    }
}
