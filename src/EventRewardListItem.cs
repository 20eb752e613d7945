/*
 * Fills one reward list cell from one of four record kinds, with a Draw overload for each. Three
 * overloads show a point threshold with its unit and the prize, and mark the cell achieved from
 * the caller's flag. The mission overload instead shows the mission topic and takes the achieved
 * state from the mission's own status. Every overload names a prize_type 3 prize from the support
 * base data and any other type through the generic prize name lookup, then loads its icon.
 */
using System;
using UnityEngine;

public class EventRewardListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel textTitle;

	[SerializeField]
	private UILabel textCount;

	[SerializeField]
	private UILabel textCountUnit;

	[SerializeField]
	private UITexture texRewardIcon;

	[SerializeField]
	private GameObject specificIcon;

	[SerializeField]
	private UILabel textReward;

	[SerializeField]
	private UILabel textRewardCount;

	[SerializeField]
	private GameObject rootAchieved;

	[SerializeField]
	private GameObject nullGetPt;

	[SerializeField]
	private GameObject nullAchievement;

	[SerializeField]
	private UILabel textAchievement;

	[SerializeField]
	private GameObject missionAchieved;

	private void Awake()
	{
		// Hidden once on wake; no overload turns it back on.
		specificIcon.SetActive (false);
	}

	public void Draw(SSvTouhaRewardList reward, bool isAchieved)
	{
		this.textTitle.text = Localization.Get("EVENT_COMMON_REWARD_CELL_TOUHA_TITLE");
		this.textCount.text = reward.pt.ToString();
		this.textCountUnit.text = Localization.Get("EVENT_COMMON_REWARD_CELL_TOUHA_POINT_UNIT");

		// The localized template has its [num] placeholder replaced by the prize count, so a count
		// of 5 puts 5 where [num] stood; the gekitai point reward overload writes the bare number
		// instead.
		this.textRewardCount.text = Localization.Get("EVENT_COMMON_REWARD_CELL_REWARD_NUM").Replace("[num]", reward.prize_num.ToString());
		if (reward.prize_type == 3)
		{
			textReward.text = DataContext.GetSupportBaseData(reward.prize_id).name;
		}
		else
		{
			textReward.text = ItemContext.GetPrizeName(reward.prize_type, reward.prize_id);
		}
		ItemContext.LoadTexture(texRewardIcon, reward.prize_type, reward.prize_id);
		this.rootAchieved.SetActive(isAchieved);
	}

	public void Draw(SSvRaidRewardList reward, bool isAchieved)
	{
		this.textTitle.text = Localization.Get("EVENT_COMMON_REWARD_CELL_RAID_TITLE");
		this.textCount.text = reward.pt.ToString();
		this.textCountUnit.text = Localization.Get("EVENT_COMMON_REWARD_CELL_RAID_POINT_UNIT");

		this.textRewardCount.text = Localization.Get("EVENT_COMMON_REWARD_CELL_REWARD_NUM").Replace("[num]", reward.prize_num.ToString());
		if (reward.prize_type == 3)
		{
			textReward.text = DataContext.GetSupportBaseData(reward.prize_id).name;
		}
		else
		{
			textReward.text = ItemContext.GetPrizeName(reward.prize_type, reward.prize_id);
		}
		ItemContext.LoadTexture(texRewardIcon, reward.prize_type, reward.prize_id);
		this.rootAchieved.SetActive(isAchieved);
	}

	public void Draw(SSvGekitaiPointReward reward, bool isAchieved)
	{
		this.textTitle.text = Localization.Get("DEFEAT_REWARD_CELL_TITILE");
		this.textCount.text = reward.pt.ToString();
		this.textCountUnit.text = Localization.Get("DEFEAT_DETAIL_POINT_FORMAT");

		this.textRewardCount.text = reward.prize_num.ToString();
		if (reward.prize_type == 3)
		{
			textReward.text = DataContext.GetSupportBaseData(reward.prize_id).name;
		}
		else
		{
			textReward.text = ItemContext.GetPrizeName(reward.prize_type, reward.prize_id);
		}
		ItemContext.LoadTexture(texRewardIcon, reward.prize_type, reward.prize_id);
		this.rootAchieved.SetActive(isAchieved);
	}

	public void Draw(SSvGekitaiMission mission)
	{
		// Only the first prize pack is shown, so pp must hold at least one entry.
		SSvPrizepack pp = mission.pp[0];

		// Swaps the point block for the achievement block; the other overloads leave both blocks
		// as they are.
		this.nullGetPt.SetActive(false);
		this.nullAchievement.SetActive(true);
		// Any status above zero counts as achieved and lights both the achieved root and the
		// mission marker.
		this.rootAchieved.SetActive(mission.status > 0);

		this.textRewardCount.text = pp.p_num.ToString();
		this.textAchievement.text = mission.topic;
		if (pp.p_type == 3)
		{
			textReward.text = DataContext.GetSupportBaseData(pp.p_id).name;
		}
		else
		{
			textReward.text = ItemContext.GetPrizeName(pp.p_type, pp.p_id);
		}
		ItemContext.LoadTexture(texRewardIcon, pp.p_type, pp.p_id);

		this.missionAchieved.SetActive(mission.status > 0);
	}
}
