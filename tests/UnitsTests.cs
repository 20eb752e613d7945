using Xunit;

// The units and pilots group: my page's launcher opens the unit menus, driven as the README's
// command line does.
public class UnitsTests
{
	const string R = GameRun.Root;
	const string Grid = R + "/panel_belongs_list/unitListView/panel/m_Grid/";
	const string Synthesis = "tap " + R + "/panel_my_page/launcherBtn;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnSynthesization;wait 10;";
	// the base: the party's Striker at level 10 (fourth in the list)
	const string Base = "tap " + Grid + "0003/cardPoolPrefab_3/cardPrefab(Clone)/cardIcon;wait 5;";
	// two materials: a level-1 Paladin and a small chip
	const string Materials = "tap " + R + "/panel_manage_synthesization/materialRange;wait 5;tap " + Grid + "0005/cardPoolPrefab_5/cardPrefab(Clone)/cardIcon;tap " + Grid + "0006/cardPoolPrefab_6/cardPrefab(Clone)/cardIcon;wait 2;tap " + R + "/panel_belongs_list/decisionBtn;wait 5;";
	const string Enhance = "tap " + R + "/panel_manage_synthesization/enhancedBtn;wait 3;";

	[Fact]
	public void SynthesisRaisesTheBaseUnitWithTheMaterialsExpAndSpendsMoney()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Synthesis + Base + Materials + Enhance + "tap " + R + "/panel_syn_confirmation/m_BtnOK;wait 3;tap " + R + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 15;tap " + R + "/panel_cardcomposi/skipBtn;wait 5;show");
			Assert.Contains("subMessage label=\"TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_RESULT\"", s);
			Assert.Contains("beforeLv label=\"10\"", s);
			Assert.Contains("afterLv label=\"14\"", s);
			// level 10 x cost 10 x 2 materials off the starting 50000
			Assert.Contains("\"10\": 49800", run.Saved);
			Assert.Contains("\"uniq_id\": 101,\n        \"type\": 0,\n        \"bid\": 10000003,\n        \"exp\": 1920", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 105,", run.Saved);
		}
	}

	[Fact]
	public void SynthesisWithoutMaterialsShowsTheGamesMessage()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Synthesis + Base + Enhance + "show");
			Assert.Contains("robotName label=\"Striker\"", s);
			Assert.Contains("m_message label=\"ENHANCE_WIN_NO_MATERIAL_MESSAGE\"", s);
			Assert.Contains("\"10\": 50000", run.Saved);
		}
	}

	[Fact]
	public void CollectionShowsTheOwnedUnitsOfEachTitle()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + R + "/panel_my_page/launcherBtn;wait 2;tap " + R + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnCollection;wait 10;show;tap " + R + "/panel_collection/titleScrollPanel/m_Grid/0001/selectEvent;wait 3;show");
			string first = s.Substring(0, s.LastIndexOf("tapped"));
			string second = s.Substring(s.LastIndexOf("tapped"));
			Assert.Contains("title label=\"First Front\"", first);
			Assert.Contains("unitName label=\"Striker\"", first);
			Assert.DoesNotContain("unitName label=\"Paladin\"", first);
			Assert.Contains("unitName label=\"Paladin\"", second);
			Assert.DoesNotContain("unitName label=\"Striker\"", second);
		}
	}
}
