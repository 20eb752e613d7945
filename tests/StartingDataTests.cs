using Xunit;

// A new player starts with money, cp and items past the tutorial's rank gates, and a
// second device (another GAME_DATA folder) against the same server data registers its own player.
public class StartingDataTests
{
	[Fact]
	public void SecondNewPlayerReachesMyPageWithMoneyCpAndOpenMenus()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + "show");
			string second = run.Play(GameRun.MyPage + "show", "game2");
			Assert.Contains("userName label=\"Player2\"", second);
			Assert.Contains("money label=\"50000\"", second);
			Assert.Contains("cp label=\"150\"", second);
			Assert.Contains("m_openAllowPrepare", second);
			Assert.DoesNotContain("TUTORIAL_SEALED_MESSAGE", second);
			Assert.Contains("\"name\": \"Player2\"", run.Saved);
		}
	}
}
