using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Power in the started new game: from the build menu's power tab a generator, a battery, a switch
// and a lamp are placed on a row of free ground with a cable through all of them; colonists build
// them, and the power systems (the console's `power`) join them.
[Collection("Last jobs")]
public class PowerTests
{
    readonly StartedGame game;

    public PowerTests(ChangedGame changed) => game = changed.Game;

    // The power tab's items, found by their titles: lamp (consumer), switch, timer switch, cable,
    // generator, battery.
    const string LAMP = "build_power_lamp", SWITCH = "build_power_switch", TIMER_SWITCH = "build_power_switch_timer", CABLE = "build_power_cable",
        GENERATOR = "build_power_generator", BATTERY = "build_power_battery";

    // Five free blocks in a row (generator, battery, switch, cable, lamp), the nearest to the view
    // point at least dz blocks north (south if negative) of it, where the camera sees them.
    static TerrainBlock[] FreeRow(int dz)
    {
        Vector3 view = MainManager.MainPlayer.transform.position;
        for (int d = 0; ; d++)
        {
            for (int x = (int)view.x - d; x <= (int)view.x + d; x++)
            {
                TerrainBlock[] row = Enumerable.Range(x, 5).Select(i => BuildTests.Ground(i, (int)view.z + dz + (dz < 0 ? -d : d))).ToArray();
                if (row.All(BuildTests.IsFree) && row.All(b => b.TerrainBlockIndex.y == row[0].TerrainBlockIndex.y) && row.All(NoCableNear))
                {
                    return row;
                }
            }
        }
    }

    // No other line's cable touches the block's.
    static bool NoCableNear(TerrainBlock b)
    {
        Vector3Int i = TF.TerrainBlockTopBlock(b).TerrainBlockIndex;
        return !Enumerable.Range(0, 27).Select(n => TF.GetTerrainBlockAtIndex(i + new Vector3Int(n % 3 - 1, n / 3 % 3 - 1, n / 9 - 1)))
            .Any(t => t != null && (BuildPowerManager.GetTerrainBlockPowerCableDataOfEntry(t, BuildingManager.DIRECTION_TYPE.TOP) != null
                || MainManager.BuildingManager.BuildPreManager.GetBuildComponentPrePowerCableAtTerrainBlock(t, BuildingManager.DIRECTION_TYPE.TOP) != null));
    }

    static string Slot(string title) => "call UIItemSelectionSlotPanelScript#" + System.Array.FindIndex(Object.FindObjectsOfType(typeof(UIItemSelectionSlotPanelScript)),
        s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == title)) + ".ButtonActionItem";

    static T At<T>(TerrainBlock ground) where T : BuildComponent => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<T>(TF.TerrainBlockTopBlock(ground));

    // A click on the row's switch with the view over it (other tests may have moved it), the lines
    // given to its menu, and the view back.
    static string[] OverSwitch(TerrainBlock[] row, params string[] lines)
    {
        Vector3Int i = row[2].TerrainBlockIndex;
        return new[] { "uc1234", "cam save", $"goto {i.x} {i.y} {i.z}", null, BuildTests.AimAt(row[2]), "click 0", null }.Concat(lines).Append("cam load").ToArray();
    }

    // Places the line from the build menu and lets the colonists build it; the line's system.
    BuildPowerManager.PowerSystem BuildLine(TerrainBlock[] row, string switchKind = SWITCH)
    {
        game.Play(3, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsPower", null);
        var lines = new List<string>();
        string[] kinds = { GENERATOR, BATTERY, switchKind, null, LAMP };
        for (int i = 0; i < row.Length; i++)
        {
            if (kinds[i] != null) lines.AddRange(new[] { Slot(kinds[i]), BuildTests.AimAt(row[i]), "click 0", null });
            lines.AddRange(new[] { Slot(CABLE), BuildTests.AimAt(row[i]), "click 0", null });
        }
        lines.Add("call UIBuildMenuPanelScript.ButtonActionClose");
        string placed = game.Play(lines.Count + 1, lines.ToArray());
        Assert.True(9 == row.Sum(b => MainManager.BuildingManager.BuildPreManager.BuildComponentsPre.Count(p => p.TerrainBlock == TF.TerrainBlockTopBlock(b))), placed);

        BuildTests.PlayWorkHours(game, 9, BuildTests.FreeGround(8), () => row.All(b => MainManager.BuildingManager.BuildPreManager.BuildComponentsPre.All(p => p.TerrainBlock != TF.TerrainBlockTopBlock(b))));
        game.Play(2);
        return MainManager.BuildingManager.BuildPowerManager.PowerSystems.Single(s => s.BuildComponents.Contains(At<BuildComponentConsumer>(row[4])));
    }

    [Fact]
    public void AGeneratorPowersALampThroughACableLineAndChargesTheBattery()
    {
        TerrainBlock[] row = FreeRow(3);
        BuildPowerManager.PowerSystem system = BuildLine(row);
        string printed = game.Play(3, "uc1234", "power", null);

        Assert.Equal(5, system.BuildComponentPowerCables.Count);
        Assert.Equal(10f, system.ProducingUnits);
        Assert.Equal(4f, system.RequiredUnits);
        Assert.True(printed.Contains("PowerSystem " + system.ID + " on: True cables: 5 components: 3 producing: 10 required: 4 overpowered: False"), printed);
        BuildComponentConsumer lamp = At<BuildComponentConsumer>(row[4]);
        Assert.True(lamp.BCM.BCMPowerConsumerController.IsPowered);
        Assert.True(lamp.BCM.IsPowerValid());
        BCMPowerBatteryController battery = At<BuildComponentPowerStorage>(row[1]).BCM.BCMPowerBatteryController;
        float charge = battery.CurrentUnits;
        game.Play(20);
        Assert.True(battery.CurrentUnits > charge, "battery " + charge + " -> " + battery.CurrentUnits);
    }

    // The switch's OFF button (its menu opened by a click on it), carried out by a colonist, cuts
    // the line at the switch: the lamp loses its power (the lamp's side has no supply, so it is
    // not overpowered), the battery side keeps charging.
    [Fact]
    public void SwitchingTheSwitchOffSplitsTheLine()
    {
        TerrainBlock[] row = FreeRow(-3);
        BuildLine(row);
        BuildComponentPowerSwitch powerSwitch = At<BuildComponentPowerSwitch>(row[2]);
        game.Play(9, OverSwitch(row, "call UIBuildComponentPowerSwitchPanelScript.ButtonActionState OFF"));
        Assert.True(powerSwitch.IsStateUpdateRequired());
        Assert.True(powerSwitch.IsSwitchOn);

        BuildTests.PlayWorkHours(game, 1, BuildTests.FreeGround(8), () => !powerSwitch.IsSwitchOn);
        Assert.False(powerSwitch.IsStateUpdateRequired());
        BuildComponentConsumer lamp = At<BuildComponentConsumer>(row[4]);
        BuildComponentPowerStorage battery = At<BuildComponentPowerStorage>(row[1]);
        BuildPowerManager.PowerSystem lampSide = MainManager.BuildingManager.BuildPowerManager.PowerSystems.Single(s => s.BuildComponents.Contains(lamp));
        Assert.DoesNotContain(battery, lampSide.BuildComponents);
        Assert.False(lamp.BCM.BCMPowerConsumerController.IsPowered);
        Assert.False(lampSide.IsOverPowered);
        Assert.False(lamp.BCM.IsOverPowered());
        float charge = battery.BCM.BCMPowerBatteryController.CurrentUnits;
        game.Play(20);
        Assert.True(battery.BCM.BCMPowerBatteryController.CurrentUnits > charge);
    }

    // A timer switch follows its hours: the hour buttons turn this hour and the next two off, and
    // once a colonist carried it out the switch is open and the lamp unpowered.
    [Fact]
    public void ATimerSwitchFollowsItsHours()
    {
        TerrainBlock[] row = FreeRow(7);
        BuildLine(row, TIMER_SWITCH);
        BuildComponentPowerSwitch powerSwitch = At<BuildComponentPowerSwitch>(row[2]);
        Assert.Equal((int)NTSettingsBase.BuildeComponentPowerSwitchState.TIMER, powerSwitch.WantIntState.CurrentValue);
        Assert.True(powerSwitch.IsSwitchOn);
        int hour = NTTimeManager.GetHourAtTimeStamp(NTTimeManager.NTTimeGame);
        game.Play(11, OverSwitch(row, "call UIBuildComponentPowerSwitchPanelScript.ButtonActionHour " + hour,
            "call UIBuildComponentPowerSwitchPanelScript.ButtonActionHour " + (hour + 1) % 24, "call UIBuildComponentPowerSwitchPanelScript.ButtonActionHour " + (hour + 2) % 24));

        BuildTests.PlayWorkHours(game, 1, BuildTests.FreeGround(8), () => !powerSwitch.IsSwitchOn);
        Assert.Equal(0, powerSwitch.WantTimeSchedule.CurrentTimeSlots[(hour + 1) % 24]);
        Assert.False(At<BuildComponentConsumer>(row[4]).BCM.BCMPowerConsumerController.IsPowered);
    }
}
