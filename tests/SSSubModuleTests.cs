/*
 * Tests the scene pick through shared static state: the static constructor seeds three scores,
 * loads the module and sets up menus on one Starter that every test uses. SelectScene runs the one
 * encounter option whose condition holds and returns the inquiry it shows, and Battle asks for the
 * next battle scene. The tests check three things: scenes are listed by score with the highest
 * first, Ok sets only the next battle, and Cancel clears an earlier pick.
 */
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.SandBox.CampaignBehaviors;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using Xunit;

namespace SceneSelection.Tests;

public class SSSubModuleTests
{
    private static readonly CampaignGameStarter Starter = new CampaignGameStarter();

    static SSSubModuleTests()
    {
        PlayerEncounter.BattleSceneScores = new Dictionary<string, int> { ["plains_01"] = 9, ["forest_02"] = 4, ["steppe_03"] = 6 };
        MBSubModuleBase.LoadModule(AppContext.BaseDirectory);
        new EncounterGameMenuBehavior().OnSessionLaunched(Starter);
    }

    private static MultiSelectionInquiryData SelectScene()
    {
        Starter.MenuOptions.Single(option => option.MenuId == "encounter" && option.OnCondition(new MenuCallbackArgs())).OnConsequence(new MenuCallbackArgs());
        return InformationManager.ShownInquiry;
    }

    private static string Battle()
    {
        return PlayerEncounter.GetBattleSceneForMapPosition(MobileParty.MainParty.Position2D);
    }

    [Fact]
    public void SelectSceneListsScenesBestFirst()
    {
        var inquiry = SelectScene();
        Assert.Equal("Select scene", inquiry.Title);
        Assert.Equal(new[] { "plains_01 9", "steppe_03 6", "forest_02 4" }, inquiry.Elements.Select(element => element.Title));
    }

    [Fact]
    public void OkPicksTheNextBattleOnly()
    {
        var inquiry = SelectScene();
        // GetRange(2, 1) takes the third listed scene, forest_02 with score 4, so this pick
        // differs from plains_01, the highest score and the default.
        inquiry.Ok(inquiry.Elements.GetRange(2, 1));
        Assert.Equal("forest_02", Battle());
        Assert.Equal("plains_01", Battle());
        SelectScene().Ok(new List<InquiryElement>());
        Assert.Equal("plains_01", Battle());
    }

    [Fact]
    public void CancelDropsAnEarlierPick()
    {
        var inquiry = SelectScene();
        inquiry.Ok(inquiry.Elements.GetRange(2, 1));
        SelectScene().Cancel(new List<InquiryElement>());
        Assert.Equal("plains_01", Battle());
    }
}
