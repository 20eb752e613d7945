using Xunit;

// The tutorial's practice arena (step 2, TutorialSubStep.PracticeArena): the PvP battle of the
// tutorial's own parties (resources/Tutorial/BattleParam/arena), its guide stories, its win and what
// the tutorial does next (the intermission, step 3).
public class TutorialArenaTests
{
	const string R = GameRun.Root;
		// Each of the player's turns waits for a tap on a front enemy: the rival's two units, the guide
	// stories' btnNext between them.
	const string Turn = "tap " + R + "/panel_story0/btnNext;wait 5;swipe 194 363 194 363;wait 5;swipe 199 394 199 394;wait 5;";
	const string Turns = Turn + Turn + Turn + Turn + Turn + Turn + Turn + Turn;
	// A player at step 2, after the title's tap or the practice battle's result: the arena battle (battle_download with the ARENA telop,
	// then work_battle) and its first story, the turns to the win (thirty-two rounds: the battle's
	// hits, damage and targets are rolled on random numbers the clock seeds at the game's start, so
	// the win's round varies from run to run, the 7th to the 13th in 160 runs; the spare rounds'
	// story taps find nothing), the result's tap (no result call in
	// the tutorial), game/Tutorial.do's step 3 and the intermission.
	public const string Arena = "wait 60;show;" + Turns + Turns + Turns + Turns
		+ "show;tap " + R + "/panel_pvp_result/resultObj_0;wait 60;show";
	// A start stopped in the arena after the practice battle's win (step 2) resumes there after the
	// title's tap.
	[Fact]
	public void PracticeArenaGoesOnToTheIntermission()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(TutorialPracticeTests.ToPractice + TutorialPracticeTests.Practice);
			Assert.Contains("\"tutorial_seq\": 2,", run.Saved);
			string[] shows = run.Play("wait 20;tap " + R + "/panel_title_frame/anc_center/btn_screen;" + Arena).Split("\nadjust_heaven_app");
			Assert.Contains("name label=\"チュートリアル\"", shows[1]);
			Assert.Contains("_dialogTxt label=\"　「This is the arena. Tap an enemy to attack it.」", shows[1]);
			Assert.Contains("\n        resultObj_0", shows[2]);
			Assert.Contains("\n  tutorial_intermission", shows[3]);
			Assert.Contains("\"tutorial_seq\": 3,", run.Saved);
		}
	}
}
