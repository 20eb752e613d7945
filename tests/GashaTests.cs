using Xunit;

// The gasha jobs, headless: the gasha menu from my page, a single and a multi draw, a draw the player
// cannot afford, and the pickup gasha from my page's special gasha button with its lineup's tabs;
// the premium draws' bonuses: their windows, the prize after a draw and the draws-left badge.
public class GashaTests
{
	const string Menu = "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha;wait 30;";
	const string Panel = GameRun.Root + "/panel_gasha_menu";
	const string Yes = "tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);";

	static string Draw(string slot, int id)
	{
		return "tap " + Panel + "/" + slot + "/gashamenu_btn_" + id + ";wait 3;" + Yes;
	}

	[Fact]
	public void MenuShowsTheLineupsWithTheirCosts()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + Menu + "show;tap " + Panel + "/m_ArrowBtnRight;wait 5;show;tap " + Panel + "/m_tabGashaFriend;wait 5;show");
			Assert.Contains("m_banner_tex texture=gasha_banner_premium", s);
			Assert.Contains("m_banner_tex texture=gasha_banner_stepup", s);
			Assert.Contains("m_txt_step_name label=\"Premium Single\"", s);
			Assert.Contains("m_txt_consume_num label=\"450\"", s);
			Assert.Contains("m_txt_free_cp label=\"150\"", s);
			Assert.Contains("m_txt_step_name label=\"Step 1\"", s);
			Assert.Contains("m_txt_step_name label=\"Step 2\"", s);
			Assert.Contains("m_btnOmake sprite=gashamenu_btn_stepup", s);
			Assert.Contains("m_txt_step_name label=\"Friend x10\"", s);
			Assert.Contains("m_txt_item label=\"1200\"", s);
		}
	}

	[Fact]
	public void LineupAndStepUpDescriptionListTheStandInsRows()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// the premium group's bonus button: its list of bonus draws, the first one's bonus window and
			// its second tab (the chance bonus), both closed again
			const string Detail = GameRun.Root + "/panel_gasha_omake_detail_window/";
			string s = run.Play(GameRun.Login + Menu + "tap " + Panel + "/m_btnLineUp;wait 10;show;tap " + GameRun.Root + "/panel_gasha_lineup_window/winBase/m_BtnClose;wait 5;"
				+ "tap " + Panel + "/m_btnOmake;wait 10;tap " + GameRun.Root + "/panel_gasha_omake_select_window/panel/m_Grid/0000;wait 10;show;tap " + Detail + "tabToggle_1;wait 3;show;"
				+ "tap " + Detail + "m_BtnClose;wait 5;tap " + GameRun.Root + "/panel_gasha_omake_select_window/winBase/m_BtnClose;wait 5;"
				+ "tap " + Panel + "/m_ArrowBtnRight;wait 5;tap " + Panel + "/m_btnOmake;wait 10;show");
			Assert.Contains("m_txt_Title label=\"Premium x10GASHA_MAIN_BONUS_TXT_BONUS_POSTFIX\"", s);
			Assert.Contains("m_label label=\"Each card drawn brings 1 Stamina Potion, for the group's first 5 draws.", s);
			Assert.Contains("m_label label=\"Each card drawn has a 20% chance of 2 Material A or 1 SR Ticket", s);
			Assert.Contains("unitName label=\"Paladin\"", s);
			Assert.Contains("m_costLabel label=\"×30\"", s);
			Assert.Contains("m_costLabel label=\"×90\"", s);
			Assert.Contains("m_unitNumLabel label=\"5\"", s);
		}
	}

	// The premium single draw carries the group's bonus: the menu's badge counts the bonus draws left
	// (5, then 4), the draw's bonus dialog names the prize, which the present box then holds.
	[Fact]
	public void SingleDrawSpendsCpAndAddsTheCardAndItsBonus()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + Menu + "show;" + Draw("m_btn_pos_l/trans_parent", 2000101) + "wait 30;show;tap static_manager/ui_manager/detail_parent/panel_unit_card_detail_unit/m_btn_back;wait 20;show");
			Assert.Matches("count_2\\s+null_nums_1keta\\s+null_nums\\s+5\\n", s);
			Assert.Matches("count_2\\s+null_nums_1keta\\s+null_nums\\s+4\\n", s);
			Assert.Contains("m_caption label=\"GASHA_ANIM_DIALOG_TITLE_BONUS_SENT_TO_BOX\"", s);
			Assert.Contains("GASHA_ANIM_DIALOG_INFO_BONUS_SENT_TO_BOX\nStamina Potion", s);
			Assert.Matches("\"text\": \"Premium Single bonus\",\\s+\"type\": 6,\\s+\"pid\": 1,\\s+\"num\": 1,", run.Saved);
			Assert.Contains("panel_unit_card_detail_unit", s);
			Assert.Contains("m_txt_unit_lv label=\"1\"", s);
			Assert.Contains("m_txt_free_cp label=\"100\"", s);
			Assert.Contains("\"cp_free\": 100", run.Saved);
			Assert.Contains("\"uniq_id\": 1001", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 1002", run.Saved);

			// the unit list (the launcher's synthesis base chooser) now lists eight unit cards, the
			// six a new player owns, the tutorial gasha's and the one drawn
			string list = run.Play(GameRun.Login + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 2;tap " + GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnSynthesization;wait 10;show");
			Assert.Equal(8, list.Split("cardPrefab(Clone)").Length - 1);
		}
	}

	[Fact]
	public void StepUpDrawShowsEveryCardDrawnAndMovesToTheNextStep()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + Menu + "tap " + Panel + "/m_ArrowBtnRight;wait 5;" + Draw("anc_center/holder_p_main/null_btn_group/btn_pos_center", 2000111) + "wait 40;show");
			Assert.Contains("m_combo_number label=\"2\"", s);
			Assert.Contains("\"cp_free\": 120", run.Saved);
			Assert.Contains("\"uniq_id\": 1001", run.Saved);
			Assert.Matches("\"gasha_steps\": \\{\\s*\"1\": 1\\s*\\}", run.Saved);

			string next = run.Play(GameRun.Login + Menu + "tap " + Panel + "/m_ArrowBtnRight;wait 5;show");
			Assert.Contains("gashamenu_btn_2000112", next.Substring(next.IndexOf("btn_pos_center")));
		}
	}

	[Fact]
	public void DrawThePlayerCannotAffordShowsTheMessageAndChangesNothing()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			// the message's yes button goes to the cp shop
			string s = run.Play(GameRun.Login + Menu + Draw("m_btn_pos_r/trans_parent", 2000102) + "wait 10;show;tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 20;show");
			Assert.Contains("m_message label=\"GASHA_MAIN_DIALOG_INSUDFFICIENT_CP\"", s);
			Assert.Contains("m_label label=\"GASHA_MAIN_TXT_BUY_CP_YES\"", s);
			Assert.Contains("panel_point_charge_list", s);
			Assert.Contains("\"cp_free\": 150", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 1001", run.Saved);
		}
	}

	// The pickup's lineup opens on its pickup list (a row with its unit's figures, unitTotalPower);
	// another tab (SR) shows its own list alone, the pickup list hidden.
	[Fact]
	public void SpecialGashaButtonOpensThePickupWhoseLineupShowsOneListATab()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			string s = run.Play(GameRun.Login + "tap " + GameRun.Root + "/panel_my_page/specialGashaBtn;wait 30;show;tap " + Panel + "/m_btnLineUp;wait 10;tap " + GameRun.Root + "/panel_gasha_lineup_window/tabToggle_2;wait 3;show");
			Assert.Contains("m_txt_step_name label=\"Pickup Single\"", s);
			Assert.Contains("m_txt_step_name label=\"Pickup x5\"", s);
			Assert.DoesNotContain("Premium Single", s);
			string tab = s.Substring(s.LastIndexOf("panel_gasha_lineup_window"));
			Assert.Contains("unitName label=\"Lancer\"", tab);
			Assert.DoesNotContain("unitTotalPower", tab);
		}
	}

	// The paid tab (m_tabGashaPaid) shows its lineup, whose draw is paid in paid cp only: the player's
	// 100 paid cp (as bought) less its 30, the free cp untouched, the card saved.
	[Fact]
	public void PaidTabsDrawSpendsPaidCpAndAddsTheCard()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"cp_buy\": 0,", "\"cp_buy\": 100,"));
			string s = run.Play(GameRun.Login + Menu + "tap " + Panel + "/m_tabGashaPaid;wait 5;show;" + Draw("anc_center/holder_p_main/null_btn_group/btn_pos_center", 2000401) + "wait 40;show");
			Assert.Contains("m_txt_step_name label=\"Paid Single\"", s);
			Assert.Contains("m_txt_cp label=\"70\"", s);
			Assert.Contains("\"cp_buy\": 70,", run.Saved);
			Assert.Contains("\"cp_free\": 150,", run.Saved);
			Assert.Contains("\"uniq_id\": 1001", run.Saved);
		}
	}

	// A draw's rates button (m_percentage) opens the rate window with the stand-in's rates of its
	// lineup: each rarity's chance from the units' draw weights, and its units by rarity.
	[Fact]
	public void RatesButtonShowsTheDrawsRates()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Menu + "tap " + Panel + "/m_btn_pos_l/trans_parent/gashamenu_btn_2000101/m_percentage;wait 10;show");
			Assert.Contains("panel_gasha_probability_notation", s);
			Assert.Contains("GASHA_PROBABILITY_LINE_RARITY_INFO_SSR                    5GASHA_PROBABILITY_UNIT", s);
			Assert.Contains("GASHA_PROBABILITY_LINE_RARITY_INFO_C                      40GASHA_PROBABILITY_UNIT", s);
			Assert.Contains("GASHA_PROBABILITY_TANKPaladin/Eve", s);
			Assert.Contains("40.00%GASHA_PROBABILITY_UNIT", s);
		}
	}

	// The step-up's rates button opens the rate window with one tab a step (the stand-in's step list);
	// the second tab asks for the second step's rates and shows its lineup, the only one of steps 1
	// and 2 with the Paladin.
	[Fact]
	public void StepUpRatesSecondTabShowsItsStepsLineup()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Menu + "tap " + Panel + "/m_ArrowBtnRight;wait 5;tap " + Panel + "/anc_center/holder_p_main/null_btn_group/btn_pos_center/gashamenu_btn_2000111/m_percentage;wait 10;tap " + GameRun.Root + "/panel_gasha_probability_notation/tabParentObj/tabToggle_1;wait 10;show");
			Assert.Contains("GASHA_PROBABILITY_LINE_RARITY_INFO_SSR                    7.14GASHA_PROBABILITY_UNIT", s);
			Assert.Contains("GASHA_PROBABILITY_TANKPaladin/Eve", s);
		}
	}
}
