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
    public void ColonistOrderedToAttackAnAnimalFightsItToADeath()
    {
        // a colonist that is not hungry (a hungry one keeps to its meal before an order), after
        // a meal if need be
        for (int i = 0; i < 40 && NpcManager.NpcsMainPlayer.All(n => n.NpcStatusController.StatusFoodController.IsHungry() || n.NpcJobController.CurrentJob is CreatureJobConsume); i++)
        {
            game.Play(100);
        }
        Npc npc = NpcManager.NpcsMainPlayer.First(n => !n.NpcStatusController.StatusFoodController.IsHungry() && !(n.NpcJobController.CurrentJob is CreatureJobConsume));
        int index = NpcManager.NpcsMainPlayer.IndexOf(npc);
        Vector3 from = At(npc);
        Vector3Int home = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        Animal animal = NpcManager.Animals.Where(a => a.AnimalStatusController.IsAlive() && a.AIController is AIControllerAnimalHerd h && h.State == AIControllerAnimalHerd.STATE.DEFAULT)
            .OrderBy(a => Vector3.Distance(At(a), from)).First();
        Vector3Int a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
        // (on ground that the view sees, so a click there finds it)
        Vector3Int near = Enumerable.Range(4, 8).Select(dx => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[a0.x + dx, 40, a0.z])).First(BuildTests.IsSeen).TerrainBlockIndex;
        game.Play(4, "uc1234", "cam save", $"npc t {index} {near.x} {near.y} {near.z}", $"goto {a0.x} {a0.y} {a0.z}");

        // the tool dragged over the ground around it (again where it walked out of the square)
        for (int i = 0; i < 3 && TerrainJobManager.CheckIfTerrainJobsHuntAnimalAlreadyExists(animal) == null; i++)
        {
            a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
            game.Play(10, "call UIMainActionMenusPanelScript.ButtonActionSetTerrainJobMenu", "call UITerrainJobMenuPanelScript.ButtonActionMode 3",
                Aim(Top(a0.x - 1, a0.z - 1)), "press 0", null, Aim(Top(a0.x + 1, a0.z + 1)), "release 0", null, "call ModeChangeManager.SetModeNull");
        }
        string text = game.Play(8, Aim(At(npc)), "click 0", null, Aim(At(animal)), "click 1", null, "show UINpcActionJobSelectPanelScript");
        Assert.Same(npc, MainManager.MainPlayer.PlayerNpcController.CurrentCreature);
        int hunt = Order(text, "Hunt");
        Assert.True(hunt >= 0, text);
        StatusController npcStatus = npc.NpcStatusController;
        game.Play(2, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + hunt);
        Assert.IsType<CreatureJobCombatMelee>(npc.NpcJobController.CurrentJob);
        // (whether the herd fights back is a chance draw of AIControllerAnimalHerd: not asserted)
        for (int i = 0; i < 150 && animal.AnimalStatusController.IsAlive() && !npcStatus.IsDead(); i++)
        {
            game.Play(20);
        }
        Creature dead = animal.AnimalStatusController.IsDead() ? animal : npc;
        Assert.True(Creature.TryGetStatusControllerOfCreature(dead).IsDead());
        Assert.Contains(MainManager.ItemContainerManager.itemContainers.Values, c => c.ItemSlot.ItemUnit.ReferencedObject == dead);
        game.Play(3, $"npc t {index} {home.x} {home.y} {home.z}", "cam load"); // back as the other tests find it
    }

    // A colonist with a bow (spawned by the console's item command and equipped by its order)
    // ordered to hunt a marked animal shoots it from range: an arrow flies and hurts it from afar.
    [Fact]
    public void ColonistWithABowShootsAnAnimalFromRange()
    {
        Npc npc = NpcManager.NpcsMainPlayer[1];
        Vector3Int home = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        game.Play(4, "uc1234", "cam save", $"item 131 1 {home.x + 2} {home.y} {home.z}", $"goto {home.x} {home.y} {home.z}");
        ItemContainer bow = MainManager.ItemContainerManager.itemContainers.Values.First(c => c.ItemSlot.ItemUnit.Item.PSIItem.ID == 131);
        string text = game.Play(8, Aim(At(npc)), "click 0", null, Aim(TF.GetTerrainBlockGlobalTopMiddlePosition(bow.TerrainBlock)), "click 1", null, "show UINpcActionJobSelectPanelScript");
        game.Play(600, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + Order(text, "Equip"));
        Animal animal = NpcManager.Animals.Where(a => a.AnimalStatusController.IsAlive() && a.AIController is AIControllerAnimalHerd h && h.State == AIControllerAnimalHerd.STATE.DEFAULT)
            .OrderBy(a => Vector3.Distance(At(a), At(npc))).First();
        Vector3Int a0 = Creature.TryGetMoveControllerOfCreature(animal).GetCurrentTerrainBlock().TerrainBlockIndex;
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

    // the index of an order in the orders a right click lists
    static int Order(string text, string title) => text.Split('\n').Where(l => l.Contains("textsJobs[]")).ToList().FindIndex(l => l.Contains("\"" + title + "\""));
}
