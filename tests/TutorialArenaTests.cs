using Xunit;

// The tutorial's practice arena (step 2, TutorialSubStep.PracticeArena): the PvP battle of the
// tutorial's own parties (resources/Tutorial/BattleParam/arena), its guide stories, its win and what
// the tutorial does next (the intermission, step 3).
public class TutorialArenaTests
{
	const string R = GameRun.Root;
	const string D = R + "/dialog_panel/common_dialog_normal";
	// Each of the player's turns waits for a tap on a front enemy: the rival's two units (on the screen's
	// left of the PvP camera), the guide stories' btnNext between them.
	const string Turn = "tap " + R + "/panel_story0/btnNext;wait 5;swipe -260 397 -260 397;wait 5;swipe -236 490 -236 490;wait 5;";
	const string Turns = Turn + Turn + Turn + Turn;
	// A player at step 2, from the title's tap: the arena battle (battle_download with the ARENA telop,
	// then work_battle) and its first story, the turns to the win, the result's tap (no result call in
	// the tutorial), game/Tutorial.do's step 3 and the intermission.
	public const string Arena = "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;show;" + Turns + Turns + Turns
		+ "show;tap " + R + "/panel_pvp_result/resultObj_0;wait 60;show";
	// A new player's first start up to the practice battle (step 1, the skip declined); its win, which
	// saves step 2, is the practice battle's part and joins here.
	const string ToStep2 = GameRun.Terms + "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;tap " + R + "/panel_story/btnNext;wait 2;tap " + R + "/panel_story/_btnSkip;wait 3;"
		+ "tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 5;tap " + D + "0/buttonRightLocator/common_button_green(Clone);wait 50;";

	[Fact(Skip = "needs the practice battle's win (step 2) joined to ToStep2")]
	public void PracticeArenaGoesOnToTheIntermission()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(ToStep2);
			Assert.Contains("\"tutorial_seq\": 2,", run.Saved);
			string[] shows = run.Play("wait 20;" + Arena).Split("\nadjust_heaven_app");
			Assert.Contains("name label=\"チュートリアル\"", shows[1]);
			Assert.Contains("_dialogTxt label=\"　「This is the arena. Tap an enemy to attack it.」", shows[1]);
			Assert.Contains("\n        resultObj_0", shows[2]);
			Assert.Contains("\n  tutorial_intermission", shows[3]);
			Assert.Contains("\"tutorial_seq\": 3,", run.Saved);
		}
	}
}
