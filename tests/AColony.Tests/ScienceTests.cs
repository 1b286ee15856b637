using System.Linq;
using UnityEngine;
using Xunit;

// Research in the started new game: the top bar's research panel chooses a field, a colonist set
// to research works at a science table built from the build menu, the field's points rise until it
// is researched, and the build item it locked appears in the build menu and is built.
[Collection("Last jobs")]
public class ScienceTests
{
    readonly StartedGame game;

    public ScienceTests(ChangedGame changed) => game = changed.Game;

    // The craft tab's item of that title placed on the block (the view moved there, the menu closed
    // after).
    string Place(TerrainBlock target, string title)
    {
        Vector3Int at = target.TerrainBlockIndex;
        game.Play(6, "call UIBuildMenuPanelScript.ButtonActionClose", "uc1234", $"goto {at.x} {at.y} {at.z}", null, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables");
        int slot = System.Array.FindIndex(Object.FindObjectsOfType(typeof(UIItemSelectionSlotPanelScript)), s => ((Component)s).GetComponentsInChildren<TMPro.TextMeshProUGUI>().Any(t => t.text == title));
        return game.Play(5, "call UIItemSelectionSlotPanelScript#" + slot + ".ButtonActionItem", BuildTests.AimAt(target), "click 0", null, "call UIBuildMenuPanelScript.ButtonActionClose");
    }

    static BuildComponentScience Table(TerrainBlock target) => MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponentScience>(TF.TerrainBlockTopBlock(target));

    [Fact]
    public void AChosenFieldResearchedAtATableUnlocksItsBuildItem()
    {
        ScienceManager science = MainManager.ScienceManager;
        string menu = game.Play(5, "call UIBuildMenuPanelScript.ButtonActionClose", "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu",
            "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables", "show UIBuildMenuTabGeneralPanelScript", "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Contains("\"build_science_table\"", menu);
        Assert.DoesNotContain("build_science_table_advanced", menu);

        // The research panel: the field that requires the basics is refused, the basics chosen.
        string chosen = game.Play(6, "call UITopMainPanelScript.ButtonActionScience", "call UITopScienceFieldSlotPanelScript#1.ButtonActionChoose", null,
            "call UITopScienceFieldSlotPanelScript#0.ButtonActionChoose", null, "show UITopSciencePanelScript");
        Assert.Contains("SCIENCE ACTION INVALID", chosen);
        Assert.Contains("SCIENCE CHOSEN: sf_basics", chosen);
        Assert.Contains("textState: \"researching\"", chosen);
        Assert.Contains("textState: \"locked\"", chosen);

        // A colonist set to research (its science priority up to the highest) works at a table.
        int sectionScience = (int)NpcJobManager.NPCJOB_SECTION.SCIENCE;
        int raise = NpcJobManager.MAX_PRIORITIES - NpcManager.NpcsMainPlayer[0].NpcJobController.NpcJobSections[sectionScience].Priority;
        game.Play(raise + 1, Enumerable.Repeat("call UITopWorkPanelScript.ButtonActionJobSectionPriority 0 " + sectionScience + " true", raise).ToArray());
        try
        {
            TerrainBlock target = BuildTests.FreeGround(5);
            Place(target, "build_science_table");
            BuildTests.PlayWorkHours(game, 5, BuildTests.FreeGround(2), () => Table(target) != null);
            Assert.NotNull(Table(target));

            BuildTests.PlayWorkHours(game, 0, BuildTests.FreeGround(2), () => science.IsScienceFieldResearched(NTSettings.MAIN_OWNER_ID, 3900));
            Assert.True(science.IsScienceFieldResearched(NTSettings.MAIN_OWNER_ID, 3900));

            string second = game.Play(4, "call UITopScienceFieldSlotPanelScript#1.ButtonActionChoose", null, "show UITopSciencePanelScript");
            Assert.Contains("SCIENCE CHOSEN: sf_research", second);
            Assert.Contains("textState: \"researched\"", second);
            BuildTests.PlayWorkHours(game, 0, BuildTests.FreeGround(2), () => science.GetSciencePoints(NTSettings.MAIN_OWNER_ID, 3901, 0) > 0);
            // One point of the two the field needs (scaled by the tech speed).
            string points = game.Play(2, "show UITopSciencePanelScript");
            Assert.Contains("textPoints: \"sp_basic_title 1/" + (2 * ScienceManager.SP_VALUE_MODIFIER).ToString("0.##") + "\"", points);
            BuildTests.PlayWorkHours(game, 0, BuildTests.FreeGround(2), () => science.IsScienceFieldResearched(NTSettings.MAIN_OWNER_ID, 3901));
            Assert.True(science.IsScienceFieldResearched(NTSettings.MAIN_OWNER_ID, 3901));
        }
        finally
        {
            game.Play(raise + 2, Enumerable.Repeat("call UITopWorkPanelScript.ButtonActionJobSectionPriority 0 " + sectionScience + " false", raise).Append("call UITopMainPanelScript.ButtonActionCloseAll").ToArray());
        }

        menu = game.Play(4, "call UIMainActionMenusPanelScript.ButtonActionSetBuildMenu", "call UIBuildMenuPanelScript.ButtonActionBuildComponentsCraftTables",
            "show UIBuildMenuTabGeneralPanelScript", "call UIBuildMenuPanelScript.ButtonActionClose");
        Assert.Contains("\"build_science_table_advanced\"", menu);
        TerrainBlock advanced = BuildTests.FreeGround(7);
        Place(advanced, "build_science_table_advanced");
        BuildTests.PlayWorkHours(game, 5, BuildTests.FreeGround(2), () => Table(advanced) != null);
        Assert.Same(ItemDataBase.GetItemByID(1651), Table(advanced)?.ItemBuildComponent);
    }
}
