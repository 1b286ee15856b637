using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// AI groups: the console's events bring a group of the npc players (visitors, raiders) to the
// colony, and the event opens in the event panel.
[Collection("Started game")]
public class AIGroupTests
{
    readonly StartedGame game;

    public AIGroupTests(StartedGame game) => this.game = game;

    static float DistanceToColony(IEnumerable<Npc> npcs, Vector3 colony)
    {
        return npcs.Min(n => Vector3.Distance(n.transform.position, colony));
    }

    // `aievent 32 OWNER` brings wanderers of the wanderers' npc player: the event opens in the
    // panel with its title and the names of the group, and the group walks towards the colony.
    [Fact]
    public void WandererEventBringsAGroupThatWalksToTheColony()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        int before = AINpcManager.aiControllersGroup.Count;
        string text = game.Play(3, "uc1234", "aievent 32 " + owner, "show UIEventInfoPanelScript");

        Assert.Contains("AIEvent started: Wanderers (32)", text);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"Wanderers\"", text);
        AIControllerNpcGroup group = AINpcManager.aiControllersGroup.Last();
        Assert.Equal(before + 1, AINpcManager.aiControllersGroup.Count);
        Assert.NotEmpty(group.Npcs);
        Assert.All(group.Npcs, n => Assert.Equal(102, n.NTIdentity.OwnerID));
        Assert.All(group.Npcs, n => Assert.Contains(n.CreatureControlInfo.GetFullName(), text));

        Vector3 colony = NpcManager.GetAllAliveNpcsOfOwner(owner)[0].transform.position;
        float start = DistanceToColony(group.Npcs, colony);
        game.Play(600);
        Assert.True(DistanceToColony(group.Npcs, colony) < start - 2f);
    }
}
