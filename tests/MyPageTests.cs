using Xunit;

// My page's own buttons and windows, each from a first start that reaches my page.
public class MyPageTests
{
	const string Page = GameRun.Root + "/panel_my_page/";

	// The login bonus in menu mode: the week's stamp card (day 1 pressed, N x 10 CP a day, 100 on
	// the seventh) and the total-days card, from the stamp days the stand-in counted.
	[Fact]
	public void LoginBonusShowsTheStampCards()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + Page + "btnLoginBonus;wait 10;show");
			Assert.Contains("title label=\"LOGIN_BONUS_CONFIRM_TITLE\"", s);
			Assert.Contains("m_stamps_0\n            m_icon texture=\n            m_stamp\n            m_num label=\"×10\"", s);
			Assert.Contains("m_num label=\"×100\"", s);
			Assert.Contains("m_dateMarks_6 label=\"7\"", s);
			Assert.Contains("m_num label=\"×45\"", s);
			Assert.Contains("\"day_continue\": 1", run.Saved);
		}
	}

	// The beginner missions' banner (Home's mission_list: the mtype 4 missions not received): the
	// reached one's tap receives its reward, and the banner moves on to the next.
	[Fact]
	public void BeginnerMissionBannerReceivesItsReward()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "show;tap " + Page + "m_beginnerMissionCtrl/m_missionBtnListener;wait 5;show;tap " + GameRun.Root + "/panel_get_reward/anc_center/null_window/null_button_ok;wait 5;show");
			string[] shows = s.Split("\n.\n");
			Assert.Contains("m_beginnerMissionCtrl\n          m_missionTxtLabel label=\"Beginner: clear 5 story quests\"\n          m_rewardValueLabel label=\"x25\"", shows[0]);
			Assert.Contains("rewardNum label=\"25\"\n        titleLabel label=\"MISSION_STATUS_GET_REWARD_TITLE\"", shows[1]);
			Assert.Contains("m_missionTxtLabel label=\"Beginner: clear 8 story quests\"", shows[2]);
			Assert.Matches("\"missions_received\": \\[[^\\]]*4001", run.Saved);
		}
	}

	// The campaign list: the stand-in's campaign rows, soonest end first; its close button shuts it.
	[Fact]
	public void CampaignListShowsTheCampaignRows()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + Page + "campaignBtn;wait 20;show;tap " + GameRun.Root + "/panel_campaign_list/window/m_BtnClose;wait 5;show");
			int closed = s.LastIndexOf("asset_bundle_manager");
			Assert.Contains("m_labelTitle label=\"Stamina half\"", s);
			Assert.Contains("m_labelEffect label=\"Pickup units appear twice as often\"", s);
			Assert.True(s.IndexOf("label=\"Stamina half\"") < s.IndexOf("label=\"Exp up\"") && s.IndexOf("label=\"Exp up\"") < s.IndexOf("label=\"Gasha pickup\""));
			Assert.DoesNotContain("panel_campaign_list", s.Substring(closed));
			Assert.Contains("\"tutorial_seq\": 13", run.Saved);
		}
	}

	// The scroll banner and the telop from the banner and telop rows: the banners after the first
	// (five, too many to be doubled for the loop), the telops in turn (each scrolls by in 20 s), the badges (a friend
	// gasha draw a 200 friend coins; the presents in the box; the status missions reached); a tap
	// on a banner goes where the banner says (the notice web view) and the stand-in keeps the tap.
	[Fact]
	public void BannerTelopAndBadgeFromTheStandIn()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "show;tap " + GameRun.Root + "/my_page_scroll_banner/grid/0000;wait 10;show;wait 10;show");
			int second = s.LastIndexOf("asset_bundle_manager");
			Assert.Contains("telopMessage label=\"Welcome back, pilot\"", s);
			Assert.Contains("grid\n          0000 texture=\n          0001 texture=\n          0002 texture=\n          0003 texture=\n          0004 texture=\n        scrollPanel", s);
			Assert.Contains("panel_login_news\n          title label=\"MYPAGE_NOTIFICATION\"", s.Substring(second));
			Assert.Contains("telopMessage label=\"Campaigns run this week\"", s);
			Assert.Contains("gashaNotificationInfo\n          obj\n          label label=\"6\"", s);
			Assert.Matches("statusMissionNotificationInfo\n          obj\n          label label=\"[1-9]", s);
			Assert.Matches("\"banner_log\": \\[\\s*2\\s*\\]", run.Saved);
			Assert.Contains("\"11\": 1200", run.Saved);
			int presents = System.Text.RegularExpressions.Regex.Matches(run.Saved, "\"limit_sec\"").Count;
			Assert.True(presents > 1);
			Assert.Contains("presentNotificationInfo\n          obj\n          label label=\"" + presents + "\"", s);
		}
	}

	// The notice button: the notice window (the web view at the notice URL the stand-in gave), and
	// its close button.
	[Fact]
	public void NoticeWindowOpensAndCloses()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + Page + "eventNotification;wait 5;show;tap " + GameRun.Root + "/dialog_panel/panel_login_news/closebtn;wait 3;show");
			int closed = s.LastIndexOf("asset_bundle_manager");
			Assert.Contains("panel_login_news\n          title label=\"MYPAGE_NOTIFICATION\"\n          closebtn\n          uiwebView", s.Substring(0, closed));
			Assert.DoesNotContain("panel_login_news", s.Substring(closed));
			Assert.Contains("\"name\": \"Player1\"", run.Saved);
		}
	}

	// The shown unit of the main party: its pilot, robot and skill names; a swipe across the middle
	// of the screen shows the next unit, the other way back past the first to the last; holding the
	// robot opens the shown unit's card detail.
	[Fact]
	public void SwipeSwitchesTheShownUnitAndHoldOpensItsDetail()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "show;swipe 700 320 450 320;wait 3;show;swipe 450 320 700 320;wait 3;swipe 450 320 700 320;wait 3;show;hold " + Page + "robotBtn 1;wait 5;show");
			string[] shows = s.Split("asset_bundle_manager");
			Assert.Contains("pilotName label=\"Cleo\"", shows[1]);
			Assert.Contains("robotName label=\"Striker\"", shows[1]);
			Assert.Contains("skillName label=\"Beam Saber\"", shows[1]);
			Assert.Contains("robotName label=\"Guard\"", shows[2]);
			Assert.Contains("pilotName label=\"Ben\"", shows[2]);
			Assert.Contains("robotName label=\"Striker Kai\"", shows[3]);
			Assert.DoesNotContain("panel_unit_card_detail_unit", shows[3]);
			Assert.Contains("panel_unit_card_detail_unit", shows[4]);
			Assert.Matches("\"units\": \\[\\s*101,\\s*102,\\s*103", run.Saved);
		}
	}

	// The player's info window: the holdings the stand-in sent (cards, parts, free CP, money, friend
	// coins, fragments against their conversion counts, materials, energy); its close button shuts it.
	[Fact]
	public void PlayerInfoShowsTheHoldings()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + "tap " + Page + "playerInfoBtn;wait 3;show;tap " + GameRun.Root + "/panel_player_info/winBase/m_BtnClose;wait 3;show");
			int closed = s.LastIndexOf("asset_bundle_manager");
			string open = s.Substring(0, closed);
			Assert.Contains("unit label=\"11/100\"", open);
			Assert.Contains("freeCrystal label=\"150\"", open);
			Assert.Contains("gold label=\"50000\"", open);
			Assert.Contains("firendCoin label=\"1200\"", open);
			Assert.Contains("lb_fragment_all label=\"1/10\"", open);
			Assert.Contains("lb_fragment_atacker label=\"3/5\"", open);
			Assert.DoesNotContain("panel_player_info", s.Substring(closed));
			Assert.Matches("\"10\": 50000", run.Saved);
		}
	}

	// The special store: the special_offer rows with the store's prices (the badge counts the two);
	// buying one asks the birthday, then the store answers unpaid: the game shows its "not
	// purchased" result and the player's cp stays.
	[Fact]
	public void SpecialStoreOfferEndsUnpaid()
	{
		using (GameRun run = new GameRun())
		{
			string r = GameRun.Root;
			string s = run.Play(GameRun.MyPage + "show;tap " + Page + "specialStoreBtn;wait 10;show;tap " + r + "/panel_limited_offer_win/scrollPanel/m_Grid/0000/button;wait 5;tap " + r + "/panel_point_age1/anc_center/null_age1/btn_next;wait 3;tap " + r + "/panel_point_age2_confirm/anc_center/null_age2/btn_yes;wait 5;show");
			Assert.Contains("spShopNotificationInfo\n          obj\n          label label=\"2\"", s);
			Assert.Contains("txt_price label=\"480 JPY\"", s);
			Assert.Contains("txt_price label=\"1200 JPY\"", s);
			Assert.Contains("txt_message label=\"PURCHASE_CP_RESULT_FAILED\"", s);
			Assert.Contains("\"iap_offer_id\": 8001", run.Saved);
			Assert.Contains("\"cp_buy\": 0", run.Saved);
			Assert.Contains("\"cp_free\": 150", run.Saved);
		}
	}

	// The device's back key on my page asks to quit the game (the quit question); its no closes the
	// question and the game stays on my page, whose swipe works again; a second back key closes it.
	[Fact]
	public void BackKeyAsksToQuit()
	{
		using (GameRun run = new GameRun())
		{
			string no = GameRun.Root + "/dialog_panel/common_dialog_normal/buttonRightLocator/common_button_red(Clone)";
			string s = run.Play(GameRun.MyPage + "back;wait 3;show;tap " + no + ";wait 3;swipe 700 320 450 320;wait 3;show;back;wait 3;back;wait 3;show");
			string[] shows = s.Split("asset_bundle_manager");
			Assert.Contains("m_caption label=\"TITLE_LABEL_CONFIRM_QUIT_TITLE\"", shows[1]);
			Assert.Contains("m_label label=\"TITLE_LABEL_CONFIRM_NO\"", shows[1]);
			Assert.DoesNotContain("TITLE_LABEL_CONFIRM_QUIT_TITLE", shows[2]);
			Assert.Contains("pilotName label=\"Ben\"", shows[2]);
			Assert.DoesNotContain("TITLE_LABEL_CONFIRM_QUIT_TITLE", shows[3]);
			Assert.Contains("panel_my_page", shows[3]);
		}
	}

	// Back after a leave longer than the login's reboot_tm (an hour), my page asks the reboot
	// question; its one button goes back through the download to the title.
	[Fact]
	public void LongLeaveAsksToReboot()
	{
		using (GameRun run = new GameRun())
		{
			string yes = GameRun.Root + "/dialog_panel/common_dialog_normal/buttonCenterLocator/common_button_green(Clone)";
			string s = run.Play(GameRun.MyPage + "leave 3700;wait 3;show;tap " + yes + ";wait 60;show");
			string[] shows = s.Split("asset_bundle_manager");
			Assert.Contains("m_caption label=\"TITLE_LABEL_CONFIRM_REBOOT_TITLE\"", shows[1]);
			Assert.Contains("m_label label=\"TITLE_LABEL_CONFIRM_YES\"", shows[1]);
			Assert.DoesNotContain("TITLE_LABEL_CONFIRM_REBOOT_TITLE", shows[2]);
			Assert.Contains("panel_title_frame", shows[2]);
		}
	}
}
