using Xunit;

// The tutorial's battle 3 (step 9) played the game's own way, without its story skip: its stories,
// the battleship guide, the captain's cut-in, the first enemy, the second one's skill, the hurt
// unit dragged onto the battleship (its docking and repair), the boss after its warning and the
// mana cut-in (the unit dragged onto it), the win, its result and the third quest select (step 10).
public class TutorialBattle3Tests
{
	const string R = GameRun.Root;
	const string Next = "tap " + R + "/panel_story/btnNext;wait 6;";
	// battle 3 from its first story to the third quest select: the unit 1 (cell 3,2) dragged to the
	// battleship's column and later onto the boss (cell 5,2)
	public const string Battle3 = "wait 15;" + Next + Next + Next + Next + "wait 20;" + Next + "show;swipe 409 348 632 304;wait 10;" + Next + Next + "wait 30;show;"
		+ Next + "swipe 409 348 568 363;wait 20;" + Next + "wait 30;tap " + R + "/panel_result/resultPanelList_0;wait 3;show;tap " + R + "/panel_result/resultPanelList_3/okBtn;wait 60;show";

	[Fact]
	public void Battle3IsPlayedToTheThirdQuestSelect()
	{
		using (GameRun run = new GameRun())
		{
			string[] shows = run.Play(TutorialQuestTests.ToBattle2 + TutorialQuestTests.Battle2ToBattle3 + Battle3).Split("\nadjust_heaven_app");
			Assert.Contains("CharaMoveObject", shows[4]);
			Assert.Contains("DocMessageObject", shows[4]);
			Assert.Contains("_dialogTxt label=\"　「Mana is charged. Use it well.」", shows[5]);
			Assert.Contains("txtRankBefore label=\"2\"", shows[6]);
			Assert.Contains("    tutorial_gasha", shows[7]);
			Assert.Contains("panel_mission_selection", shows[7]);
			Assert.Contains("\"tutorial_seq\": 10,", run.Saved);
		}
	}
}
