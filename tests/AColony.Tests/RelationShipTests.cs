using Xunit;

// Relationships between colonists in the started new game, set through the game's console.
[Collection("Last jobs")]
public class RelationShipTests
{
    readonly StartedGame game;

    public RelationShipTests(ChangedGame changed) => game = changed.Game;

    static NpcRelationShipPartnerController Partner(Npc npc) => npc.NpcRelationShipController.NpcRelationShipPartnerController;

    // `sr love` makes the colony's first two colonists partners: logged, its event opens in the
    // event panel, and they stay partners as the game goes on; `sr breakup` ends it again.
    [Fact]
    public void LoveMakesTwoColonistsPartnersUntilTheyBreakUp()
    {
        var npcs = NpcManager.GetAllAliveNpcsOfOwner(NTSettings.MAIN_OWNER_ID);
        Npc first = npcs[0], second = npcs[1];
        string text = game.Play(3, "uc1234", "sr love", "show UIEventInfoPanelScript");
        Assert.Contains("RelationShip PARTNER: " + first.CreatureControlInfo.GetFullName() + " & " + second.CreatureControlInfo.GetFullName(), text);
        Assert.Contains("UIEventInfoPanelScript.textTitle: \"Relationship\"", text);

        game.Play(300);
        Assert.True(Partner(first).IsNpcLoveRelationPartner(second));
        Assert.True(Partner(second).IsNpcLoveRelationPartner(first));

        text = game.Play(2, "sr breakup");
        Assert.Contains("RelationShip BREAKUP", text);
        Assert.False(Partner(first).IsNpcLoveRelationPartner(second));
        Assert.DoesNotContain("RelationShip BREAKUP", game.Play(2, "sr breakup"));
        game.Play(2, "call UIEventInfoPanelScript.ButtonActionClose");
    }
}
