// The game server's stand-in: the calls of my page's own buttons and windows (the MYPAGE group), and
// the login stamp card that the login and the login bonus scene (menu mode) show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public static class MyPage
{
	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/CampaignGetList.do":
			return CampaignGetList();
		case "game/BannerLog.do":
			// GameBannerLogResponse: the tap on a banner (its id) is kept with the player
			int banner;
			if (!int.TryParse(GameCalls.Field(form, "id"), out banner))
			{
				return GameCalls.Error("no banner id");
			}
			player.banner_log.Add(banner);
			players.Save();
			return GameCalls.Ok();
		case "sns/SNSAuthCheck.do":
			// SnsSNSAuthCheckResponse: the Twitter link's sign-in service stand-in signs no one in,
			// so the account is not linked
			Dictionary<string, object> check = GameCalls.Ok();
			check["succes_flg"] = 0;
			return check;
		case "sns/SNSAuth.do":
			// SnsSNSAuthResponse: the sign-in page of the link, for this account (the web view
			// stand-in draws nothing, and the link is never made)
			Dictionary<string, object> auth = GameCalls.Ok();
			auth["auth_url"] = "http://api.example/sns/SNSAuthCallback.do?account=" + player.account_id;
			return auth;
		}
		return null;
	}

	// A campaign row's end: it runs from the start of today for its days.
	private static long CampaignEnd(JsonElement row)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return now - now % 86400 + row.GetProperty("days").GetInt32() * 86400L;
	}

	// The campaign rows running now.
	private static IEnumerable<JsonElement> RunningCampaigns()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return BaseData.Table("campaign").Where(row => CampaignEnd(row) > now);
	}

	// The running campaigns as the quest lists and Home carry them (SSvCampaignList; end_ms is the
	// end in seconds, as the game reads it): mission selection marks a quest of the row's type
	// (qtype) and story (sid, 0 every story) with it.
	public static List<object> Campaigns()
	{
		return RunningCampaigns().Select(row => (object)new Dictionary<string, object>
		{
			{ "cid", BaseData.Int(row, "id") }, { "qtype", BaseData.Int(row, "qtype") }, { "name", row.GetProperty("name").GetString() },
			{ "end", DateTimeOffset.FromUnixTimeSeconds(CampaignEnd(row)).ToString("yyyy-MM-dd HH:mm:ss") }, { "end_ms", CampaignEnd(row) },
			{ "sid", BaseData.Int(row, "sid") }, { "param", row.GetProperty("param").GetDouble() }, { "ctype", BaseData.Int(row, "ctype") },
		}).ToList();
	}

	// The factor of the running campaign of the kind ctype (CampaignDef: 3 a quest's stamina, 4 the
	// player's exp) for a quest row, by its type and story_id; 1 where none runs.
	public static double CampaignParam(int ctype, JsonElement quest)
	{
		JsonElement row = RunningCampaigns().FirstOrDefault(c => BaseData.Int(c, "ctype") == ctype && BaseData.Int(c, "qtype") == BaseData.Int(quest, "type")
			&& (BaseData.Int(c, "sid") == 0 || BaseData.Int(c, "sid") == BaseData.Int(quest, "story_id")));
		return row.ValueKind == JsonValueKind.Object ? row.GetProperty("param").GetDouble() : 1;
	}

	// GameCampaignGetListResponse: the running campaigns of the campaign table (its rows also carry
	// the list's detail, the days a campaign runs from today and the scene its button moves to, tran).
	private static Dictionary<string, object> CampaignGetList()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		long today = now - now % 86400;
		List<object> list = new List<object>();
		foreach (JsonElement row in RunningCampaigns())
		{
			long end = CampaignEnd(row);
			list.Add(new Dictionary<string, object>
			{
				{ "g_id", row.GetProperty("id").GetInt32() },
				{ "name", row.GetProperty("name").GetString() },
				{ "detail", row.GetProperty("detail").GetString() },
				{ "start_ts", today },
				{ "end_ts", end },
				{ "end_remain_ts", end },
				{ "tran", row.GetProperty("tran").GetInt32() },
				{ "image", string.Empty },
			});
		}
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["c_list"] = list;
		return reply;
	}

	// The special store's offers (Home's offer, SSvCpProductDataOffer) from the special_offer rows:
	// each on sale for its hours from the start of the day (time: the seconds left) with its remaining
	// purchases.
	public static List<object> SpecialOffers(Player player)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		long today = now - now % 86400;
		List<object> offers = new List<object>();
		foreach (JsonElement row in BaseData.Table("special_offer"))
		{
			offers.Add(new Dictionary<string, object>
			{
				{ "offer_id", row.GetProperty("offer_id").GetInt64() },
				{ "product_id", row.GetProperty("product_id").GetString() },
				{ "price", row.GetProperty("price").GetInt32() },
				{ "add_cp_buy", row.GetProperty("add_cp_buy").GetInt32() },
				{ "add_cp_free", row.GetProperty("add_cp_free").GetInt32() },
				{ "image", row.GetProperty("image").GetString() },
				{ "pp", row.GetProperty("pp") },
				{ "time", today + row.GetProperty("hours").GetInt32() * 3600L - now },
				{ "remain", row.GetProperty("remain").GetInt32() },
				{ "name", row.GetProperty("name").GetString() },
			});
		}
		return offers;
	}

	// The premium pack state of my page and the launcher (p_icon: 0 not on sale, 1 ended, 2 on sale;
	// the state the status missions' premium tab reads) and the seconds to its end (p_time): the
	// packs of the premium_offer rows are on sale to the end of the month, or the player's bought
	// pack runs to its end (premium_end).
	public static void PremiumPack(Player player, Dictionary<string, object> reply)
	{
		bool onSale = BaseData.Table("premium_offer").Any();
		long now = GameCalls.Now();
		DateTime today = DateTime.UtcNow;
		long saleEnd = new DateTimeOffset(today.Year, today.Month, 1, 0, 0, 0, TimeSpan.Zero).AddMonths(1).ToUnixTimeSeconds();
		reply["p_icon"] = onSale ? 2 : 0;
		reply["p_time"] = onSale ? (player.premium_end > now ? player.premium_end : saleEnd) - now : 0;
	}

	// The status mission badge of my page (Home's m_flg): the status missions reached and not yet
	// received, as the quests group's mission list gives them (status 1).
	public static int StatusMissionBadge(Player player, Players players)
	{
		Dictionary<string, object> missions = Quests.Call("game/UserMissionList.do", player, new Dictionary<string, string>(), players);
		int reached = 0;
		foreach (Dictionary<string, object> mission in (IEnumerable<Dictionary<string, object>>)missions["list"])
		{
			// the beginner missions (mtype 4) count not, as StatusMissionWindow counts none
			reached += (int)mission["status"] == 1 && (int)mission["mtype"] != 4 ? 1 : 0;
		}
		return reached;
	}

	// The gasha badge of my page (Home's g_cnt): the friend gasha draws the player's friend coins
	// (ItemDef.COIN_NORMAL) pay for, one a 200 coins, the step MyPageController.UpdateGashaBadge
	// counts by.
	public const int FriendCoin = 11;

	public static int GashaBadge(Player player)
	{
		return Items.Count(player, FriendCoin) / 200;
	}

	// The login stamp card (SSvLoginStamp's keys): a week of days in a row, day N paying N x 10 CP
	// and the last day 100 CP (the card's big prize, medama); the stamp of the player's current day
	// in the week is pressed; every fifth login in total pays 5 CP a milestone.
	public const int StampWeek = 7;

	public static void StampCard(Player player, Dictionary<string, object> stamp)
	{
		int day = player.day_continue < 1 ? 0 : (player.day_continue - 1) % StampWeek + 1;
		object[] detail = new object[StampWeek];
		for (int d = 1; d <= StampWeek; d++)
		{
			bool big = d == StampWeek;
			detail[d - 1] = new Dictionary<string, object>
			{
				{ "id", d }, { "day", d }, { "medama", big ? 1 : 0 }, { "navi_id", 0 },
				{ "msg_today", string.Empty }, { "msg_tomorrow", string.Empty }, { "msg_next", string.Empty },
				{ "pp", new object[] { Prize(d, big ? BigPrize : d * 10) } },
				{ "cue_sheet", string.Empty }, { "voice", string.Empty },
			};
		}
		object[] total = new object[9];
		for (int i = 0; i < total.Length; i++)
		{
			int at = (i + 1) * 5;
			total[i] = new Dictionary<string, object>
			{
				{ "day", at }, { "navi_id", 0 }, { "msg", string.Empty },
				{ "pp", new object[] { Prize(100 + at, at) } },
				{ "cue_sheet", string.Empty }, { "voice", string.Empty },
			};
		}
		stamp["continue_stamp_day"] = day;
		stamp["continue_stamp_image"] = "login_stamp";
		stamp["continue_stamp_detail"] = detail;
		stamp["stamp_total"] = total;
		stamp["daily_pp"] = new object[0];
		// the big prize, and the days left until it (0 on its day)
		stamp["mdm_day"] = StampWeek - Math.Max(day, 1);
		stamp["mdm_pty"] = CpPrize;
		stamp["mdm_pid"] = 0;
		stamp["mdm_pnm"] = BigPrize;
	}

	// a prize pack of CP (GameDef.PRIZE_TYPE_CP)
	private const int CpPrize = 7;
	private const int BigPrize = 100;

	private static Dictionary<string, object> Prize(int id, int num)
	{
		return new Dictionary<string, object> { { "id", id }, { "idx", 0 }, { "p_type", CpPrize }, { "p_id", 0 }, { "p_num", num }, { "name", string.Empty } };
	}
}
