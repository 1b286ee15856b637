using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Colonists' needs over game time in the shared new game.
[Collection("Changed game")]
public class NeedsTests
{
    readonly StartedGame game;

    public NeedsTests(ChangedGame changed) => game = changed.Game;

    // Food falls with game time; a hungry colonist walks to the berries a console line put beside
    // it, eats one (its food rises, the berries get fewer) and feels the berries' mood.
    [Fact]
    public void HungryColonistEatsBerriesOnTheGround()
    {
        Npc npc = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID)[0];
        Vector3Int at = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        float food = npc.NpcStatusController.StatusFoodController.AchievedValue;
        game.Play(2, "uc1234", $"item 110 20 {at.x} {at.y} {at.z}");
        Assert.True(npc.NpcStatusController.StatusFoodController.AchievedValue < food);
        int berries = Berries();
        for (int i = 0; i < 60; i++)
        {
            var lowest = new Dictionary<Npc, float>();
            foreach (Npc colonist in NpcManager.NpcsMainPlayer)
            {
                lowest[colonist] = colonist.NpcStatusController.StatusFoodController.AchievedValue;
            }
            game.Play(2000);
            foreach (Npc colonist in NpcManager.NpcsMainPlayer)
            {
                if (colonist.NpcStatusController.StatusFoodController.AchievedValue > lowest[colonist] + 20f)
                {
                    // It was hungry (under 30 %) within the last 2,000 frames.
                    Assert.True(lowest[colonist] < 33f);
                    Assert.True(Berries() < berries);
                    Assert.True(MoodManager.HasSM(colonist.NpcStatusController, 303));
                    return;
                }
            }
        }
        Assert.Fail("no colonist ate");
    }

    static int Berries()
    {
        int count = 0;
        foreach (ItemContainer container in MainManager.ItemContainerManager.itemContainers.Values)
        {
            if (container.ItemSlot.ItemUnit.Item.PSIItem.ID == 110)
            {
                count += container.ItemSlot.ItemUnit.Count;
            }
        }
        return count;
    }
}
