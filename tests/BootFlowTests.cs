using Xunit;

// The README's way, headless: a first start reaches my page, then a second start logs the saved
// player in.
public class BootFlowTests
{
	[Fact]
	public void FirstStartReachesMyPageAndSecondStartFindsThePlayer()
	{
		using (GameRun run = new GameRun())
		{
			string first = run.Play(GameRun.MyPage + "show");
			Assert.Contains("userName label=\"Player1\"", first);
			Assert.Contains("stamina label=\"20/20\"", first);
			Assert.Contains("remainingExp label=\"100\"", first);

			string second = run.Play(GameRun.Login + "show");
			Assert.Contains("userName label=\"Player1\"", second);
			Assert.DoesNotContain("Player2", run.Saved);
		}
	}
}
