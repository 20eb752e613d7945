using Xunit;

// The tutorial's practice arena (step 2, TutorialSubStep.PracticeArena): the PvP battle of the
// tutorial's own parties (resources/Tutorial/BattleParam/arena), its guide stories, its pause's area
// skip and what the tutorial does next (the intermission, step 3).
public class TutorialArenaTests
{
	const string R = GameRun.Root;
	const string D = R + "/dialog_panel/common_dialog_normal";
	// A player at step 2, from the title's tap: the arena battle (battle_download with the ARENA telop,
	// then work_battle) and its first story, the pause (TUTORIAL_PVP_BATTLE_TITLE), whose left button
	// (TUTORIAL_PVP_BATTLE_YES) skips the area: the battle ends won, step 3 is saved and the game goes
	// on to the intermission.
	public const string Arena = "tap " + R + "/panel_title_frame/anc_center/btn_screen;wait 60;show;tap " + R + "/panel_story0/btnNext;wait 10;"
		+ "tap " + R + "/panel_pvp_battle_ui/pauseBtn;wait 1;show;tap " + D + "/buttonLeftLocator/common_button_red(Clone);wait 60;show";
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
			Assert.Contains("m_caption label=\"TUTORIAL_PVP_BATTLE_TITLE\"", shows[2]);
			Assert.Contains("\n  tutorial_intermission", shows[3]);
			Assert.Contains("\"tutorial_seq\": 3,", run.Saved);
		}
	}
}
