using Xunit;

// The event scenes: the event detail from my page's event banner (the banner row with action 15 opens
// the touha event): the event's pickup unit, its buttons and the point rewards the stand-in lists
// against the saved player's points.
public class EventsTests
{
	const string R = GameRun.Root;

	[Fact]
	public void BannerOpensEventDetailWithItsRewards()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/my_page_scroll_banner/grid/0003;wait 10;tap " + R + "/panel_eventinfo/btn2;wait 5;show");
			Assert.Contains("textBtn2 label=\"EVENT_DETAIL_BTN_POINT\"", s);
			Assert.Contains("m_txt_unit_name label=", s);
			Assert.Contains("textTitle label=\"EVENT_COMMON_REWARD_WIN_TOUHA_TITLE\"", s);
			Assert.Contains("textCount label=\"500\"", s);
			Assert.Contains("textCount label=\"10000\"", s);
			Assert.Contains("textReward label=\"ITEM_TYPE_POT_STAMINA\"", s);
			// 1200 points reach the first two rewards only
			string list = s.Substring(s.IndexOf("textCount label=\"500\""));
			Assert.Contains("rootAchieved", list.Substring(0, list.IndexOf("textCount label=\"3000\"")));
			Assert.DoesNotContain("rootAchieved", list.Substring(list.IndexOf("textCount label=\"3000\"")));
			Assert.Matches("\"touha_pt\": 1200", run.Saved);
			Assert.Matches("\"banner_log\": \\[\\s*5\\s*\\]", run.Saved);
		}
	}

	// The ranking button: the players and the event's rivals by their points, the player third with
	// its 1200 points.
	[Fact]
	public void EventDetailRankingListsThePlayersByPoints()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/my_page_scroll_banner/grid/0003;wait 10;tap " + R + "/panel_eventinfo/btn3;wait 5;show");
			Assert.Contains("panel_event_ranking_window", s);
			int ace = s.IndexOf("textName label=\"Rival Ace\"");
			int player = s.IndexOf("textName label=\"Player1\"");
			int rookie = s.IndexOf("textName label=\"Rival Rookie\"");
			Assert.True(ace > 0 && ace < player && player < rookie);
			Assert.Contains("textPt label=\"1200\"", s);
			Assert.Matches("\"touha_pt\": 1200", run.Saved);
		}
	}
}
