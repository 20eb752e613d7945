/*
 * Holds a reply with boss_id, raid_rank, reward arrays, coin and pt reward objects, not_friend
 * entries, raid and chain boss info, and parses it by stepping the helper's enumerator with
 * exceptions sent to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidRecordResponse : ServerWebResponse
{
	public GameRaidRecordResponse()
	{
		this.boss_id = 0L;
		this.raid_rank = 0;
		// The three arrays start null while the four nested objects start as fresh instances; coin
		// and pt are distinct SSvRaidRewardCommon objects.
		this.reward = null;
		this.coin = new SSvRaidRewardCommon();
		this.pt = new SSvRaidRewardCommon();
		this.not_friend = null;
		this.raid_info = new SSvRaidInfo();
		this.chain_boss_info = new SSvRaidBossInfo();
		this.reward_rare = null;
		this.__type = "GameRaidRecord";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_GameRaidRecordResponse(dictionary, this);
		for (;;)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch (Exception exception)
			{
				base.SetException(exception);
				break;
			}
			yield return enumerator;
		}
		yield break;
	}

	public long boss_id;

	public int raid_rank;

	public SSvRaidRewardList[] reward;

	public SSvRaidRewardCommon coin;

	public SSvRaidRewardCommon pt;

	public SSvRaidNotFriend[] not_friend;

	public SSvRaidInfo raid_info;

	public SSvRaidBossInfo chain_boss_info;

	public SSvRaidRewardRare[] reward_rare;
}
