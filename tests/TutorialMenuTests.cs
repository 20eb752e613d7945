using Xunit;

// The tutorial's menu part: from step 11 (my page's team, TutorialMyPageTeamMain) through
// step 12 (the mission, TutorialMissionMain) and the name input (TutorialNameInput, name_change) to
// the tutorial's finish (step 13 saved, the web view, my page as a finished player).
public class TutorialMenuTests
{
	const string R = GameRun.Root;
	// a start resumed at step 10 (after a first start's GameRun.ToStep10) to my page's team step
	const string ToStep11 = "wait 20;tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;" + GameRun.Gasha;
	const string FromStep11 = GameRun.Team + GameRun.Mission + GameRun.Finish;

	[Fact]
	public void MenuTutorialEndsOnMyPageWithTheTypedName()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.Terms + GameRun.ToStep10);
			string s = run.Play(ToStep11 + FromStep11.Replace(" Player1;", " Kazuma;") + "show");
			Assert.Contains("userName label=\"Kazuma\"", s.Substring(s.LastIndexOf("waited 40")));
			Assert.DoesNotContain("tutorial_", s.Substring(s.LastIndexOf("waited 40")));
			Assert.Contains("\"tutorial_seq\": 13", run.Saved);
			Assert.Contains("\"name\": \"Kazuma\"", run.Saved);
			// the team step put the gasha's new unit (1000) in the main party's fourth place
			Assert.Matches("\"units\": \\[\\s*101,\\s*102,\\s*103,\\s*1000,", run.Saved);
		}
	}

	[Fact]
	public void EmptyTeamNameShowsTheGamesMessage()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.Terms + GameRun.ToStep10);
			string s = run.Play(ToStep11 + GameRun.Team + GameRun.Mission + "tap " + GameRun.NameInput + "btn_chg;wait 2;show");
			Assert.Contains("title label=\"NAME_INPUT_TITLE\"", s);
			Assert.Contains("m_message label=\"OPTION_NAME_CHANGE_NG\"", s);
			Assert.Contains("\"tutorial_seq\": 12", run.Saved);
		}
	}

	[Fact]
	public void StartStoppedAfterTheTeamResumesAtTheMission()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.Terms + GameRun.ToStep10);
			run.Play(ToStep11 + GameRun.Team);
			Assert.Contains("\"tutorial_seq\": 12", run.Saved);
			string s = run.Play("wait 20;tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 10;show;" + GameRun.Mission + GameRun.Finish + "show");
			Assert.Contains("Missions are listed here.", s);
			Assert.Contains("userName label=\"Player1\"", s.Substring(s.LastIndexOf("waited 40")));
			Assert.Contains("\"tutorial_seq\": 13", run.Saved);
		}
	}
}
