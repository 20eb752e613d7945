using Xunit;

// The quests group's way: my page's battle button, the sortie dialog, mission selection and on to
// the start of a battle, headless, against the tests' own server stand-in.
public class QuestsTests
{
	const string Root = GameRun.Root;
	const string Sortie = "tap " + Root + "/panel_my_page/battleBtn;wait 3;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;";
	const string Episodes = Root + "/panel_mission_selection/panel/m_Grid";

	[Fact]
	public void MissionSelectionListsTheEpisodesAndQuestsOfTheStoryWithTheirStaminaAndClearMarks()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + Root + "/panel_my_page/battleBtn;wait 3;show;tap " + Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0001;wait 3;show");
			// the sortie dialog: all four menus open at the player's rank (their seals faded out)
			Assert.Contains("panel_sally_type", s);
			Assert.DoesNotContain("conquest_seal", s);
			// the chapter's episodes, newest first: 4 locked, 3 open with one new quest, 2 cleared
			Assert.Contains("name label=\"QUEST_SELECT_LOCKED_QUEST_NAME\"", s);
			Assert.Contains("name label=\"Highway Run\"", s);
			Assert.Contains("name label=\"City Line\"", s);
			// episode 3 opened: its quests with their stamina and level
			Assert.Contains("title label=\"Toll Gate\"", s);
			Assert.Contains("title label=\"Highway Entrance\"", s);
			Assert.Contains("stamina label=\"4\"", s);
			Assert.Contains("15100005", run.Saved);
		}
	}
}
