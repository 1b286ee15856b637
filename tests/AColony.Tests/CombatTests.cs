using System.Linq;
using UnityEngine;
using Xunit;
using static StartedGame;

// Combat in the started new game: orders to attack, hits, fight-back and death.
[Collection("Last jobs")]
public class CombatTests
{
    readonly StartedGame game;

    public CombatTests(ChangedGame changed) => game = changed.Game;

    // A herd animal marked with the terrain-job menu's hunt tool: a selected colonist, ordered to
    // hunt it by a right click on it, walks to it and hits it until one of them dies; the dead
    // one leaves its corpse as an item.
    [Fact]
    public void ColonistOrderedToAttackAnAnimalFightsItToADeath() => InFreeTime(game, () =>
    {
        var (npc, animal, index, home) = OrderToHunt(game);
        StatusController npcStatus = npc.NpcStatusController;
        // (whether the herd fights back is a chance draw of AIControllerAnimalHerd: not asserted)
        for (int i = 0; i < 150 && animal.AnimalStatusController.IsAlive() && !npcStatus.IsDead(); i++)
        {
            game.Play(20);
        }
        Creature dead = animal.AnimalStatusController.IsDead() ? animal : npc;
        Assert.True(Creature.TryGetStatusControllerOfCreature(dead).IsDead());
        Assert.Contains(MainManager.ItemContainerManager.itemContainers.Values, c => c.ItemSlot.ItemUnit.ReferencedObject == dead);
        AnimalTests.BringBack(game, npc); // (brought back if it died, and out of the fight)
        game.Play(3, $"npc t {index} {home.x} {home.y} {home.z}", "cam load"); // back as the other tests find it
    });

    // The view saved (`cam load` gives it back); a free colonist put beside the nearest calm herd
    // animal the view sees, the animal marked with the hunt tool, the colonist selected and ordered
    // to hunt it (its colonists' free time: see InFreeTime).
    internal static (Npc npc, Animal animal, int index, Vector3Int home) OrderToHunt(StartedGame game)
    {
        Npc npc = Colonist(game);
        int index = NpcManager.NpcsMainPlayer.IndexOf(npc);
        Vector3Int home = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        Animal animal = Prey(npc);
        TerrainBlock near = Near(animal, 4);
        game.Play(3, "uc1234", "cam save", Goto(animal));
        Mark(game, animal, false);
        string text = Order(game, npc, near, animal);
        int hunt = Order(text, "Hunt");
        Assert.True(hunt >= 0, text);
        game.Play(2, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + hunt);
        Assert.IsType<CreatureJobCombatMelee>(npc.NpcJobController.CurrentJob);
        return (npc, animal, index, home);
    }

    // A turret placed from the build menu's defence tab and built by the colonists holds fire at a
    // colonist beside it, in its range and sight: a friend.
    [Fact]
    public void ATurretHoldsFireAtAFriend()
    {
        var (turret, i) = Turret(game);
        Npc npc = NpcManager.NpcsMainPlayer[0];
        Vector3Int home = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        bool atFriend = false, seen = false;
        game.Play(2, $"npc t 0 {i.x + 2} {i.y} {i.z}");
        for (int n = 0; n < 100; n++)
        {
            game.Play(2);
            seen |= CombatManager.IsStatusControllerInRangeAndVisible(turret.BuildComponentStatusController, npc.NpcStatusController, turret.BCCombatController.CombatViewController.ViewRange);
            atFriend |= turret.BCCombatController.StatusControllerTarget != null || ProjectileManager.EffectsProjectileArrow["bullet"].ObjectPoolProjectile?.ActiveObjects.Count > 0;
        }
        Assert.True(seen);
        Assert.False(atFriend);
        game.Play(3, $"npc t 0 {home.x} {home.y} {home.z}", "cam load");
    }

    // A turret of the colony built from the build menu's defence tab (a first one placed and
    // built by the colonists) and its block.
    static (BuildComponentTurret, Vector3Int) Turret(StartedGame game)
    {
        TerrainBlock at = BuildTests.FreeGround(6);
        Vector3Int i = at.TerrainBlockIndex;
        game.Play(10, "uc1234", "cam save", $"goto {i.x} {i.y} {i.z}", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsDefense",
            "call UIItemSelectionSlotPanelScript#0.ButtonActionItem", BuildTests.AimAt(at), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose");
        BuildComponentTurret turret = null;
        BuildTests.PlayWorkHours(game, 1, BuildTests.FreeGround(8), () => (turret = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentTurret>(TF.TerrainBlockTopBlock(at))) != null);
        Assert.NotNull(turret);
        return (turret, i);
    }

    // The test played in the colonists' free time (a colonist at work takes up a marked animal's
    // hunt before the order can), then the hours set back.
    internal static void InFreeTime(StartedGame game, System.Action test)
    {
        var (free, back) = WorkHours(6, StatusScheduleController.HOUR_TYPE.FREETIME);
        game.Play(free.Length + 1, free);
        try
        {
            test();
        }
        finally
        {
            game.Play(back.Length + 1, back);
        }
    }

    // A colonist that holds no weapon and is not hungry (a hungry one keeps to its meal before an
    // order), after a meal if need be.
    static Npc Colonist(StartedGame game)
    {
        System.Func<Npc, bool> free = n => n.NpcItemUseController.ItemUnitWeapon.IsNull() && !n.NpcStatusController.StatusFoodController.IsHungry() && !(n.NpcJobController.CurrentJob is CreatureJobConsume);
        for (int i = 0; i < 40 && !NpcManager.NpcsMainPlayer.Any(free); i++)
        {
            game.Play(100);
        }
        return NpcManager.NpcsMainPlayer.First(free);
    }

    // The herd animal nearest to a colonist, grazing where the view sees it on level ground (the
    // hunt tool's drag marks the level of its corners, which a click must reach: nothing stands on
    // them); seen ground on the walking grid (no tree's or rock's block) dx blocks or more east of it.
    static Animal Prey(Npc npc) => NpcManager.Animals.Where(a => a.AnimalStatusController.IsAlive() && a.AIController is AIControllerAnimalHerd h && h.State == AIControllerAnimalHerd.STATE.DEFAULT
        && BuildTests.IsSeen(Creature.TryGetMoveControllerOfCreature(a).GetCurrentTerrainBlock()) && IsLevel(Creature.TryGetMoveControllerOfCreature(a).GetCurrentTerrainBlock().TerrainBlockIndex))
        .OrderBy(a => Vector3.Distance(At(a), At(npc))).First();

    static bool IsLevel(Vector3Int a0) => Enumerable.Range(0, 25).All(n => BuildTests.Ground(a0.x + n % 5 - 2, a0.z + n / 5 - 2)?.TerrainBlockIndex.y == a0.y)
        && BuildTests.IsFree(BuildTests.Ground(a0.x - 2, a0.z - 2)) && BuildTests.IsFree(BuildTests.Ground(a0.x + 2, a0.z + 2));

    static TerrainBlock Near(Animal animal, int dx)
    {
        Vector3Int a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
        return Enumerable.Range(dx, 8).Select(x => BuildTests.Ground(a0.x + x, a0.z)).First(g => g.TerrainNavLevel != null && BuildTests.IsSeen(g) && BuildTests.IsSeen(BuildTests.Ground(g.TerrainBlockIndex.x + 1, a0.z)));
    }

    static string Goto(Animal animal)
    {
        Vector3Int a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
        return $"goto {a0.x} {a0.y} {a0.z}";
    }

    // The terrain-job menu's hunt tool dragged over the ground around the animal (corners off its
    // body, again where it walked out of the square), with X held to take the mark off.
    static void Mark(StartedGame game, Animal animal, bool remove)
    {
        for (int i = 0; i < 3 && (TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal) == null) != remove; i++)
        {
            Vector3Int a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
            game.Play(11, "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode 3", remove ? "press X" : null,
                Aim(Top(a0.x - 2, a0.z - 2)), "press 0", null, Aim(Top(a0.x + 2, a0.z + 2)), "release 0", null, remove ? "release X" : null, "call ModeChangeManager.SetModeNull");
        }
    }

    // The colonist put on a ground block and selected by a click on it there, a right click on the
    // animal (the orders' panel then stands over it) or on a point: the orders the click lists. A
    // player clicks again when something walked in front (another creature, the animal's herd).
    static string Order(StartedGame game, Npc npc, TerrainBlock at, Animal animal, Vector3 point = default)
    {
        Vector3Int i = at.TerrainBlockIndex;
        string text = "";
        for (int n = 0; n < 5 && (n == 0 || npc != MainManager.MainPlayer.PlayerNpcController.CurrentCreature
            || animal != null && MainManager.NpcJobManager.NpcJobsSelectInfo.StatusController != animal.AnimalStatusController); n++)
        {
            text = game.Play(8, $"npc t {NpcManager.NpcsMainPlayer.IndexOf(npc)} {i.x} {i.y} {i.z}", Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(at) + Vector3.up * 0.5f), "click 0",
                Aim(animal == null ? point : animal.AnimalStatusController.GetAimMiddlePosition()), "click 1", null, "show UINpcActionJobSelectPanelScript");
        }
        Assert.True(npc == MainManager.MainPlayer.PlayerNpcController.CurrentCreature, text);
        return text;
    }

    // the index of an order in the orders a right click lists
    internal static int Order(string text, string title) => text.Split('\n').Where(l => l.Contains("textsJobs[]")).ToList().FindIndex(l => l.Contains("\"" + title + "\""));
}
