using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The shop, headless: my page's premium pack button lists the server stand-in's packs with the
// store's prices; buying one asks the birthday first (the server knows none), then goes to the
// store, which answers unpaid: the game shows its "not purchased" result and the player's cp stays.
// The paid case runs the game in the test's own process, where the test sets the store stand-in to
// take the payment.
public class ShopTests
{
	const string R = GameRun.Root;
	// the README's starts with longer waits: on a busy machine the downloads of a start lag behind
	// the engine's clock
	static readonly string MyPage = GameRun.MyPage.Replace("wait 15;", "wait 40;");
	static readonly string Login = GameRun.Login.Replace("wait 15;", "wait 30;");
	const string Pack = "tap " + R + "/panel_my_page/premiumPackBtn;wait 5;";
	const string BuyFirst = "tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0000/button;wait 5;";
	const string Birthday = "tap " + R + "/panel_point_age1/anc_center/null_age1/btn_next;wait 3;show;tap " + R + "/panel_point_age2_confirm/anc_center/null_age2/btn_yes;wait 5;";

	[Fact]
	public void PremiumPackPurchaseEndsUnpaid()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(MyPage);
			string before = run.Saved;
			string s = run.Play(Login + Pack + "show;" + BuyFirst + Birthday + "show");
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
			run.Play(MyPage);
			int free = int.Parse(Cp(run.Saved, "cp_free").Split(':')[1].Trim(' ', ','));
			string s = PlayHere(run, Login + Pack + "tap " + R + "/panel_limited_offer_win/scrollPanel/m_Grid/0001/button;wait 5;" + Birthday + "show;tap " + R + "/panel_point_charge_pop/m_BtnClose;wait 10;show");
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
}
