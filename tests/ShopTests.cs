using Xunit;

// The shop, headless: my page's premium pack button lists the server stand-in's packs with the
// store's prices; buying one asks the birthday first (the server knows none), then goes to the
// store, which answers unpaid: the game shows its "not purchased" result and the player's cp stays.
public class ShopTests
{
	const string R = GameRun.Root;
	const string Pack = "tap " + R + "/panel_my_page/premiumPackBtn;wait 5;";
	const string BuyFirst = "tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0000/button;wait 5;";
	const string Birthday = "tap " + R + "/panel_point_age1/anc_center/null_age1/btn_next;wait 3;show;tap " + R + "/panel_point_age2_confirm/anc_center/null_age2/btn_yes;wait 5;";

	[Fact]
	public void PremiumPackPurchaseEndsUnpaid()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string before = run.Saved;
			string s = run.Play(GameRun.Login + Pack + "show;" + BuyFirst + Birthday + "show");
			Assert.Contains("txtPurchasePrice label=\"960 JPY\"", s);
			Assert.Contains("txtPurchasePrice label=\"2400 JPY\"", s);
			Assert.Contains("txtBonusNum label=\"60\"", s);
			Assert.Contains("txt_year label=\"1985\"", s);
			Assert.Contains("txt_message label=\"PURCHASE_CP_RESULT_FAILED\"", s);
			Assert.Contains("\"birthday\": \"1985-01-01\"", run.Saved);
			Assert.Contains(Cp(before, "cp_free"), run.Saved);
			Assert.Contains("\"cp_buy\": 0", run.Saved);
		}
	}

	static string Cp(string saved, string field)
	{
		int at = saved.IndexOf("\"" + field + "\"");
		return saved.Substring(at, saved.IndexOf('\n', at) - at);
	}
}
