/*
 * Fills a defeat-event reward dialog's recycling scroll list, either from rank tiers flattened
 * into header and reward rows or from missions. Each DrawList clears the list, starts loading with
 * a row count and a start row, and sets ReplaceDelegate. That delegate draws the data row matching
 * the index the scroll panel asks for.
 */
using System;
using System.Collections.Generic;
using Heaven.Linq;
using UnityEngine;

public class DefeatRewardListDialog : WindowBase
{
	[SerializeField]
	private UILabel textTitle;

	[SerializeField]
	private UILabel textMessage;

	[SerializeField]
	private UILabel textMission;

	[SerializeField]
	private NGUIScrollPanel scrollList;

	private int latestTapIndex = -1;

	public int LatestTapIndex => latestTapIndex;

	/// <summary>
	/// keys needs at least two entries: keys[0] is the title key and keys[1] the message key.
	/// </summary>
	public void DrawDefeatTitle(int nowPoint, string[] keys, int border = -1)
	{
		textTitle.text = Localization.Get(keys[0]);
		textMessage.text = Localization.Get(keys[1]);
		// The mission line is set and shown only for a positive border; otherwise it keeps its
		// previous state.
		if (border > 0)
		{
			textMission.text = string.Format(Localization.Get("DEFEAT_MISSION_MESSAGE"), border);
			textMission.gameObject.SetActive(value: true);
		}
	}

	private List<DefeatRewardListItem.Data> createList(SSvGekitaiBattleResultRank[] rewardList)
	{
		string[] rankKeys = new string[16]
		{
			"DEFEAT_REWARD_RANK_NONE", "DEFEAT_REWARD_RANK_D", "DEFEAT_REWARD_RANK_DD", "DEFEAT_REWARD_RANK_DDD", "DEFEAT_REWARD_RANK_C", "DEFEAT_REWARD_RANK_CC", "DEFEAT_REWARD_RANK_CCC", "DEFEAT_REWARD_RANK_B", "DEFEAT_REWARD_RANK_BB", "DEFEAT_REWARD_RANK_BBB",
			"DEFEAT_REWARD_RANK_A", "DEFEAT_REWARD_RANK_AA", "DEFEAT_REWARD_RANK_AAA", "DEFEAT_REWARD_RANK_S", "DEFEAT_REWARD_RANK_SS", "DEFEAT_REWARD_RANK_SSS"
		};
		List<DefeatRewardListItem.Data> list = new List<DefeatRewardListItem.Data>();
		string rankFormat = Localization.Get("DEFEAT_REWARD_RANK");
		string pointFormat = Localization.Get("DEFEAT_REWARD_POINT");
		// Each tier adds one header row followed by one row per reward, so two tiers with three
		// rewards each make eight rows.
		foreach (SSvGekitaiBattleResultRank rank in rewardList)
		{
			int rankIndex = rank.result_rank;
			// Out-of-range ranks clamp to the ends of the table; for example, 20 becomes 15, the
			// top entry.
			if (rankIndex < 0)
			{
				rankIndex = 0;
			}
			else if (rankIndex >= rankKeys.Length)
			{
				rankIndex = rankKeys.Length - 1;
			}
			string rankName = Localization.Get(rankKeys[rankIndex]);
			// The top entry gets an empty upper bound, so its point range shows no upper value.
			string upperBorder = ((rankIndex == rankKeys.Length - 1) ? string.Empty : rank.border_upper.ToString());
			list.Add(new DefeatRewardListItem.Data(string.Format(rankFormat, rankName), string.Format(pointFormat, rank.border_lower, upperBorder)));
			foreach (SSvGekitaiBattleReward reward in rank.reward_detail_list)
			{
				list.Add(new DefeatRewardListItem.Data(reward));
			}
		}
		return list;
	}

	public void DrawList(SSvGekitaiBattleResultRank[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			// Rank lists always start scrolled to the top.
			int origin = 0;
			List<DefeatRewardListItem.Data> itemList = createList(rewardList);
			scrollList.StartLoad(itemList.Count, origin);
			// itemList is captured, so rows keep reading this call's list until the next DrawList
			// replaces the delegate.
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				DefeatRewardListItem component = obj.GetComponent<DefeatRewardListItem>();
				if ((bool)component)
				{
					component.Draw(itemList[next]);
				}
			};
		}
	}

	public void DrawList(SSvGekitaiMission[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			// Starts at the last mission with a positive status, or at the top when none has one.
			int origin = rewardList.LastIndex((SSvGekitaiMission a) => a.status > 0);
			if (origin < 0)
			{
				origin = 0;
			}
			scrollList.StartLoad(rewardList.Length, origin);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				EventRewardListItem component = obj.GetComponent<EventRewardListItem>();
				if ((bool)component)
				{
					component.Draw(rewardList[next]);
				}
			};
		}
	}
}
