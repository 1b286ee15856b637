using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static StartedGame;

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

        Vector3 colony = TF.GetTerrainBlockGlobalPosition(group.AICLocationController.TerrainBlockTarget);
        float start = DistanceToColony(group.Npcs, colony);
        game.Play(600);
        Assert.True(DistanceToColony(group.Npcs, colony) < start - 2f);
    }

    // Talking to a visitor: a selected colonist (a click), sent to one of the wanderers (a right
    // click on it, its talk order), opens the visitor's dialog in the event panel; its recruit
    // answer makes the visitor a colonist of the player. The colonist and the recruit are put
    // back at the colonist's place and the view where it was.
    [Fact]
    public void TalkingToAVisitorRecruitsItAsAColonist()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        Npc npc = NpcManager.NpcsMainPlayer.First(n => n.AIControllerMentalBreakDown == null);
        int index = NpcManager.NpcsMainPlayer.IndexOf(npc);
        Vector3Int home = npc.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
        game.Play(3, "uc1234", "aievent 32 " + owner, "cam save");
        AIControllerNpcGroup group = AINpcManager.aiControllersGroup.Last();
        Npc visitor = group.Npcs[0];
        try
        {
            // the colonist put three blocks from the visitor (two or four where a tree or rock stands
            // there), towards the colony, once the view over the visitor sees both (not behind a hill)
            for (int i = 0; i == 0 || i < 40 && !(Seen(npc) && Seen(visitor)); i++)
            {
                Vector3Int at = visitor.NpcMoveController.GetCurrentTerrainBlock().TerrainBlockIndex;
                Vector3Int to = group.AICLocationController.TerrainBlockTarget.TerrainBlockIndex;
                Vector3Int near = new[] { 3, 2, 4 }.Select(d => TF.GetWalkableTerrainBlockInYMinus(MainManager.TerrainManager.TerrainBlocks[at.x + d * System.Math.Sign(to.x - at.x), 40, at.z + d * System.Math.Sign(to.z - at.z)]))
                    .First(b => b.TerrainNavLevel != null).TerrainBlockIndex;
                game.Play(i == 0 ? 4 : 100, "uc1234", $"npc t {index} {near.x} {near.y} {near.z}", $"goto {at.x} {at.y} {at.z}");
            }
            string text = game.Play(7, Aim(npc.NpcStatusController.GetAimMiddlePosition()), "click 0", null, Aim(visitor.NpcStatusController.GetAimMiddlePosition()), "click 1", null, "show UINpcActionJobSelectPanelScript");
            // (another wanderer standing by may take the click: it is the one talked to then)
            List<string> jobs = text.Split('\n').Where(l => l.Contains("textsJobs[]")).ToList();
            visitor = group.Npcs.FirstOrDefault(v => jobs.Any(l => l.Contains("\"Talk to " + v.CreatureControlInfo.GetFullName() + "\""))) ?? visitor;
            int talk = jobs.FindIndex(l => l.Contains("\"Talk to " + visitor.CreatureControlInfo.GetFullName() + "\""));
            Assert.True(talk >= 0, text);

            game.Play(2, "call UINpcActionJobSelectPanelScript.ButtonActionJob " + talk);
            UIEventInfoPanelScript panel = MainManager.UIManager.UIEventInfoPanelScript;
            // (the visitor walks on to the colony: the colonist catches up with it there)
            for (int i = 0; i < 60 && !(panel.AIEvent is AIEventInteraction); i++) game.Play(100);
            text = game.Play(2, "show UIEventInfoPanelScript");
            Assert.Contains("UIEventInfoPanelScript.textTitle: \"Talk - " + visitor.CreatureControlInfo.GetFullName() + "\"", text);
            Assert.Contains("UIEventInfoOptionSlotPanelScript.textTitle: \"Join our colony!\"", text);

            game.Play(3, "call UIEventInfoOptionSlotPanelScript#0.ButtonActionSelect", null, null);
            Assert.Equal(owner, visitor.NTIdentity.OwnerID);
            Assert.Contains(visitor, NpcManager.GetAllAliveNpcsOfOwner(owner));
            Assert.DoesNotContain(visitor, group.Npcs);
            Assert.False(panel.uiShiftHider.IS_ACTIVE);
        }
        finally
        {
            int recruit = NpcManager.NpcsMainPlayer.IndexOf(visitor);
            game.Play(5, "uc1234", $"npc t {index} {home.x} {home.y} {home.z}", recruit < 0 ? null : $"npc t {recruit} {home.x} {home.y} {home.z}", "cam load", "call UIEventInfoPanelScript.ButtonActionClose");
        }
    }

    // the camera's ray to the creature's middle meets it first
    static bool Seen(Npc npc)
    {
        Camera camera = MainManager.MainCamera.Camera;
        Vector3 middle = npc.NpcStatusController.GetAimMiddlePosition();
        return Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(middle)), out RaycastHit hit, 1000f) && Vector3.Distance(hit.point, middle) < 1f;
    }

    // `aievent 27 OWNER 0 103` sends raiders of the hostile npc player: they gather (the prepare
    // event in the panel, one raider armed from the equipment points), then their attack starts
    // and they head for the colony. The raiders are killed afterwards so the colony stays.
    [Fact]
    public void EnemyAttackBringsArmedRaidersWhoAttackTheColony()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        int before = AINpcManager.aiControllersAttack.Count;
        string text = game.Play(3, "uc1234", "aievent 27 " + owner + " 0 103", "show UIEventInfoPanelScript");

        Assert.Contains("AIEvent started: Raiders (27)", text);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"Raiders\"", text);
        Assert.Equal(before + 1, AINpcManager.aiControllersAttack.Count);
        AIControllerNpcAttack raid = AINpcManager.aiControllersAttack.Last();
        Assert.True(raid.Npcs.Count > 0, text);
        Assert.All(raid.Npcs, n => Assert.Equal(AIEventManager.AIPLAYERID_HOSTILE, n.NTIdentity.OwnerID));
        Assert.All(raid.Npcs, n => Assert.NotNull(n.NpcItemUseController.ItemUnitWeapon.Item));
        Assert.True(AIPlayerManager.IsOwnerConnectionHostile(AIEventManager.AIPLAYERID_HOSTILE, owner));

        try
        {
            game.Play(960);
            Assert.Contains(AIEventManager.GetAIEventsOfOwner<AIEventEnemyAttack>(owner), e => e.AIController == raid);
        }
        finally
        {
            game.Play(raid.Npcs.Count + 1, new[] { "uc1234" }.Concat(raid.Npcs.Select(n => "kill " + n.NTIdentity.ID)).ToArray());
        }
    }

    // `aievent 6 NPCID` makes a colonist break down with the player's break-down table: the event
    // opens in the panel with the colonist's name, and the colonist gets the break-down controller
    // of the table's type (drink and eat).
    [Fact]
    public void BreakDownGivesTheColonistTheBreakDownOfItsPlayer()
    {
        int owner = NTSettings.MAIN_OWNER_ID;
        Npc npc = NpcManager.GetAllAliveNpcsOfOwner(owner).First(n => n.AIControllerMentalBreakDown == null);
        string text = game.Play(3, "uc1234", "aievent 6 " + npc.NTIdentity.ID, "show UIEventInfoPanelScript");

        Assert.Contains("AIEvent started: Break-down (6)", text);
        Assert.Contains("UIEventInfoListSlotPanelScript.textMsg: \"" + npc.CreatureControlInfo.GetFullName() + "\"", text);
        Assert.Equal(AIControllerNpcBreakDown.TYPE.DRINK_AND_EAT, npc.AIControllerMentalBreakDown.Type);
    }
}
