/*
 * Each test opens its own GameRun, which the using block disposes. It plays a first start to my
 * page, then plays again with a boot scene name and a script of wait, type, tap and show steps,
 * and checks the text that show returns. The first Play must come first, so that the second start
 * finds a registered player. One test also writes files under run.Dir between the two plays, so
 * the scene finds them when it starts.
 */
using Xunit;

// The debug scenes, each started through the boot scene (GAME_BOOT_SCENE) after a first start has
// registered the player. Their OnGUI controls are shown and tapped as gui/N.
public class DebugTests
{
	[Fact]
	public void ParamCryptConvertsATypedTextThroughServerParamsUtil()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play("wait 3;type gui/1 hello;type gui/3 12345;wait 1;tap gui/4;wait 1;show", boot: "debug_param_crypt");
			Assert.Contains("gui/1 TextField \"hello\"", s);
			Assert.Contains("gui/4 Button \"Convert\"", s);
			// The expected label is computed here by calling ServerParamsUtil.Encrypt_Core with
			// the same two typed strings, "hello" from gui/1 and "12345" from gui/3. The assertion
			// therefore holds whatever that function returns, as long as the scene passes the two
			// values in this order.
			Assert.Contains("gui/6 Label \"" + ServerParamsUtil.Encrypt_Core("hello", "12345") + "\"", s);
			// If Encrypt_Core itself returned an empty string, the line above would still pass, so
			// this check keeps an empty result label from counting as success.
			Assert.DoesNotContain("gui/6 Label \"\"", s);
		}
	}

	[Fact]
	public void DLSizeReadsTheAssetListAndCountsItsDownloads()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// The 15-second wait lets the scene finish its requests before show. "Now: Done" with
			// no ERROR_NETWORK means the list was fetched and counted without a network failure.
			string s = run.Play("wait 15;show", boot: "debug_dlsize");
			Assert.Contains("get_url", s);
			Assert.Contains("gui/0 Label \"Now: Done\"", s);
			Assert.DoesNotContain("ERROR_NETWORK", s);
		}
	}

	[Fact]
	public void CardDebugScenesShowTheirFieldsAndTheEnhanceAnimationAsksForAMaterial()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string obtain = run.Play("wait 3;type gui/2 15500015;wait 1;show", boot: "card_obtain_debug");
			Assert.Contains("gui/2 TextField \"15500015\"", obtain);
			Assert.Contains("gui/3 Button \"Start\"", obtain);

			string enhanced = run.Play("wait 3;tap gui/91;wait 3;show", boot: "card_enhanced_debug");
			Assert.Contains("gui/2 TextField \"15500015\"", enhanced);
			Assert.Contains("gui/88 Toggle(on) \"成功\"", enhanced);
			Assert.Contains("m_message label=\"素材を選択してください。\"", enhanced);
		}
	}

	[Fact]
	public void AssetDownloadTestChecksTheTypedBackgroundId()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string wrong = run.Play("wait 3;type gui/1 abc;tap gui/2;wait 2;show", boot: "asset_download_test");
			Assert.Contains("gui/2 Button \"背景モデル読み込み\"", wrong);
			Assert.Contains("m_message label=\"入力した背景IDを確認してください。\"", wrong);

			// "abc" and "101" draw different messages: the first fails the id check itself, while
			// 101 passes it and is then rejected as not registered.
			string unknown = run.Play("wait 3;type gui/1 101;tap gui/2;wait 2;show", boot: "asset_download_test");
			Assert.Contains("m_message label=\"登録されていない背景IDです。\"", unknown);
		}
	}

	[Fact]
	public void CharaSelectLoadsTheMasterDataAndSendsTheChosenPartyToBattleDownload()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// The gui numbers come from the list the scene builds out of the master data: gui/61
			// and gui/71 are unit buttons. The taps choose units before gui/27 sends the party on,
			// and the last show runs after a 10-second wait.
			string s = run.Play("wait 10;tap gui/1;wait 1;show;tap gui/10;wait 1;show;tap gui/61;wait 1;tap gui/79;wait 1;tap gui/27;wait 10;show", boot: "debug_chara_select");
			Assert.Contains("gui/22 Label \"※ユニットを選択してください\"", s);
			Assert.Contains("gui/61 Button \"10000001【", s);
			Assert.Contains("gui/71 Button \"10000006【", s);
			// The pattern needs battle_manager indented directly under work_battle in the dump, so
			// a battle_manager elsewhere does not match.
			Assert.Contains("\nwork_battle\n  battle_manager", s);
		}
	}

	[Fact]
	public void DramaDebugListsTheDramasOfTheServer()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play("wait 8;show", boot: "drama_debug");
			Assert.Contains("gui/3 Button \"[15100000] Briefing\"", s);
			Assert.Contains("gui/5 Button \"[15300001] Unit Trial\"", s);
		}
	}

	[Fact]
	public void TitleDebugBattleListsTheDevicesDebugBattlesAndSendsOneToBattleDownload()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// The debug battles a developer puts on the device: persistentDataPath/BattleParam/<no>/.
			string param = System.IO.Path.Combine(run.Dir, "game", "BattleParam");
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(param, "BaseData"));
			System.IO.File.WriteAllText(System.IO.Path.Combine(param, "BaseData", "debug_quest.txt"), "[{\"id\":10001,\"type\":1,\"stage_id\":3001},{\"id\":10002,\"type\":1,\"stage_id\":3001}]");
			// Two numbered folders with the same party, friend and enemy wave files are expected
			// to appear as the buttons No.1 and No.2 at gui/2 and gui/3. Tapping gui/2 starts the
			// first of them.
			foreach (string no in new[] { "1", "2" })
			{
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(param, no));
				System.IO.File.WriteAllText(System.IO.Path.Combine(param, no, "party.txt"), "{\"unit\":[{\"uid\":1,\"bid\":10000001,\"lv\":1}],\"sup\":[]}");
				System.IO.File.WriteAllText(System.IO.Path.Combine(param, no, "friend.txt"), "{\"uid\":2,\"bid\":10000002,\"lv\":1}");
				System.IO.File.WriteAllText(System.IO.Path.Combine(param, no, "enemy_wave.txt"), "[{\"wave_id\":1,\"wave_cnt\":1,\"stage_id\":3001,\"mapset_id\":1,\"enemy\":[]}]");
			}
			string s = run.Play("wait 3;show;tap gui/2;wait 10;show", boot: "title_debug_battle");
			Assert.Contains("gui/2 Button \"No.1\"", s);
			Assert.Contains("gui/3 Button \"No.2\"", s);
			Assert.Contains("\nwork_battle\n  battle_manager", s);
		}
	}

	[Fact]
	public void SeAndEffectDebugScenesLoadFromTheirPrefabs()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// The newline and two-space indent expect each scene's object at the same depth as
			// battle_manager under work_battle, not just anywhere in the dump.
			Assert.Contains("\n  se_debug", run.Play("wait 2;show", boot: "se_debug"));
			Assert.Contains("\n  effect_debug", run.Play("wait 2;show", boot: "effect_debug"));
		}
	}
}
