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

	public void DrawDefeatTitle(int nowPoint, string[] keys, int border = -1)
	{
		textTitle.text = Localization.Get(keys[0]);
		textMessage.text = Localization.Get(keys[1]);
		if (border > 0)
		{
			textMission.text = string.Format(Localization.Get("DEFEAT_MISSION_MESSAGE"), border);
			textMission.gameObject.SetActive(value: true);
		}
	}

	private List<DefeatRewardListItem.Data> createList(SSvGekitaiBattleResultRank[] rewardList)
	{
		// The index is result_rank; out-of-range values are clamped to the first or last entry.
		string[] array = new string[16]
		{
			"DEFEAT_REWARD_RANK_NONE", "DEFEAT_REWARD_RANK_D", "DEFEAT_REWARD_RANK_DD", "DEFEAT_REWARD_RANK_DDD", "DEFEAT_REWARD_RANK_C", "DEFEAT_REWARD_RANK_CC", "DEFEAT_REWARD_RANK_CCC", "DEFEAT_REWARD_RANK_B", "DEFEAT_REWARD_RANK_BB", "DEFEAT_REWARD_RANK_BBB",
			"DEFEAT_REWARD_RANK_A", "DEFEAT_REWARD_RANK_AA", "DEFEAT_REWARD_RANK_AAA", "DEFEAT_REWARD_RANK_S", "DEFEAT_REWARD_RANK_SS", "DEFEAT_REWARD_RANK_SSS"
		};
		List<DefeatRewardListItem.Data> list = new List<DefeatRewardListItem.Data>();
		string format = Localization.Get("DEFEAT_REWARD_RANK");
		string format2 = Localization.Get("DEFEAT_REWARD_POINT");
		SSvGekitaiBattleResultRank[] array2 = rewardList;
		foreach (SSvGekitaiBattleResultRank sSvGekitaiBattleResultRank in array2)
		{
			int num = sSvGekitaiBattleResultRank.result_rank;
			if (num < 0)
			{
				num = 0;
			}
			else if (num >= array.Length)
			{
				num = array.Length - 1;
			}
			string text = Localization.Get(array[num]);
			// The top rank shows no upper border, as in "lower-" with an empty second argument.
			string text2 = ((num == array.Length - 1) ? string.Empty : sSvGekitaiBattleResultRank.border_upper.ToString());
			// Each rank contributes a header row followed by one row per reward, so the row count
			// is larger than rewardList.Length.
			list.Add(new DefeatRewardListItem.Data(string.Format(format, text), string.Format(format2, sSvGekitaiBattleResultRank.border_lower, text2)));
			SSvGekitaiBattleReward[] reward_detail_list = sSvGekitaiBattleResultRank.reward_detail_list;
			foreach (SSvGekitaiBattleReward value in reward_detail_list)
			{
				list.Add(new DefeatRewardListItem.Data(value));
			}
		}
		return list;
	}

	public void DrawList(SSvGekitaiBattleResultRank[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			// The rank list always opens at the top.
			int origin = 0;
			List<DefeatRewardListItem.Data> itemList = createList(rewardList);
			scrollList.StartLoad(itemList.Count, origin);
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
