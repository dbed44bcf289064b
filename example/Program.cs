/*
 * Seeds battle scene scores from the arguments, loads the module named in SubModule.xml and sets
 * up the encounter menus, then prints the encounter options whose condition holds. It runs the
 * select_scene option and lists its inquiry as numbered lines. It sends the typed choice to Ok, or
 * an empty line to Cancel, and then prints the scene for two battles in a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.SandBox.CampaignBehaviors;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

foreach (string argument in args)
{
    // Each argument has the form scene=score, for example plains_01=9; an argument without = or
    // with a non-numeric score throws.
    var scene = argument.Split('=');
    PlayerEncounter.BattleSceneScores[scene[0]] = int.Parse(scene[1]);
}
MBSubModuleBase.LoadModule(AppContext.BaseDirectory);
var starter = new CampaignGameStarter();
new EncounterGameMenuBehavior().OnSessionLaunched(starter);
foreach (var option in starter.MenuOptions.Where(option => option.MenuId == "encounter" && option.OnCondition(new MenuCallbackArgs())))
{
    Console.WriteLine(option.Text);
}
starter.MenuOptions.First(option => option.OptionId == "select_scene").OnConsequence(new MenuCallbackArgs());
var inquiry = InformationManager.ShownInquiry;
Console.WriteLine(inquiry.Title);
for (int i = 0; i < inquiry.Elements.Count; i++)
{
    Console.WriteLine((i + 1) + ". " + inquiry.Elements[i].Title);
}
string answer = Console.ReadLine();
if (string.IsNullOrEmpty(answer))
{
    inquiry.Cancel(new List<InquiryElement>());
}
else
{
    inquiry.Ok(new List<InquiryElement> { inquiry.Elements[int.Parse(answer) - 1] });
}
for (int battle = 1; battle <= 2; battle++)
{
    Console.WriteLine("Battle " + battle + ": " + PlayerEncounter.GetBattleSceneForMapPosition(MobileParty.MainParty.Position2D));
}
