using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Fighting at range in the started new game: a colonist's bow, a built turret.
[Collection("Last jobs")]
public class TurretTests
{
    readonly StartedGame game;

    public TurretTests(ChangedGame changed) => game = changed.Game;

    static string Aim(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "aim {0} {1} {2}", p.x, p.y, p.z);

    static Vector3 Top(int x, int z) => TF.GetTerrainBlockGlobalTopMiddlePosition(TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[x, 40, z]));

    static Vector3 At(Creature c) => Creature.TryGetMoveControllerOfCreature(c).GetCurrentPosition();

    static Vector3Int BlockOf(Creature c) => Creature.TryGetMoveControllerOfCreature(c).GetCurrentTerrainBlock().TerrainBlockIndex;

    // the index of an order in the orders a right click lists
    static int Order(string text, string title) => text.Split('\n').Where(l => l.Contains("textsJobs[]")).ToList().FindIndex(l => l.Contains("\"" + title + "\""));

    // A colonist equips a bow (spawned by the console's item command, then a right click on it);
    // ordered to hunt a marked animal, it shoots it from range: an arrow flies and hits from afar.
    [Fact]
    public void ColonistWithABowShootsAnAnimalFromRange()
    {
        Npc npc = NpcManager.NpcsMainPlayer[1];
        Vector3Int home = BlockOf(npc);
        game.Play(4, "uc1234", "cam save", $"item 131 1 {home.x + 2} {home.y} {home.z}", $"goto {home.x} {home.y} {home.z}");
        ItemContainer bow = MainManager.ItemContainerManager.itemContainers.Values.First(c => c.ItemSlot.ItemUnit.Item.PSIItem.ID == 131);
        string text = game.Play(8, Aim(At(npc)), "click 0", null, Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(bow.TerrainBlock)), "click 1", null, "show UINpcActionJobSelectPanelScript");
        game.Play(600, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + Order(text, "Equip"));
        Assert.IsType<ItemWeaponRangeBow>(npc.NpcItemUseController.ItemUnitWeapon.Item);

        // the nearest calm herd animal, marked by the hunt tool dragged around it, and the colonist
        // beside it, ordered by a right click on it
        Animal animal = NpcManager.Animals.Where(a => a.AnimalStatusController.IsAlive() && a.AIController is AIControllerAnimalHerd h && h.State == AIControllerAnimalHerd.STATE.DEFAULT)
            .OrderBy(a => Vector3.Distance(At(a), At(npc))).First();
        Vector3Int a0 = BlockOf(animal);
        Vector3Int near = TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[a0.x + 8, 40, a0.z]).TerrainBlockIndex;
        game.Play(3, $"npc t 1 {near.x} {near.y} {near.z}", $"goto {a0.x} {a0.y} {a0.z}");
        game.Play(10, "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode 3",
            Aim(Top(a0.x - 1, a0.z - 1)), "press 0", null, Aim(Top(a0.x + 1, a0.z + 1)), "release 0", null, "call ModeChangeManager.SetModeNull");
        text = game.Play(8, Aim(At(npc)), "click 0", null, Aim(At(animal)), "click 1", null, "show UINpcActionJobSelectPanelScript");
        game.Play(2, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + Order(text, "Hunt"));
        Assert.IsType<NpcJobCombatRange>(npc.NpcJobController.CurrentJob);
        float health = animal.AnimalStatusController.CurrentHealth;
        bool flying = false;
        for (int i = 0; i < 300 && animal.AnimalStatusController.CurrentHealth == health; i++)
        {
            game.Play(5);
            flying |= ProjectileManager.EffectsProjectileArrow["arrow"].ObjectPoolProjectile?.ActiveObjects.Count > 0;
        }
        Assert.True(flying);
        Assert.True(animal.AnimalStatusController.CurrentHealth < health);
        Assert.True(Vector3.Distance(At(npc), At(animal)) > CombatManager.MELEE_ATTACK_RANGE);
        game.Play(3, $"npc t 1 {home.x} {home.y} {home.z}", "cam load");
    }

    // A colonist beside raiders that gather (`aievent 27 OWNER 0 103`), set to watch (selected by
    // a click, then the watch button of the creature's actions), attacks one of them before they
    // hurt it. The raiders are killed afterwards and the colonist goes back.
    [Fact]
    public void ColonistInWatchStateAttacksAHostileThatComesNear()
    {
        Npc npc = NpcManager.NpcsMainPlayer[2];
        Vector3Int home = BlockOf(npc);
        game.Play(3, "uc1234", "cam save", "aievent 27 " + NTSettings.MAIN_OWNER_ID + " 0 103");
        AIControllerNpcAttack raid = AINpcManager.aiControllersAttack.Last();
        Vector3Int r = BlockOf(raid.Npcs[0]), near = BuildTests.Ground(r.x + 3, r.z).TerrainBlockIndex;
        float health = npc.NpcStatusController.CurrentHealth;
        try
        {
            game.Play(4, $"npc t 2 {near.x} {near.y} {near.z}", $"goto {near.x} {near.y} {near.z}");
            game.Play(10, Aim(At(npc)), "click 0", null, "call UICreatureCSActionsPanelScript.ButtonActionSetWatchState null");
            Assert.True(npc.CreatureCombatController.IsInCombatState);
            for (int i = 0; i < 200 && !raid.Npcs.Any(n => n.NpcStatusController == npc.CreatureCombatController.StatusControllerTarget); i++) game.Play(10);
            Assert.Contains(raid.Npcs, n => n.NpcStatusController == npc.CreatureCombatController.StatusControllerTarget);
            Assert.Equal(health, npc.NpcStatusController.CurrentHealth);
        }
        finally
        {
            game.Play(raid.Npcs.Count + 1, new[] { "uc1234" }.Concat(raid.Npcs.Select(n => "kill " + n.NTIdentity.ID)).ToArray());
            if (npc.CreatureCombatController.IsInCombatState) game.Play(6, Aim(At(npc)), "click 0", null, "call UICreatureCSActionsPanelScript.ButtonActionSetWatchState null", null);
            game.Play(3, $"npc t 2 {home.x} {home.y} {home.z}", "cam load");
        }
    }
}
