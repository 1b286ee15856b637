using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Zones in the started new game: the zone menu's stockpile tool dragged over blocks makes a zone,
// and colonists in their work hours haul loose items onto it.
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

    static Vector3Int Here() => NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0].NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;

    static bool HasBerries(TerrainZoneItems zone) =>
        zone.TerrainBlockZoneAreaDict.Keys.Any(b => MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(b)?.ItemSlot.ItemUnit.Item.PSIItem.ID == 110);

    // The zone menu's stockpile tool dragged from one block to another: the new zone.
    TerrainZoneItems Drag(TerrainBlock from, TerrainBlock to)
    {
        int before = MainManager.TerrainZoneManager.TerrainZonesItems.Count;
        game.Play(8, "call UIMainActionMenusPanelScript.ButtonActionSetZoneMenu", "call UIZoneMenuPanelScript.ButtonActionTerrainZoneItems",
            Aim(from), "press 0", Aim(to), "release 0", null, "call UIZoneMenuItemsPanelScript.ButtonActionClose");
        Assert.Equal(before + 1, MainManager.TerrainZoneManager.TerrainZonesItems.Count);
        return MainManager.TerrainZoneManager.TerrainZonesItems.Last();
    }

    // Plays on with the colonists' schedule set to work for the next hours (the work panel), then
    // sets it back.
    string PlayAtWork(int frames, params string[] lines)
    {
        int hour = NTTimeManager.GetHourAtTimeStamp(NTTimeManager.NTTimeGame);
        var work = new List<string>(lines);
        var back = new List<string>();
        for (int i = 0; i < NpcManager.NpcsMainPlayer.Count; i++)
        {
            byte[] before = NpcManager.NpcsMainPlayer[i].NpcStatusController.StatusScheduleController.GetHourTypes();
            for (int h = hour; h < hour + 3; h++)
            {
                work.Add("call UITopWorkPanelScript.ButtonActionScheduleHour " + i + " " + h % 24 + " WORK");
                back.Add("call UITopWorkPanelScript.ButtonActionScheduleHour " + i + " " + h % 24 + " " + (StatusScheduleController.HOUR_TYPE)before[h % 24]);
            }
        }
        string text = game.Play(frames, work.ToArray());
        game.Play(back.Count, back.ToArray());
        return text;
    }

    // The stockpile tool dragged over 3x3 blocks makes a zone there; berries spawned outside it
    // (console) are carried onto its blocks.
    [Fact]
    public void DraggedStockpileGetsBerriesHauled()
    {
        Vector3Int here = Here();
        TerrainBlock from = Ground(here.x + 6, here.z + 6), to = Ground(here.x + 8, here.z + 8);
        TerrainZoneItems zone = Drag(from, to);
        Assert.Equal(9, zone.TerrainBlockZoneAreaDict.Count);
        Assert.True(zone.TerrainBlockZoneAreaDict.ContainsKey(from) && zone.TerrainBlockZoneAreaDict.ContainsKey(to));

        TerrainBlock outside = Ground(here.x - 4, here.z - 4);
        PlayAtWork(1500, "uc1234", "item 110 5 " + outside.TerrainBlockIndex.x + " " + outside.TerrainBlockIndex.y + " " + outside.TerrainBlockIndex.z);
        Assert.True(HasBerries(zone));
    }
}
