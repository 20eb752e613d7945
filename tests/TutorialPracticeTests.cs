using Xunit;

// The tutorial's practice battle (step 1, BattleTutorialController.CreateTutorial01), for a new player
// made at step 0 who declines the skip: the move, the mind and skill step with its three enemies, the
// final story and the battle's result, after which the game leaves step 1 for the practice arena.
public class TutorialPracticeTests
{
	const string R = GameRun.Root;
	const string D = R + "/dialog_panel/common_dialog_normal";
	const string T = "tap " + R + "/panel_battle_tutorial/";
	const string Next = "tap " + R + "/panel_story/btnNext;";
	// a new player's first start declining the skip, to the practice battle's first guide story ended
	public const string ToPractice = GameRun.Terms + "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;" + Next + "wait 2;tap " + R + "/panel_story/_btnSkip;wait 3;"
		+ "tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 5;tap " + D + "0/buttonRightLocator/common_button_green(Clone);wait 50;" + Next + "wait 10;";
	// the move (Chara #3 to cell 3,0), the mind and the skill, and two units dragged next to the enemies
	public const string Practice = "swipe 440 332 438 271;wait 5;" + Next + "wait 4;" + T + "UseMindListener;wait 3;" + T + "UseSkillListener;wait 3;show;"
		+ "swipe 504 332 568 304;wait 3;swipe 505 363 631 336;wait 10;show;" + Next + "wait 5;tap " + R + "/panel_result/resultPanelList_0;wait 40;";

	[Fact]
	public void ThePracticeBattleIsPlayedToItsEnd()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(ToPractice + Practice).Split("\nadjust_heaven_app");
			Assert.Contains("titleLabel label=\"TUTORIAL_BATTLE_TITLE_SUB_03\"\n          countLabel label=\"1/1\"", shows[1]);
			Assert.Contains("titleLabel label=\"TUTORIAL_BATTLE_TITLE_SUB_04\"\n          countLabel label=\"1/1\"", shows[1]);
			Assert.Contains("_dialogTxt label=\"　「The practice battle is won.」", shows[2]);
			Assert.Contains("countLabel label=\"3/3\"", shows[2]);
			// step 1 left for the practice arena
			Assert.Contains("\"tutorial_seq\": 2,", run.Saved);
		}
	}
}
