using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Animals in the shared new game: the herds of the new world, the animal events of the console
// and the animal command.
[Collection("Started game")]
public class AnimalTests
{
    readonly StartedGame game;

    public AnimalTests(StartedGame game) => this.game = game;

    static Vector3Int BlockOf(Creature creature) => Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock().TerrainBlockIndex;

    static float Distance(Vector3Int a, Vector3Int b) => Vector3.Distance(new Vector3(a.x, a.y, a.z), new Vector3(b.x, b.y, b.z));

    // The new world got its herds at creation (CreateAnimalsStart); over game time they wander
    // and get hungry (their status controller runs).
    [Fact]
    public void HerdsOfTheNewWorldMoveAboutAndGetHungry()
    {
        List<Animal> animals = AIAnimalManager.aiControllersAnimalHerd.OfType<AIControllerAnimalHerd>().SelectMany(h => h.Creatures).OfType<Animal>().Where(a => a.AnimalStatusController.IsAlive()).ToList();
        Assert.NotEmpty(animals);
        Dictionary<Animal, Vector3> at = animals.ToDictionary(a => a, a => a.transform.position);
        Dictionary<Animal, float> food = animals.ToDictionary(a => a, a => a.AnimalStatusController.StatusFoodController.AchievedValue);
        game.Play(600);
        Assert.Contains(animals, a => Vector3.Distance(a.transform.position, at[a]) > 1f);
        Assert.Contains(animals, a => a.AnimalStatusController.StatusFoodController.AchievedValue < food[a]);
    }

    // A herd animal whose food falls under its hungry mark (taken to just above it, as most of a day
    // of game time would, and let fall the rest) feeds on the ground at its next job: its panel, the
    // animal clicked, says so, and its food rises by its data's ground value; the fed animals go on
    // roaming.
    [Fact]
    public void HungryHerdAnimalFeedsOnTheGround()
    {
        static List<Animal> Herds() => AIAnimalManager.aiControllersAnimalHerd.OfType<AIControllerAnimalHerd>().SelectMany(h => h.Creatures).OfType<Animal>().Where(a => a.AnimalStatusController.IsAlive()).ToList();
        static bool Feeds(Animal a) => Creature.TryGetCreatureJobController(a).CurrentJob is CreatureJobConsume job && job.Type == CreatureJobConsume.TYPE.ANIMAL_FOOD_GROUND;
        Animal animal = Herds().First(a => !a.IsStatic() && !Feeds(a));
        StatusFoodController food = animal.AnimalStatusController.StatusFoodController;
        food.AchievedValue = food.FinalValue * StatusFoodController.UNDER_FOOD_VALUE01 + 0.2f;
        for (int i = 0; i < 60 && !Feeds(animal); i++)
        {
            game.Play(100);
        }
        Assert.True(Feeds(animal));
        Assert.True(food.IsHungry());
        float hungry = food.AchievedValue;
        Vector3Int at = BlockOf(animal);
        string text = game.Play(8, "uc1234", "cam save", $"goto {at.x} {at.y} {at.z}", StartedGame.Aim(animal.AnimalStatusController.GetAimMiddlePosition()), "click 0", null, "show UICreatureGEOverviewPanelScript", "cam load");
        Assert.Contains("textJobDiscription: \"creature_doing_animal_food_ground_default0", text);
        for (int i = 0; i < 20 && Feeds(animal); i++)
        {
            game.Play(100);
        }
        float ground = ((ItemAnimal)animal.ItemCreature).PSIAnimalFoodInfo.ConsumeValueGround * StatusManager.MS_PER_MINUTE * StatusFoodController.DECREASE_PER_MS;
        Assert.Equal(Mathf.Min(hungry + ground, food.FinalValue), food.AchievedValue, 0.5f);
        Assert.Contains(Herds(), a => !a.AnimalStatusController.StatusFoodController.IsHungry() && Creature.TryGetCreatureJobController(a).CurrentJob is CreatureJobGoToTerrainBlock);
    }

    // A nest event of the console settles a nest of flies by the colony with more than the
    // slot's minimum (up to the slot's MaxUnitsAllowed), and animalcmd sends them to a block.
    [Fact]
    public void NestEventSpawnsAnimalsThatTheCommandSends()
    {
        int before = AIAnimalManager.aiControllersAnimalNest.Count;
        game.Play(3, "uc1234", "aievent 35 0 1100");
        AIControllerAnimalNest nest = (AIControllerAnimalNest)AIAnimalManager.aiControllersAnimalNest.Last();
        Assert.Equal(before + 1, AIAnimalManager.aiControllersAnimalNest.Count);
        AIAnimalNestUnitSlot slot = AINpcCreateManager.AIAnimalNestCreateInfoContainers["ainest_flies"].AINpcGroupCreateInfos[0].AIAnimalNestUnitSlots[0];
        Assert.InRange(nest.Creatures.Count, slot.MinUnits + 1, slot.MaxUnitsAllowed);

        Creature fly = nest.Creatures[0];
        Vector3Int from = BlockOf(fly);
        // (a block of the walking grid on the fly's level, so that its way there is not one around a rise)
        Vector3Int to = Enumerable.Range(6, 8).SelectMany(d => new[] { d, -d }).Select(d => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[from.x + d, 40, from.z]))
            .First(b => b.TerrainBlockIndex.y == from.y && b.TerrainNavLevel != null).TerrainBlockIndex;
        game.Play(3, $"animalcmd 1100 {to.x} {to.y} {to.z}");
        Assert.IsType<CreatureJobGoToTerrainBlock>(Creature.TryGetCreatureJobController(fly).CurrentJob);
        // (once there it may fly back to its nest)
        float nearest = Distance(from, to);
        for (int i = 0; i < 10; i++)
        {
            game.Play(30);
            nearest = Mathf.Min(nearest, Distance(BlockOf(fly), to));
        }
        Assert.True(nearest < Distance(from, to));
    }

    // A nest regrows: every TimeSpawn seconds of game time its slot, started below its
    // MaxUnitsAllowed, gets one fly more.
    [Fact]
    public void NestGrowsAUnitEveryTimeSpawn()
    {
        game.Play(3, "uc1234", "aievent 35 0 1100");
        AIControllerAnimalNest nest = (AIControllerAnimalNest)AIAnimalManager.aiControllersAnimalNest.Last();
        AIAnimalNestUnitSlot slot = AINpcCreateManager.AIAnimalNestCreateInfoContainers["ainest_flies"].AINpcGroupCreateInfos[0].AIAnimalNestUnitSlots[0];
        int start = nest.Creatures.Count(c => Creature.TryGetStatusControllerOfCreature(c).IsAlive());
        game.Play((int)(slot.TimeSpawn * 60f) + 900);
        Assert.Equal(start + 1, nest.Creatures.Count(c => Creature.TryGetStatusControllerOfCreature(c).IsAlive()));
    }

    // An animal attack event brings a pack from the map border that goes for the colonists (killed
    // afterwards).
    [Fact]
    public void AnimalAttackEventBringsAnimalsThatGoForTheColonists()
    {
        int before = AIAnimalManager.aiControllersAnimalAttack.Count;
        string text = game.Play(3, "uc1234", "aievent 56 0 0");
        Assert.Matches(@"AIEvent started: Animal attack .*\(56\)", text);
        AIControllerAnimalAttack attack = (AIControllerAnimalAttack)AIAnimalManager.aiControllersAnimalAttack.Last();
        Assert.Equal(before + 1, AIAnimalManager.aiControllersAnimalAttack.Count);
        Npc colonist = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0];
        Creature animal = attack.Creatures[0];
        float start = Vector3.Distance(animal.transform.position, colonist.transform.position);
        try
        {
            game.Play(900);
            Assert.True(Vector3.Distance(animal.transform.position, colonist.transform.position) < start);
        }
        finally
        {
            // The pack killed afterwards so the colony stays for the other tests, and the colonists it
            // hurt brought back.
            attack.Creatures.ToList().ForEach(c => StatusManager.NTSendAddSEInjuryServer(Creature.TryGetStatusControllerOfCreature(c), null, 10000f, 0f, 0f, 0f, 0f, 0f, 0, StatusManager.KILLTYPE.TEST, default, null, false));
            BringBack(game, NpcManager.NpcsMainPlayer.Where(n => n.NpcStatusController.CurrentHealth < n.NpcStatusController.MaxHealth).ToArray());
        }
    }

    // Colonists out of a fight: knocked down and brought back (as the medication test ends its
    // fight), so they leave the fight's state whole.
    internal static void BringBack(StartedGame game, params Npc[] colonists)
    {
        game.Play(32, new[] { "uc1234" }.Concat(colonists.Select(n => "immo " + n.NTIdentity.ID)).ToArray());
        game.Play(colonists.Length + 2, colonists.Select(n => "alive " + n.NTIdentity.ID).ToArray());
    }

    // An animal attack event's pack fights the colonists: a colonist put beside it is hurt by it
    // and fights back (the pack killed, the colonist knocked down, brought back and put back afterwards).
    [Fact]
    public void AnimalAttackPackFightsTheColonists()
    {
        game.Play(3, "uc1234", "aievent 56 0 0");
        AIControllerAnimalAttack attack = (AIControllerAnimalAttack)AIAnimalManager.aiControllersAnimalAttack.Last();
        Npc colonist = NpcManager.NpcsMainPlayer[0];
        Vector3Int home = BlockOf(colonist), at = BuildTests.Ground(BlockOf(attack.Creatures[0]).x + 2, BlockOf(attack.Creatures[0]).z).TerrainBlockIndex;
        float health = colonist.NpcStatusController.CurrentHealth;
        try
        {
            game.Play(3, $"npc t 0 {at.x} {at.y} {at.z}");
            for (int i = 0; i < 60 && !(colonist.NpcStatusController.CurrentHealth < health && attack.Creatures.Any(c => Creature.TryGetStatusControllerOfCreature(c).CurrentHealth < Creature.TryGetStatusControllerOfCreature(c).MaxHealth)); i++)
            {
                game.Play(20);
            }
            Assert.True(colonist.NpcStatusController.CurrentHealth < health);
            Assert.Contains(attack.Creatures, c => Creature.TryGetStatusControllerOfCreature(c).CurrentHealth < Creature.TryGetStatusControllerOfCreature(c).MaxHealth);
        }
        finally
        {
            attack.Creatures.ToList().ForEach(c => StatusManager.NTSendAddSEInjuryServer(Creature.TryGetStatusControllerOfCreature(c), null, 10000f, 0f, 0f, 0f, 0f, 0f, 0, StatusManager.KILLTYPE.TEST, default, null, false));
            BringBack(game, colonist);
            game.Play(3, "uc1234", $"npc t 0 {home.x} {home.y} {home.z}");
        }
    }
}
