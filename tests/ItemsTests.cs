using Xunit;

// The items and presents jobs (shared/jobs.md "Items and presents"), from my page, as the README's
// Items section walks them.
public class ItemsTests
{
	const string Box = GameRun.Root + "/panel_present_box";
	const string Ok = GameRun.Root + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone)";

	// The item conversion: two Attacker Fragments traded for event chips bring the player's three to
	// their item_convert count of five; back on my page, Home converts them (taken, an SR Ticket given)
	// and my page shows the conversion's reward window.
	[Fact]
	public void FragmentsReachingTheirCountAreConvertedAtMyPage()
	{
		using (GameRun run = new GameRun())
		{
			string trader = GameRun.Root + "/panel_common_trader2";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_exchange/m_btnOtherExchange;wait 15;tap " + trader + "/touhaChipToggle;wait 5;"
				+ "tap " + trader + "/gridRoot/common_trader_item(Clone)[2]/listener;wait 3;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 3;tap " + GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_green(Clone);wait 8;"
				+ "tap " + trader + "/topBarParent/panel_top_bar(Clone)/btn_mypage;wait 40;show");
			Assert.Contains("rewardName label=\"ITEM_TYPE_GACHA_TICKET_SR\"\n        rewardNum label=\"1\"\n        titleLabel label=\"ITEM_CONV_REWARD_ADD_TITLE\"", s);
			Assert.Contains("\"601\": 0,", run.Saved);
			Assert.Contains("\"20\": 1", run.Saved);
		}
	}

	// The present box lists the new player's presents; receiving the chosen one puts it in the
	// saved player and the box's history shows it.
	[Fact]
	public void PresentBoxReceivesTheChosenPresent()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;show;"
				+ "tap " + Box + "/panel/m_Grid/0003/onClickBtn;wait 1;tap " + Box + "/selectBtn;wait 10;show;"
				+ "tap " + Ok + ";wait 3;tap " + Box + "/historyBtn;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("presentName label=\"ITEM_TYPE_POT_STAMINA\"", shows[0]);
			Assert.Contains("presentName label=\"ITEM_TYPE_GOLD\"", shows[0]);
			Assert.Contains("m_message label=\"PRESENTBOX_RESULT_MESSAGE\"", shows[1]);
			Assert.DoesNotContain("presentName label=\"ITEM_TYPE_POT_STAMINA\"", shows[1]);
			Assert.Contains("panel_window_history", shows[2]);
			Assert.Contains("timeLabel label=\"PRESENTBOX_GET_DATE\"", shows[2]);
			Assert.Matches("\"1\": 8,", run.Saved);
			Assert.Matches("\"present_history\": \\[\\s*\\{\\s*\"uid\": 3,", run.Saved);
		}
	}

	// The shop's goods list from the launcher: buying one of a limited goods spends its price in CP,
	// the item goes to the saved player and the list shows one fewer left; goods dearer than the CP
	// left are refused with the game's message.
	[Fact]
	public void GoodsListBuysGoodsForCp()
	{
		using (GameRun run = new GameRun())
		{
			string goods = GameRun.Root + "/panel_goods_list";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 5;tap " + GameRun.Root + "/panel_launcher/m_btnShop;wait 10;show;"
				+ "tap " + goods + "/panel/m_Grid/0002/onClickBtn;wait 3;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 8;show;"
				+ "tap " + Ok + ";wait 3;tap " + goods + "/panel/m_Grid/0003/onClickBtn;wait 3;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("itemName label=\"Stamina Potion\"", shows[0]);
			Assert.Contains("itemName label=\"Material A x10\"", shows[0]);
			Assert.Contains("remainingNum label=\"3\"", shows[0]);
			Assert.Contains("m_message label=\"SHOP_SELECT_BUY_NUM_RESULT\"", shows[1]);
			Assert.Contains("freeCp label=\"120\"", shows[1]);
			Assert.Contains("remainingNum label=\"2\"", shows[1]);
			// goods dearer than the CP left: the game's own message, and nothing is bought
			Assert.Contains("m_message label=\"SHOP_BUY_NG\"", shows[2]);
			Assert.Contains("\"cp_free\": 120", run.Saved);
			Assert.Contains("\"101\": 20", run.Saved);
			Assert.DoesNotContain("\"7\":", run.Saved);
		}
	}

	// A unit card present sold from the box instead of received: the sale's confirmation shows the
	// money it brings, the present leaves the box and the money goes to the saved player.
	[Fact]
	public void PresentBoxSellsAUnitPresent()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;"
				+ "tap " + Box + "/panel/m_Grid/0000/onClickBtn;wait 1;tap " + Box + "/sellBtn;wait 5;show;"
				+ "tap " + GameRun.Root + "/panel_sell_pop/m_BtnOK;wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("presentName label=\"Scout\"", shows[0]);
			Assert.Contains("sellValue label=\"[00ff00]+3000[-]\"", shows[0]);
			Assert.DoesNotContain("presentName label=\"Scout\"", shows[1]);
			Assert.Contains("presentName label=\"ITEM_TYPE_GOLD\"", shows[1]);
			Assert.Contains("\"10\": 53000", run.Saved);
			Assert.Contains("\"is_sell\": 1", run.Saved);
		}
	}

	// An item received with a time limit that ends within a day: the next start's my page lists
	// it in the limited items window, which its OK button closes.
	[Fact]
	public void LimitItemListShowsItemsNearTheirEnd()
	{
		using (GameRun run = new GameRun())
		{
			run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;"
				+ "tap " + Box + "/panel/m_Grid/0001/onClickBtn;wait 1;tap " + Box + "/selectBtn;wait 10");
			Assert.Matches("\"10001\": \\[\\s*\\d+\\s*\\]", run.Saved);
			string s = run.Play(GameRun.Login + "wait 10;show;tap " + GameRun.Root + "/panel_window_item_limit_info/btnOK;wait 3;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("txtTitle label=\"LIMIT_ITEM_LIST_MYPAGE_TITLE\"", shows[0]);
			Assert.Contains("txtName label=\"Event Ticket\"", shows[0]);
			Assert.Contains("txtRemain label=\"LIMIT_ITEM_LIST_CONTAINER_REMAIN_HOUR\"", shows[0]);
			Assert.DoesNotContain("panel_window_item_limit_info", shows[1]);
			Assert.Contains("userName label=\"Player1\"", shows[1]);
		}
	}

	const string UnitMenu = "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 5;tap " + GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/";
	const string List = GameRun.Root + "/panel_belongs_list";

	// Belongings from the launcher's unit menu: the unit cards, then the item tab with the items
	// the player holds and their counts; an item's tap opens its detail.
	[Fact]
	public void BelongingsListsTheItemsAndShowsAnItemsDetail()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnList;wait 10;show;tap " + List + "/tabInfoList_6/tabBtn;wait 5;show;"
				+ "tap " + List + "/itemListView/panel/m_Grid/0003;wait 3;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("title label=\"POSSESSION_LIST\"", shows[0]);
			Assert.Contains("cardPrefab(Clone)", shows[0]);
			Assert.Contains("txt_item_a_name label=\"ITEM_TYPE_POT_STAMINA\"", shows[1]);
			Assert.Contains("txt_item_a_name label=\"ITEM_TYPE_ARENA_MEDAL\"", shows[1]);
			Assert.Contains("txt_item_value label=\"300\"", shows[1]);
			Assert.Contains("panel_item_detail", shows[2]);
			Assert.Contains("itemName label=\"ITEM_TYPE_ARENA_MEDAL\"", shows[2]);
			Assert.Contains("m_message label=\"ITEM_TYPE_ARENA_MEDAL_DETAIL\"", shows[2]);
		}
	}

	// Selling from the launcher's unit menu: a unit card not in a party is chosen, the confirmation
	// shows the money and the rings it brings (the Scout row's ring, 10), and the sale removes the
	// card and adds the money and the rings (20 to 30).
	[Fact]
	public void SellItemsSellsTheChosenUnit()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnSell;wait 10;"
				+ "tap " + List + "/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 2;tap " + List + "/decisionBtn;wait 5;show;"
				+ "tap " + GameRun.Root + "/panel_sell_pop/m_BtnOK;wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("sellValue label=\"[00ff00]+3000[-]\"", shows[0]);
			Assert.Contains("chipValue label=\"[00ff00]+10[-]\"", shows[0]);
			Assert.DoesNotContain("panel_sell_pop", shows[1]);
			Assert.Matches("possessionInfo\\s+max label=\"100\"\\s+obj\\s+num label=\"10\"", shows[1]);
			Assert.Contains("num label=\"53000\"", shows[1]);
			Assert.Contains("\"10\": 53000", run.Saved);
			Assert.Contains("\"13\": 30,", run.Saved);
		}
	}

	// The sale's batch selection: its confirm with the kinds and rarities it starts with (all cards,
	// C and UC) selects the cards of those rarities that are in no party and unlocked, and the sale
	// sells them all.
	[Fact]
	public void SellItemsBatchSelectionSelectsTheCardsForTheSale()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnSell;wait 10;tap " + List + "/extractBtn;wait 5;show;"
				+ "tap " + GameRun.Root + "/panel_batch_sel_battle_unit/confirmBtn;wait 5;tap " + List + "/decisionBtn;wait 5;show;"
				+ "tap " + GameRun.Root + "/panel_sell_pop/m_BtnOK;wait 8;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("panel_batch_sel_battle_unit", shows[0]);
			// the Scout at limit break 4 (3000) and the two Chip S (50 each)
			Assert.Contains("sellValue label=\"[00ff00]+3100[-]\"", shows[1]);
			Assert.Contains("num label=\"53100\"", shows[2]);
			Assert.Contains("\"10\": 53100", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 106,", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 201,", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 202,", run.Saved);
			Assert.Contains("\"uniq_id\": 103,", run.Saved);
		}
	}

	const string Trader = GameRun.Root + "/panel_trade_list";
	const string Ship = Trader + "/m_panel_ship_view";
	const string ShipDetail = GameRun.Root + "/panel_unit_card_detail_ship";

	// Belongings' ship and parts tabs after the matrix trader's parts trade (an Armor Plate) and ship
	// trade (the captain's ship to level 2): the ship tab lists the player's ship at its level, the
	// parts tab its parts with the one traded, and nothing throws.
	[Fact]
	public void BelongingsListsTheShipsAndPartsTraded()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;tap " + GameRun.Root + "/panel_launcher/m_btnChipTrade;wait 2;"
				+ "tap " + GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_exchange/m_btnMTrader;wait 15;tap " + Trader + "/m_panel_bigbtn_view/m_BigBtnParts;wait 5;"
				+ "tap " + Trader + "/m_panel_parts_view/m_scroll_parts_trade/m_Grid/0000/m_btnTrade;wait 5;tap " + Trader + "/m_panel_parts_confirm_view/m_btn_yes;wait 10;"
				+ "tap " + GameRun.Root + "/window_trade_parts_obtain/m_BtnClose;wait 3;tap " + Trader + "/m_topMenuParent/panel_top_bar(Clone)/backBtnObj/backBtn;wait 5;tap " + Trader + "/m_panel_bigbtn_view/m_BigBtnShip;wait 10;"
				+ "tap " + Ship + "/m_btnTabEnforce;wait 5;tap " + Ship + "/m_scroll_ship_trade/m_Grid/0000/m_btnTrade;wait 5;tap " + ShipDetail + "/m_btn_yes_normal;wait 12;tap " + ShipDetail + "/m_btn_no_normal;wait 5;"
				+ "tap " + Trader + "/m_topMenuParent/panel_top_bar(Clone)/btn_mypage;wait 30;" + UnitMenu + "m_btnList;wait 10;"
				+ "tap " + List + "/tabInfoList_1/tabBtn;wait 5;show;tap " + List + "/tabInfoList_3/tabBtn;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Matches("cardPrefab\\(Clone\\)\\s+sortText label=\"Lv.2\"", shows[0]);
			Assert.Contains("partsName label=\"Targeting Unit\"", shows[1]);
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(shows[1], "partsName label=\"Armor Plate\"").Count);
			Assert.DoesNotContain("Exception", run.Errors);
		}
	}

	const string Episodes = GameRun.Root + "/panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid";
	// a quest's sortie, with the skip of the battleship action's intro that a device's first quest
	// battle shows after the captain's cut-in (about 12 s after the sortie)
	const string Sortie = "tap " + GameRun.Root + "/panel_my_page/battleBtn;wait 3;tap " + GameRun.Root + "/dialog_panel/panel_sally_type/m_btnQuest;wait 8;tap " + Episodes + "/0004;wait 3;tap " + Episodes + "/0004/null_common/null_list/sub_list/grid/0002;wait 20;tap " + GameRun.Root + "/panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff;wait 15;tap " + GameRun.Root + "/panel_story0/_btnSkip;wait 15;";
	const string Potion = "m_btnList;wait 10;tap " + List + "/tabInfoList_6/tabBtn;wait 5;tap " + List + "/itemListView/panel/m_Grid/0000;wait 3;show;";

	// A stamina potion tapped in belongings at full stamina only shows its detail; after a sortie
	// has spent stamina its tap asks to use it, and using it raises the saved player's stamina by
	// its whole stamina and leaves one potion fewer.
	[Fact]
	public void BelongingsUsesAStaminaPotionWhenStaminaIsNotFull()
	{
		using (GameRun run = new GameRun())
		{
			string full = run.Play(GameRun.MyPage + UnitMenu + Potion);
			Assert.Contains("panel_item_detail", full);
			Assert.DoesNotContain("panel_use_item_conf", full);
			run.Play(GameRun.Login + Sortie);
			Assert.Contains("\"st\": 16,", run.Saved);
			string s = run.Play(GameRun.Login + UnitMenu + Potion + "tap " + GameRun.Root + "/dialog_panel/panel_use_item_conf/m_buttonRightEvent;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("itemName label=\"ITEM_TYPE_POT_STAMINA\"", shows[0]);
			Assert.Contains("itemNumber label=\"5\"", shows[0]);
			Assert.Contains("m_message label=\"ITEM_USE_ITEM_SUCCESS\"", shows[1]);
			Assert.Matches("0000\\s+txt_item_a_name label=\"ITEM_TYPE_POT_STAMINA\"\\s+tex_icon_item texture=\\s+txt_item_value label=\"4\"", shows[1]);
			Assert.Contains("\"st\": 36,", run.Saved);
			Assert.Matches("\"1\": 4,", run.Saved);
		}
	}

	// The launcher's sale lists the V-parts and the pilot chips too: the Attack Core (one chosen, its
	// 500 shown in the confirmation) and then the Veteran Pilot, on no unit, are sold; each leaves
	// its list, and the saved player has 1000 more money and neither of them.
	[Fact]
	public void SaleSellsAVPartAndAPilotChip()
	{
		using (GameRun run = new GameRun())
		{
			string b = GameRun.Root + "/panel_belongs_list";
			string ok = "tap " + GameRun.Root + "/panel_sell_pop/m_BtnOK;wait 8;show;";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 3;"
				+ "tap " + GameRun.Root + "/panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_unit/m_btnSell;wait 10;"
				+ "tap " + b + "/tabInfoList_5/tabBtn;wait 5;tap " + b + "/vpartsListView/panel/m_Grid/0001/btnView;wait 2;tap " + b + "/decisionBtn;wait 5;show;" + ok
				+ "tap " + b + "/tabInfoList_4/tabBtn;wait 5;tap " + b + "/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_1/select;wait 2;tap " + b + "/decisionBtn;wait 5;show;" + ok);
			string[] shows = s.Split("\n.\n");
			Assert.Matches("panel_sell_pop\\s+sellValue label=\"\\[00ff00\\]\\+500\\[-\\]\"(\\s+\\S+)*?\\s+txtVPartsName label=\"Attack Core\"", shows[0]);
			Assert.DoesNotContain("txtVPartsName label=\"Attack Core\"", shows[1]);
			Assert.Contains("txtVPartsName label=\"Guard Core\"", shows[1]);
			Assert.Contains("num label=\"50500\"", shows[1]);
			Assert.Matches("panel_sell_pop\\s+sellValue label=\"\\[00ff00\\]\\+500\\[-\\]\"(\\s+\\S+)*?\\s+pilotChipName label=\"Veteran Pilot\"", shows[2]);
			Assert.DoesNotContain("pilotChipName label=\"Veteran Pilot\"", shows[3]);
			Assert.Contains("num label=\"51000\"", shows[3]);
			Assert.Contains("\"10\": 51000", run.Saved);
			Assert.DoesNotContain("\"uniq_id\": 501,", run.Saved);
			Assert.DoesNotContain("\"u_id\": 302,", run.Saved);
		}
	}

	// A pilot chip chosen in the sale list shows its selected look, and a second tap that unchooses
	// it takes that look away again.
	[Fact]
	public void SaleListsPilotChipLosesItsSelectedLookWhenUnchosen()
	{
		using (GameRun run = new GameRun())
		{
			string chip = "tap " + List + "/pilotChipListView/panel/m_Grid/0000/m_pilotChipContainerViewList_1/select;wait 2;show;";
			string s = run.Play(GameRun.MyPage + UnitMenu + "m_btnSell;wait 10;tap " + List + "/tabInfoList_4/tabBtn;wait 5;" + chip + chip);
			string[] shows = s.Split("\n.\n");
			Assert.Contains("displayTypes_1", shows[0]);
			Assert.DoesNotContain("displayTypes_1", shows[1]);
		}
	}

	// The buttons the game switches off while nothing is chosen take no tap: the present box's
	// select button and the sale list's decision button (no PresentRecv, no SellCard); a card
	// chosen switches the decision button on, and it shows what the sale brings.
	[Fact]
	public void ButtonsSwitchedOffTakeNoTap()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;tap " + Box + "/selectBtn;wait 5;"
				+ "tap " + Box + "/topMenuParent/panel_top_bar(Clone)/btn_mypage;wait 30;" + UnitMenu + "m_btnSell;wait 10;tap " + List + "/decisionBtn;wait 5;show;"
				+ "tap " + List + "/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0000/card_pool_0/cardPrefab(Clone)/tex_icon;wait 2;tap " + List + "/decisionBtn;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("tap: nothing at " + Box + "/selectBtn", shows[0]);
			Assert.Contains("tap: nothing at " + List + "/decisionBtn", shows[0]);
			Assert.DoesNotContain("panel_sell_pop", shows[0]);
			Assert.Contains("sellValue label=\"[00ff00]+3000[-]\"", shows[1]);
			Assert.Contains("\"10\": 50000", run.Saved);
			Assert.Contains("\"present_history\": []", run.Saved);
		}
	}

	// The goods list hides the remaining count of goods without a limit (only the limited row
	// shows one), and after a purchase the game gives the rows their taps back: the bought row
	// opens its number window again.
	[Fact]
	public void GoodsListHidesUnlimitedCountsAndTakesTheBoughtRowAgain()
	{
		using (GameRun run = new GameRun())
		{
			string goods = GameRun.Root + "/panel_goods_list/panel/m_Grid/0002/onClickBtn";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher;wait 5;tap " + GameRun.Root + "/panel_launcher/m_btnShop;wait 10;show;"
				+ "tap " + goods + ";wait 3;tap " + GameRun.Root + "/panel_num_select/okBtn;wait 8;tap " + Ok + ";wait 3;tap " + goods + ";wait 3;show");
			string[] shows = s.Split("\n.\n");
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(shows[0], "remainingNum label="));
			Assert.Contains("remainingNumObj\n                remainingNum label=\"3\"", shows[0]);
			Assert.DoesNotContain("tap: nothing", shows[1]);
			Assert.Contains("panel_num_select", shows[1]);
			Assert.Contains("remainingNum label=\"2\"", shows[1]);
		}
	}

	// The box's V-part present, whose kind is chosen when received: the select window's right button
	// and the kinds the rows lack take no tap; an attack V-part with the HP effect chosen comes in its
	// window of the V-part got, then the result, and the saved player has it with that effect.
	[Fact]
	public void PresentBoxReceivesAVPartOfTheChosenKind()
	{
		using (GameRun run = new GameRun())
		{
			string v = GameRun.Root + "/panel_vparts_select";
			string s = run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;"
				+ "tap " + Box + "/panel/m_Grid/0006/onClickBtn;wait 1;tap " + Box + "/selectBtn;wait 5;show;"
				+ "tap " + v + "/btnRight;tap " + v + "/toggleAttr_1;tap " + v + "/toggleAttr_2;tap " + v + "/toggleEffect_1;wait 1;tap " + v + "/btnRight;wait 10;show;"
				+ "tap " + GameRun.Root + "/panel_vparts_detail_pbox/btn_enforce;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("txtTitle label=\"PRESENTBOX_VPARTS_SELECT_EFFECT_TITLE\"", shows[0]);
			Assert.Contains("tap: nothing at " + v + "/btnRight", shows[1]);
			Assert.Contains("tap: nothing at " + v + "/toggleAttr_1", shows[1]);
			Assert.Contains("labelTitle label=\"PRESENTBOX_GET_ARENA_PARTS_TITLE\"", shows[1]);
			Assert.Contains("txtVPartsName label=\"Attack Core\"", shows[1]);
			Assert.Contains("m_message label=\"PRESENTBOX_RESULT_MESSAGE\"", shows[2]);
			Assert.DoesNotContain("presentName label=\"PRESENTBOX_GET_ARENA_PARTS_NAME\"", shows[2]);
			Assert.Matches("\"id\": 5000001,\\s*\"lv\": 1,\\s*\"unit_id\": 0,\\s*\"is_lock\": 0,\\s*\"m_type\": 4", run.Saved);
			Assert.Matches("\"present_history\": \\[\\s*\\{\\s*\"uid\": 0,", run.Saved);
		}
	}

	// The V-part select window's attribute toggles are one group: attack chosen again after defence
	// takes one tap, and the V-part received is the Attack Core, not the Guard Core (5000002) at
	// level 1.
	[Fact]
	public void PresentBoxVPartTakesTheAttributeChosenLast()
	{
		using (GameRun run = new GameRun())
		{
			string v = GameRun.Root + "/panel_vparts_select";
			run.Play(GameRun.MyPage + "tap " + GameRun.Root + "/panel_my_page/presentboxBtn;wait 10;"
				+ "tap " + Box + "/panel/m_Grid/0006/onClickBtn;wait 1;tap " + Box + "/selectBtn;wait 5;"
				+ "tap " + v + "/toggleAttr_2;tap " + v + "/toggleAttr_4;tap " + v + "/toggleAttr_2;tap " + v + "/toggleEffect_1;wait 1;tap " + v + "/btnRight;wait 10");
			// (the new player's own Attack Core and Guard Core are at levels 1 and 4, of their rows' effects)
			Assert.Matches("\"id\": 5000001,\\s*\"lv\": 1,\\s*\"unit_id\": 0,\\s*\"is_lock\": 0,\\s*\"m_type\": 4", run.Saved);
			Assert.DoesNotMatch("\"id\": 5000002,\\s*\"lv\": 1,", run.Saved);
		}
	}
}
