/*
 * Caches the server responses for the touha and raid events and their ranking reward lists, and
 * exposes the event loaded most recently through PickupUnit, WebURL, BadgeNum, ChipNum and
 * BannerList. Each Request method reuses its cached response while that response holds res == 0,
 * and otherwise sends a request through the shared connector. The two event requests also set
 * latestEventInfo and rebuild the banner list for that event type. The public getters compare
 * latestEventInfo by reference against respTouha and respRaid to choose which private getter
 * answers, so callers should complete RequestGameTouhaEvent or RequestGameRaidEvent before reading
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EventDetailData : MonoBehaviour
{
	ConnectBase connector				= new ConnectBase();

	GameTouhaEventResponse respTouha	= null;
	GameTouhaRankingRewardInfoResponse respTouhaReward = null;
	GameRaidEventResponse respRaid		= null;
	GameRaidRankingRewardInfoResponse respRaidReward = null;
	/// <summary>
	/// Points at respTouha or respRaid, whichever event request last succeeded or was served from
	/// cache, and the public getters compare it by reference. While it and respTouha are both null
	/// they compare equal, so before any request the touha branch answers with 0 or null.
	/// </summary>
	ServerWebResponse latestEventInfo = null;

	/// <summary>
	/// ResetBannerList replaces this list as a whole, and BannerList hands out a copied array, so
	/// callers never hold this list itself.
	/// </summary>
	List<SSvBannerBaseData> bannerList = new List<SSvBannerBaseData>(8);

	public SSvBannerBaseData[] BannerList
	{
		get
		{
			return	bannerList.ToArray();
		}
	}
	public int PickupUnit
	{
		get
		{
			if( latestEventInfo == respTouha )
				return PickupUnitTouha;
			else if( latestEventInfo == respRaid )
				return PickupUnitRaid;
			return	0;
		}
	}
	public string WebURL
	{
		get
		{
			if( latestEventInfo == respTouha )
				return WebURLTouha;
			else if( latestEventInfo == respRaid )
				return WebURLRaid;
			return	null;
		}
	}
	public int BadgeNum
	{
		get
		{
			if( latestEventInfo == respTouha )
				return BadgeNumTouha;
			else if( latestEventInfo == respRaid )
				return BadgeNumRaid;
			return	0;
		}
	}
	public int ChipNum
	{
		get
		{
			if( latestEventInfo == respTouha )
				return ChipNumTouha;
			else if( latestEventInfo == respRaid )
				return ChipNumRaid;
			return	0;
		}
	}

	/// <summary>
	/// Each touha and raid getter below yields its field only when its response exists and reports
	/// res == 0, and falls back to 0 or null otherwise.
	/// </summary>
	int PickupUnitTouha
	{
		get
		{
			if( respTouha != null && respTouha.res == 0 )
			{
				return	respTouha.pickup_unit_id;
			}
			return	0;
		}
	}
	string WebURLTouha
	{
		get
		{
			if( respTouha != null && respTouha.res == 0 )
			{
				return	respTouha.url_touha;
			}
			return	null;
		}
	}
	int BadgeNumTouha
	{
		get
		{
			if( respTouha != null && respTouha.res == 0 )
			{
				return	respTouha.touha_g_cnt;
			}
			return	0;
		}
	}
	int ChipNumTouha
	{
		get
		{
			if( respTouha != null && respTouha.res == 0 )
			{
				return	respTouha.touha_chip_cnt;
			}
			return	0;
		}
	}

	int PickupUnitRaid
	{
		get
		{
			if( respRaid != null && respRaid.res == 0 )
			{
				return	respRaid.pickup_unit_id;
			}
			return	0;
		}
	}
	string WebURLRaid
	{
		get
		{
			if( respRaid != null && respRaid.res == 0 )
			{
				return	respRaid.url_raid;
			}
			return	null;
		}
	}
	int BadgeNumRaid
	{
		get
		{
			if( respRaid != null && respRaid.res == 0 )
			{
				return	respRaid.raid_g_cnt;
			}
			return	0;
		}
	}
	int ChipNumRaid
	{
		get
		{
			if( respRaid != null && respRaid.res == 0 )
			{
				return	respRaid.raid_chip_cnt;
			}
			return	0;
		}
	}

	public void AbortRequest()
	{
		connector.Abort();
	}

	public void RequestGameTouhaEvent(Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		// A missing response, or one with a nonzero res, is fetched again; otherwise the cached
		// one is replayed. When a request fails, the cache, latestEventInfo and the banners stay
		// as they were. With a cached response and no callback nothing runs, so latestEventInfo is
		// not switched to touha.
		if( respTouha == null || respTouha.res != 0 )
		{
			connector.Request(GameTouhaEventRequest.Create(),
								(bool success, ServerWebResponse resp) =>									// 成功時実行
				{
					if( success )
					{
						respTouha = resp as GameTouhaEventResponse;
						latestEventInfo = respTouha;
						ResetBannerList((int)SSvBannerBaseData.DispType.GAME_TOUHA);
					}
					if( dlgt != null ) dlgt(success, resp);
				}, true, errorHandler);
		}
		else if( dlgt != null )
		{
			latestEventInfo = respTouha;
			ResetBannerList((int)SSvBannerBaseData.DispType.GAME_TOUHA);
			dlgt(true, respTouha);
		}
	}

	public void RequestGameTouhaEventReward(Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		if( respTouhaReward == null || respTouhaReward.res != 0 )
		{
			connector.Request(GameTouhaRankingRewardInfoRequest.Create(),
								(bool success, ServerWebResponse resp) =>									// 成功時実行
								{
									if( success )
									{
										respTouhaReward = resp as GameTouhaRankingRewardInfoResponse;
										// Sorts the reward rows by pt in ascending order, so pt
										// values 300, 100, 200 come out as 100, 200, 300; a cached
										// response keeps that order on later calls.
										Array.Sort(respTouhaReward.list, (SSvTouhaRewardList a, SSvTouhaRewardList b) => { return a.pt - b.pt; });
									}
									if( dlgt != null ) dlgt(success, resp);
								}, true, errorHandler);
		}
		else if( dlgt != null )
		{
			dlgt(true, respTouhaReward);
		}
	}

	public void RequestGameRaidEvent(Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		if( respRaid == null || respRaid.res != 0 )
		{
			connector.Request(GameRaidEventRequest.Create(),
				(bool success, ServerWebResponse resp) =>										// 成功時実行
			{
				if (success)
				{
					respRaid = resp as GameRaidEventResponse;
					latestEventInfo = respRaid;
					ResetBannerList((int)SSvBannerBaseData.DispType.GAME_RAIDBOSS);
				}
				if (dlgt != null) dlgt(success, resp);
			}, true, errorHandler);
		}
		else if( dlgt != null )
		{
			latestEventInfo = respRaid;
			ResetBannerList((int)SSvBannerBaseData.DispType.GAME_RAIDBOSS);
			dlgt(true, respRaid);
		}
	}

	public void RequestGameRaidEventReward(Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		if (respRaidReward == null || respRaidReward.res != 0)
		{
			connector.Request(GameRaidRankingRewardInfoRequest.Create(),
								(bool success, ServerWebResponse resp) =>									// 成功時実行
								{
									if (success)
									{
										respRaidReward = resp as GameRaidRankingRewardInfoResponse;
										Array.Sort(respRaidReward.list, (SSvRaidRewardList a, SSvRaidRewardList b) => { return a.pt - b.pt; });
									}
									if (dlgt != null) dlgt(success, resp);
								}, true, errorHandler);
		}
		else if( dlgt != null )
		{
			dlgt(true, respRaidReward);
		}
	}

	void OnDestroy()
	{
		connector.Abort();
	}

	void ResetBannerList(int bannerDispType)
	{
		//ローカル値使用時は一旦初期化
		bannerList.Clear();
		bannerList = DataContext.GetBannerData(bannerDispType, true);
	}
}
