// The game server's stand-in: the EVENTS group's calls. One running event of each kind (the touha
// event and the raid event), with made-up rows here: the pickup unit (a unit row's id), the event's web
// page and the point rewards; the player's points and chips of each are kept with the player.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Events
{
	public const int StartPoints = 1200;
	public const int StartChips = 15;
	public const int TouhaPickupUnit = 10000003;
	public const int RaidPickupUnit = 10000005;

	// the point rewards of an event: points reached -> prize (prize_type 1: item row, 2: unit row)
	private static readonly int[][] TouhaRewards =
	{
		new[] { 500, 1, 1, 3 },
		new[] { 1000, 1, 2, 2 },
		new[] { 3000, 1, 7, 1 },
		new[] { 10000, 2, 10000003, 1 },
	};
	private static readonly int[][] RaidRewards =
	{
		new[] { 800, 1, 1, 2 },
		new[] { 2000, 1, 9, 5 },
		new[] { 5000, 2, 10000005, 1 },
	};

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/TouhaEvent.do":
		{
			// GameTouhaEventResponse: the event's page, its pickup unit and the player's badges and chips
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["url_touha"] = "http://api.example/event/touha/";
			reply["pickup_unit_id"] = TouhaPickupUnit;
			reply["touha_g_cnt"] = Reached(TouhaRewards, player.touha_pt);
			reply["touha_chip_cnt"] = player.touha_chip;
			return reply;
		}
		case "game/RaidEvent.do":
		{
			Dictionary<string, object> reply = GameCalls.Ok();
			reply["url_raid"] = "http://api.example/event/raid/";
			reply["pickup_unit_id"] = RaidPickupUnit;
			reply["raid_g_cnt"] = Reached(RaidRewards, player.raid_pt);
			reply["raid_chip_cnt"] = player.raid_chip;
			return reply;
		}
		case "game/TouhaRankingRewardInfo.do":
			// GameTouhaRankingRewardInfoResponse: the player's points and the point rewards
			return Rewards(player.touha_pt, TouhaRewards);
		case "game/RaidRankingRewardInfo.do":
			return Rewards(player.raid_pt, RaidRewards);
		}
		return null;
	}

	// how many of the rewards the points have reached
	private static int Reached(int[][] rewards, int pt)
	{
		return rewards.Count(r => r[0] <= pt);
	}

	private static Dictionary<string, object> Rewards(int pt, int[][] rewards)
	{
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["pt"] = pt;
		reply["list"] = rewards.Select(r => new Dictionary<string, object>
		{
			{ "pt", r[0] }, { "prize_type", r[1] }, { "prize_id", r[2] }, { "prize_num", r[3] },
			{ "vparts_name", string.Empty }, { "vparts_rarity", 0 }, { "vparts_equip", 0 },
		}).ToList();
		return reply;
	}
}
