using Xunit;

// The story group's ways: the unit quests from the launcher's unit menu, headless, against the tests'
// own server stand-in.
public class StoryTests
{
	const string Root = GameRun.Root;
	const string UnitMenu = "tap " + Root + "/panel_my_page/launcherBtn;wait 2;tap " + Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/";
	const string Units = Root + "/panel_unit_quest/unitGrid";

	[Fact]
	public void UnitQuestListsThePlayersUnitsThatHaveUnitQuests()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnUnitScenario;wait 10;show");
			// the chara_quest rows name quests of three of the player's five units
			Assert.Contains("panel_unit_quest", s);
			Assert.Contains("          0000", s);
			Assert.Contains("          0002", s);
			Assert.DoesNotContain("          0003", s);
		}
	}
}
