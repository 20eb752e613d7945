using Xunit;

// The tutorial's gasha part, headless, for a new player made at step 0: its first start
// goes to step 10 (ToStep10), and the next start resumes there, at the last quest select
// (QuestSelect3, tutorial_gasha over the mission selection), marks the way to the gasha menu, draws
// the tutorial's first gasha (the server saves step 11 and the drawn card) and goes on to my page's
// team step (tutorial_mypage).
public class TutorialGashaTests
{
	const string R = GameRun.Root;
	const string Title = "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;";
	const string Draw = "tap " + R + "/panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000000;";

	[Fact]
	public void TutorialGashaDrawsTheFirstUnitAndSavesTheNextStep()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.Terms + GameRun.ToStep10);
			Assert.Contains("\"tutorial_seq\": 10", run.Saved);

			string s = run.Play("wait 20;" + Title + GameRun.Gasha.Replace(Draw, "show;" + Draw).Replace("common_parts_btn_a_green;wait 40;", "common_parts_btn_a_green;wait 40;show;") + "show");
			string menu = s.Substring(0, s.IndexOf("tapped", s.IndexOf("gashamenu_btn_2000000")));
			Assert.Contains("m_txt_step_name label=\"First Gasha\"", menu);
			Assert.Contains("m_txt_get_num label=\"1\"", menu);
			Assert.Contains("_dialogTxt label=\"　「A new unit joined your team.」", s);
			Assert.Contains("tutorial_mypage", s.Substring(s.LastIndexOf("waited")));
			Assert.Contains("\"tutorial_seq\": 11", run.Saved);
			Assert.Contains("\"bid\": 10000006", run.Saved);
			Assert.Contains("\"cp_free\": 150", run.Saved);
		}
	}

	[Fact]
	public void PlayerPastTheTutorialIsNotOfferedTheFirstGasha()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;show");
			Assert.Contains("gashamenu_btn_2000101", s);
			Assert.DoesNotContain("gashamenu_btn_2000000", s);
		}
	}
}
