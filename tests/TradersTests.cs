using Xunit;

// The traders' jobs (shared/jobs.md "Traders"), from my page, as the README's Traders section walks them.
public class TradersTests
{
	const string Exchange = GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_exchange";
	const string Row = GameRun.Root + "/panel_common_trader2/gridRoot/common_trader_item(Clone)";
	const string Yes = GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone)";

	const string Trader = GameRun.Root + "/panel_common_trader2";
	// the chip trader opens on the tab of the newest sale (the raid chips'); ToChipTrader goes on to the rings' tab
	const string OpenChipTrader = "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;tap " + Exchange + "/m_btnOtherExchange;wait 15;";
	const string ToChipTrader = OpenChipTrader + "tap " + Trader + "/sChipToggle;wait 5;";
	// the first ring offer, a unit ticket for 10 rings (2 in stock): how many, then yes
	const string TradeTicket = "tap " + Row + "/listener;wait 3;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 3;tap " + Yes + ";wait 8;";

	// The chip trader from the launcher's exchange sub-menu lists the ring offers with their prices
	// (those the player's 20 rings can't pay greyed out); trading a unit ticket for 10 rings leaves
	// 10 rings, adds the ticket to the saved player and counts the trade against its stock.
	[Fact]
	public void ChipTraderTradesRingsForGoods()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + ToChipTrader + "show;" + TradeTicket + "show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("textResourceCount label=\"20\"", shows[0]);
			Assert.Contains("textItemName label=\"Unit Ticket\"", shows[0]);
			Assert.Contains("textItemName label=\"Stamina Potion\"", shows[0]);
			Assert.Contains("textCost label=\"30\" color=RGBA(1.000, 0.000, 0.000, 1.000)", shows[0]);
			Assert.Contains("textResourceCount label=\"10\"", shows[1]);
			Assert.Matches("\"13\": 10,", run.Saved);
			Assert.Matches("\"33\": 1", run.Saved);
			Assert.Matches("\"trader_bought\": \\{\\s*\"105\": 1", run.Saved);
		}
	}

	// With a unit ticket held, my page's unit trader button opens the chip trader on its unit tab:
	// the unit cards offered for tickets, the one the ticket can't pay greyed out; trading the ticket
	// for a Striker adds the card to the saved player.
	[Fact]
	public void MyPageUnitTraderTradesTicketsForUnits()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + ToChipTrader + TradeTicket
				+ "tap " + GameRun.Root + "/panel_common_trader2/topBarParent/panel_top_bar(Clone)/btn_mypage;wait 30;"
				+ "tap " + GameRun.Root + "/panel_my_page/unitTraderBtn;wait 15;show;tap " + Row + "/listener;wait 3;show;tap " + Yes + ";wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("title label=\"ITEM_TYPE_AWAKE_UNIT_TICKET\"", shows[0]);
			Assert.Contains("textResourceCount label=\"1\"", shows[0]);
			Assert.Contains("textItemName label=\"Striker\"", shows[0]);
			Assert.Contains("textCost label=\"2\" color=RGBA(1.000, 0.000, 0.000, 1.000)", shows[0]);
			Assert.Contains("m_caption label=\"UNIT_TRADER_CONFIRM_TITLE\"", shows[1]);
			Assert.Contains("textResourceCount label=\"0\"", shows[2]);
			Assert.Matches("\"33\": 0", run.Saved);
			Assert.Matches("\"uniq_id\": 1001,\\s*\"type\": 0,\\s*\"bid\": 10000003", run.Saved);
		}
	}

	// The chip trader opens on the raid chip tab with the player's 15 raid chips; its event chip
	// toggle opens the event chip offers for the player's 15 event chips (the one they can't pay
	// greyed out); trading Material B for 5 leaves 10 and adds 2 of it to the saved player.
	[Fact]
	public void ChipTraderTradesEventChipsForGoods()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + OpenChipTrader + "show;tap " + Trader + "/touhaChipToggle;wait 5;show;" + TradeTicket + "show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("title label=\"ITEM_TYPE_CHIP_RAID\"", shows[0]);
			Assert.Contains("textResourceCount label=\"15\"", shows[0]);
			Assert.Contains("textItemName label=\"Power Potion\"", shows[0]);
			Assert.Contains("title label=\"ITEM_TYPE_CHIP_EVEMT\"", shows[1]);
			Assert.Contains("textItemName label=\"Material B\"", shows[1]);
			Assert.Matches("textItemName label=\"Chip L\"\\s+textCost label=\"30\" color=RGBA\\(1.000, 0.000, 0.000, 1.000\\)(\\s+\\S+)*?\\s+invalidItemOverlay", shows[1]);
			Assert.Contains("textResourceCount label=\"10\"", shows[2]);
			Assert.Matches("\"102\": 8,", run.Saved);
			Assert.Matches("\"touha_chip\": 10,", run.Saved);
			Assert.Matches("\"trader_bought\": \\{\\s*\"501\": 1", run.Saved);
		}
	}

	// The chip trader's tabs are one toggle group: from the raid chip tab to the event chip tab, one
	// tap on the raid chip toggle shows the raid chip tab again.
	[Fact]
	public void ChipTraderGoesBackToATabOnOneTap()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + OpenChipTrader + "tap " + Trader + "/touhaChipToggle;wait 5;tap " + Trader + "/raidChipToggle;wait 5;show");
			Assert.Contains("title label=\"ITEM_TYPE_CHIP_RAID\"", s);
		}
	}

	// The number window's drum dragged on by a row (its rows pass the drag to their scroll view, which
	// centres the nearest on the drag's end): okBtn trades two Material B for twice the price, 10 of
	// the 15 event chips, and gives 4 of it to the saved player.
	[Fact]
	public void ChipTradersNumberWindowDraggedToTwoTradesTwo()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + OpenChipTrader + "tap " + Trader + "/touhaChipToggle;wait 5;tap " + Row + "/listener;wait 3;show;"
				+ "drag " + GameRun.Root + "/panel_num_select/scrollList/centerChild/00 0 60;wait 2;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 3;tap " + Yes + ";wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("num label=\"10\"", shows[0]);
			Assert.Contains("textResourceCount label=\"5\"", shows[1]);
			Assert.Matches("\"102\": 10,", run.Saved);
			Assert.Matches("\"touha_chip\": 5,", run.Saved);
			Assert.Matches("\"trader_bought\": \\{\\s*\"501\": 2", run.Saved);
		}
	}

	// The matrix trader from the exchange sub-menu shows the materials held; its parts list offers
	// parts for materials, a parts the materials can't pay shows the game's shortage message, and
	// the trade of an Armor Plate for 3 of material A adds it to the saved player's parts.
	[Fact]
	public void TraderTradesMaterialsForParts()
	{
		using (GameRun run = new GameRun())
		{
			string t = GameRun.Root + "/panel_trade_list";
			string grid = t + "/m_panel_parts_view/m_scroll_parts_trade/m_Grid";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + Exchange + "/m_btnMTrader;wait 15;tap " + t + "/m_panel_bigbtn_view/m_BigBtnParts;wait 5;show;"
				+ "tap " + grid + "/0002/m_btnTrade;wait 5;show;tap " + t + "/m_panel_parts_confirm_view/m_btn_no;wait 5;"
				+ "tap " + grid + "/0000/m_btnTrade;wait 5;tap " + t + "/m_panel_parts_confirm_view/m_btn_yes;wait 10;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("m_txt_num_label label=\"10\"", shows[0]);
			Assert.Contains("partsName label=\"Armor Plate\"", shows[0]);
			Assert.Contains("partsName label=\"Targeting Unit\"", shows[0]);
			Assert.Contains("m_txt_RequireMat3 label=\"[FF0000]5[-]\"", shows[0]);
			Assert.Contains("m_txt_HelpText label=\"TRADER_PANEL_PARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL\"", shows[1]);
			Assert.Contains("window_trade_parts_obtain", shows[2]);
			Assert.Contains("m_txt_num_label label=\"7\"", shows[2]);
			Assert.Matches("\"101\": 7,", run.Saved);
			Assert.Matches("\"id\": 3000003,\\s*\"unit_id\": 0,\\s*\"is_lock\": 0,\\s*\"slot\": 0\\s*\\},\\s*\\{\\s*\"uniq_id\": \\d+,\\s*\"id\": 3000001", run.Saved);
		}
	}

	// The medal trader from the PvP menu's trader button lists the medal offers for the player's
	// 300 medals, the one they can't pay greyed out (its tap does nothing); trading a Power Potion
	// for 50 medals leaves 250, adds the potion to the saved player and counts it against its stock.
	[Fact]
	public void MedalTraderTradesMedalsForGoods()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/battleBtn;wait 3;tap " + GameRun.Root + "/dialog_panel/panel_sally_type/m_btnPvP;wait 10;"
				+ "tap " + GameRun.Root + "/panel_pvp_main/traderBtn;wait 15;show;" + TradeTicket + "show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("title label=\"ITEM_TYPE_ARENA_MEDAL\"", shows[0]);
			Assert.Contains("textResourceCount label=\"300\"", shows[0]);
			Assert.Contains("textItemName label=\"Power Potion\"", shows[0]);
			Assert.Contains("textItemName label=\"Material B\"", shows[0]);
			Assert.Matches("textItemName label=\"Premium Ticket\"\\s+textCost label=\"500\" color=RGBA\\(1.000, 0.000, 0.000, 1.000\\)(\\s+\\S+)*?\\s+invalidItemOverlay", shows[0]);
			Assert.Contains("textResourceCount label=\"250\"", shows[1]);
			Assert.Matches("\"5\": 250,", run.Saved);
			Assert.Matches("\"2\": 4,", run.Saved);
			Assert.Matches("\"trader_bought\": \\{\\s*\"201\": 1", run.Saved);
		}
	}

	const string ToUnitTrader = "tap " + GameRun.Root + "/panel_my_page/campaignBtn;wait 10;tap " + GameRun.Root + "/panel_campaign_list/m_scrollPanel/m_Grid/0003/m_btnMove;wait 20;show;";
	const string Striker = GameRun.Root + "/panel_unit_trader/UnitScroll/m_Grid/0000/UnitLine_0";

	// My page's campaign list leads to the unit trader (the campaign whose button moves to it): the
	// units of the first title for unit tickets. Without a ticket their costs are red and a tap does
	// nothing; with the ticket the chip trader gives, the Striker is traded for it: the ticket is
	// spent and the saved player has the card.
	[Fact]
	public void UnitTraderTradesATicketForAUnit()
	{
		using (GameRun run = new GameRun())
		{
			string poor = run.Play(GameRun.MyPage + ToUnitTrader + "tap " + Striker + "/OnPush;wait 3;show");
			string[] shows = poor.Split("\n.\n");
			Assert.Contains("title label=\"UNIT_TRADER_TITLE\"", shows[0]);
			Assert.Contains("ItemNum label=\"0\"", shows[0]);
			Assert.Contains("UnitName label=\"UNIT_LIST_CARD_RARITY_R Striker\"", shows[0]);
			Assert.Contains("UnitName label=\"UNIT_LIST_CARD_RARITY_UC Guard\"", shows[0]);
			Assert.Contains("NeedItemNum label=\"1\" color=RGBA(1.000, 0.000, 0.000, 1.000)", shows[0]);
			Assert.DoesNotContain("UNIT_TRADER_CONFIRM_TITLE", shows[1]);
			string s = run.Play(GameRun.Login + ToChipTrader + TradeTicket + "tap " + GameRun.Root + "/panel_common_trader2/topBarParent/panel_top_bar(Clone)/btn_mypage;wait 30;"
				+ ToUnitTrader + "tap " + Striker + "/OnPush;wait 3;show;tap " + Yes + ";wait 10;show");
			shows = s.Split("\n.\n");
			Assert.Contains("ItemNum label=\"1\"", shows[0]);
			Assert.Contains("m_caption label=\"UNIT_TRADER_CONFIRM_TITLE\"", shows[1]);
			Assert.Contains("m_message label=\"UNIT_TRADER_CONFIRM_RESULT\"", shows[2]);
			Assert.Contains("ItemNum label=\"0\"", shows[2]);
			Assert.Matches("\"33\": 0", run.Saved);
			Assert.Matches("\"301\": 1", run.Saved);
			Assert.Matches("\"uniq_id\": 1001,\\s*\"type\": 0,\\s*\"bid\": 10000003", run.Saved);
		}
	}

	// The matrix trader's V-parts button lists the day's V-part offers for materials (one the
	// materials can't pay in red; its confirmation shows the game's shortage message and its OK does
	// nothing); trading an Attack Core for 4 of material A and 1 of B opens the window of the V-part
	// got, and the saved player has it at level 1 and the offer traded.
	[Fact]
	public void TraderTradesMaterialsForVParts()
	{
		using (GameRun run = new GameRun())
		{
			string t = GameRun.Root + "/panel_trade_list";
			string grid = t + "/m_panel_v_parts_view/m_scroll_vparts_obtain_list/m_Grid";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + Exchange + "/m_btnMTrader;wait 15;tap " + t + "/m_panel_bigbtn_view/m_BigBtnVParts;wait 10;show;"
				+ "tap " + grid + "/0001/btnTrade;wait 5;show;tap " + t + "/m_panel_v_parts_confirm_view/m_btnOK;wait 3;tap " + t + "/m_panel_v_parts_confirm_view/m_btnCancel;wait 5;"
				+ "tap " + grid + "/0000/btnTrade;wait 5;tap " + t + "/m_panel_v_parts_confirm_view/m_btnOK;wait 10;show");
			string[] shows = s.Split("\n.\n");
			Assert.Matches("txtVPartsName label=\"Attack Core\"\\s+txtSubEffectNum label=\"0\"(\\s+\\S+)*?\\s+m_txt_RequireMat1 label=\"4\"", shows[0]);
			Assert.Contains("txtVPartsName label=\"Guard Core\"", shows[0]);
			Assert.Contains("m_txt_RequireMat3 label=\"[FF0000]8[-]\"", shows[0]);
			Assert.Contains("txtLackMaterial label=\"TRADER_PANEL_VPARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL\"", shows[1]);
			Assert.Contains("tap: nothing at " + t + "/m_panel_v_parts_confirm_view/m_btnOK", s);
			Assert.Contains("window_trade_vparts_obtain", shows[2]);
			Assert.Contains("m_txt_num_label label=\"6\"", shows[2]);
			Assert.Matches("\"101\": 6,\\s*\"102\": 5,", run.Saved);
			Assert.Matches("\"uniq_id\": 1001,\\s*\"id\": 5000001,\\s*\"lv\": 1", run.Saved);
			Assert.Matches("\"vparts_traded\": \\[\\s*2\\s*\\]", run.Saved);
		}
	}

	// The matrix trader's ship button lists the ships to obtain for materials (the Cruiser, whose
	// material D the player lacks); on the upgrade tab the player's own ship at level 1 is raised to
	// 2 for 2, 2 and 1 of materials A to C, and the list then shows it at level 2 with its next
	// step's materials; the Cruiser's detail shows the game's shortage message.
	[Fact]
	public void TraderTradesMaterialsForAShipLevel()
	{
		using (GameRun run = new GameRun())
		{
			string t = GameRun.Root + "/panel_trade_list/m_panel_ship_view";
			string detail = GameRun.Root + "/panel_unit_card_detail_ship";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + Exchange + "/m_btnMTrader;wait 15;tap " + GameRun.Root + "/panel_trade_list/m_panel_bigbtn_view/m_BigBtnShip;wait 10;show;"
				+ "tap " + t + "/m_btnTabEnforce;wait 5;tap " + t + "/m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;show;tap " + detail + "/m_btn_yes_normal;wait 12;tap " + detail + "/m_btn_no_normal;wait 5;show;"
				+ "tap " + t + "/m_btnTabObtain;wait 5;tap " + t + "/m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("m_txt_Ship label=\"Cruiser\"", shows[0]);
			Assert.Contains("m_txt_RequireMat4 label=\"[FF0000]1[-]\"", shows[0]);
			// the upgrade's preview: the ship's hp and recovery at its level and the next (the captain
			// row's hp and rec, hp_a and rec_a more a level above 1)
			Assert.Contains("m_trade_txt_ship_param_hp_before label=\"1000\"", shows[1]);
			Assert.Contains("m_trade_txt_ship_param_hp_after label=\"1100\"", shows[1]);
			Assert.Contains("m_trade_txt_ship_param_recover_after label=\"110\"", shows[1]);
			Assert.Matches("m_txt_Lv label=\"Lv.2\"\\s+m_txt_Ship label=\"Ship\"", shows[2]);
			Assert.Contains("m_txt_RequireMat1 label=\"4\"", shows[2]);
			Assert.Contains("m_trade_txt_HelpText label=\"TRADER_PANEL_PARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL\"", shows[3]);
			Assert.Matches("\"101\": 8,\\s*\"102\": 4,\\s*\"103\": 2,", run.Saved);
			Assert.Matches("\"ship_levels\": \\{\\s*\"40000001\": 2", run.Saved);
		}
	}

	// With 1 of material D besides (the saved player changed), the Cruiser's trade on the ship
	// button's obtain list shows the new ship's reveal with its name; its tap ends it, the trader
	// takes the materials it saved (5, 2, 1 and 0 left) and the upgrade tab lists the Cruiser.
	[Fact]
	public void TraderTradesMaterialsForANewShip()
	{
		using (GameRun run = new GameRun())
		{
			string t = GameRun.Root + "/panel_trade_list/m_panel_ship_view";
			run.Play(GameRun.MyPage);
			run.Change(saved => saved.Replace("\"103\": 3,", "\"103\": 3, \"104\": 1,"));
			string s = run.Play(GameRun.Login + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + Exchange + "/m_btnMTrader;wait 15;tap " + GameRun.Root + "/panel_trade_list/m_panel_bigbtn_view/m_BigBtnShip;wait 10;"
				+ "tap " + t + "/m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;tap " + GameRun.Root + "/panel_unit_card_detail_ship/m_btn_yes_normal;wait 15;show;"
				+ "tap " + GameRun.Root + "/panel_card_obtain/m_coli_finish;wait 5;tap " + t + "/m_btnTabEnforce;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("robotName label=\"Cruiser\"", shows[0]);
			Assert.DoesNotContain("panel_card_obtain", shows[1]);
			Assert.Matches("m_txt_Lv label=\"Lv.1\"\\s+m_txt_Ship label=\"Cruiser\"", shows[1]);
			Assert.Matches("m_txt_num_label label=\"1\"\\s+m_txt_material4\\s+m_txt_num_label label=\"0\"", shows[1]);
			Assert.Matches("\"ship_levels\": \\{\\s*\"40000002\": 1", run.Saved);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}
}
