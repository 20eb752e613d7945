using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The shop, headless: the launcher's shop (goods list) opens the cp products and my page's premium
// pack button the packs, each with the store's prices; buying one asks the birthday first (the
// server knows none; a minor also needs the guardian's consent), then goes to the store, which
// answers unpaid: the game shows its "not purchased" result and the player's cp stays. The paid case
// runs the game in the test's own process, where the test sets the store stand-in to take the
// payment.
[Collection("Engine")]
public class ShopTests
{
	const string R = GameRun.Root;
	const string MyPage = GameRun.MyPage;
	const string Login = GameRun.Login;
	const string Age = R + "/panel_point_age1/anc_center/null_age1";
	const string List = R + "/panel_point_charge_list/anc_center/null_charge_list";
	const string Pack = "tap " + R + "/panel_my_page/premiumPackBtn;wait 5;";
	const string BuyFirst = "tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0000/button;wait 5;";
	const string Birthday = "tap " + R + "/panel_point_age1/anc_center/null_age1/btn_next;wait 3;show;tap " + R + "/panel_point_age2_confirm/anc_center/null_age2/btn_yes;wait 5;";

	[Fact]
	public void CpPurchaseOfAMinorEndsUnpaid()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage);
			string before = run.Saved;
			string s = run.Play(Login + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 5;tap " + R + "/panel_launcher/m_btnShop;wait 10;tap " + R + "/panel_goods_list/buyBtn;wait 5;show;"
				+ "tap " + List + "/null_btn_root/btn_cont_crystal_03;wait 5;type " + Age + "/null_age_input/spr_year_base 2030;tap " + Age + "/btn_next;wait 3;show;"
				+ "tap " + R + "/panel_point_age3_error/m_BtnClose;wait 3;type " + Age + "/null_age_input/spr_year_base 2009;tap " + Age + "/btn_next;wait 3;"
				+ "tap " + R + "/panel_point_age2_confirm/anc_center/null_age2/btn_yes;wait 5;show;tap " + R + "/panel_point_age4_consent/anc_center/null_age4/btn_buy;wait 5;show");
			Assert.Contains("txt_crystal_01 label=\"220 CP\"", s);
			Assert.Contains("txt_crystal_01_price label=\"1200 JPY\"", s);
			Assert.Contains("txt_crystal_01_explain label=\"50 CP and 2 free CP\"", s);
			Assert.Contains("panel_point_age3_error", s);
			Assert.Contains("panel_point_age4_consent", s);
			Assert.Contains("txt_message label=\"PURCHASE_CP_RESULT_FAILED\"", s);
			Assert.Contains("\"birthday\": \"2009-01-01\"", run.Saved);
			Assert.Contains(Cp(before, "cp_free"), run.Saved);
			Assert.Contains("\"cp_buy\": 0", run.Saved);
		}
	}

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

	[Fact]
	public void PaidPremiumPackHandsTheReceiptToTheServer()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			int free = int.Parse(Cp(run.Saved, "cp_free").Split(':')[1].Trim(' ', ','));
			string s = PlayHere(run, Login + Pack + "tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0001/button;wait 5;" + Birthday + "show");
			Assert.Contains("txt_message label=\"PURCHASE_CP_RESULT_SUCCESS\"", s);
			Assert.Contains("cp label=\"" + (free + 60 + 50) + "\"", s);
			Assert.Contains("\"cp_free\": " + (free + 60), run.Saved);
			Assert.Contains("\"cp_buy\": 50", run.Saved);
			Assert.Contains("\"premium_offer_id\": 9002", run.Saved);
		}
	}

	// The start's commands run here, against the run's server stand-in and its device folder, with
	// the store stand-in taking payments.
	static string PlayHere(GameRun run, string commands)
	{
		string port = (string)typeof(GameRun).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(run);
		FieldInfo hostMap = typeof(WWW).Assembly.GetType("UnityEngine.HostMap").GetField("map", BindingFlags.NonPublic | BindingFlags.Static);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		RuntimePlatform platform = Application.platform;
		try
		{
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "api.example=127.0.0.1:" + port);
			hostMap.SetValue(null, null);
			AndroidIapStore.Paid = true;
			Engine.Reset();
			Application.platform = RuntimePlatform.Android;
			Application.persistentDataPath = Path.Combine(run.Dir, "game");
			Engine.SceneLoader = Program.LoadLevel;
			Console.SetOut(output);
			UnityEngine.SceneManagement.SceneManager.LoadScene("bootstrap");
			Engine.Step();
			foreach (string line in commands.Split(';'))
			{
				Program.Command(line.Trim());
			}
		}
		finally
		{
			Console.SetOut(console);
			Engine.Reset();
			AndroidIapStore.Paid = false;
			Application.platform = platform;
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
			hostMap.SetValue(null, null);
		}
		return output.ToString();
	}

	static string Cp(string saved, string field)
	{
		int at = saved.IndexOf("\"" + field + "\"");
		return saved.Substring(at, saved.IndexOf('\n', at) - at);
	}

	// The goods list's cp history button (CpOrderWin, game/UserCpOrder.do): the player's paid and
	// free cp as of today, a row each.
	[Fact]
	public void CpHistoryListsThePaidAndTheFreeCp()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(MyPage + "tap " + R + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 5;tap " + R + "/panel_launcher/m_btnShop;wait 10;tap " + R + "/panel_goods_list/cpHistory;wait 5;show");
			string history = s.Substring(s.IndexOf("panel_window_cp_order"));
			Assert.Contains("0000", history);
			Assert.Contains("buyCp", history);
			Assert.Contains("freeCp", history);
			Assert.Contains("day label=\"" + DateTime.Now.ToString("yyyy/MM/dd") + "\"", history);
		}
	}

	// My page's premium packs list the free pack (a pack with a name) at no price; taking it
	// (game/PremiumFree.do) adds its free cp and makes it the player's pack, which my page shows.
	[Fact]
	public void FreePremiumPackIsTakenWithoutTheStore()
	{
		using (GameRun run = new GameRun())
		{
			const string Dialog = R + "/dialog_panel/common_dialog_normal";
			string s = run.Play(MyPage + Pack + "show;tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0002/button;wait 5;tap " + Dialog + "/buttonRightLocator/common_button_green(Clone);wait 5;show;"
				+ "tap " + Dialog + "/buttonCenterLocator/common_button_green(Clone);wait 20;" + Pack + "show");
			Assert.Contains("txtPurchasePrice label=\"FREE_PACK_LABEL\"", s);
			Assert.Contains("m_message label=\"FREE_PACK_SUCCESS_MESSAGE\"", s);
			string after = s.Substring(s.LastIndexOf("scene_manager"));
			Assert.Contains("cp label=\"160\"", after);
			Assert.Contains("panel_premium_info", after);
			Assert.Contains("\"premium_offer_id\": 9003", run.Saved);
			Assert.Contains("\"cp_free\": 160", run.Saved);
		}
	}
}
