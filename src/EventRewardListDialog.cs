/*
 * Draws reward lists for several event types in one dialog. A title method sets the header for its
 * event, and the matching DrawList overload clears the scroll list and starts it at the last
 * reward already within the current points. It then sets ReplaceDelegate to draw each row from its
 * own data. The point overloads also tell each row whether its threshold is reached, while the
 * mission overload passes only the mission.
 */
using System;
using Heaven.Linq;
using UnityEngine;

public class EventRewardListDialog : WindowBase
{
	[SerializeField]
	private UILabel textTitle;

	[SerializeField]
	private UILabel textCount;

	[SerializeField]
	private UILabel textMessage;

	[SerializeField]
	private UILabel textMission;

	[SerializeField]
	private NGUIScrollPanel scrollList;

	private int latestTapIndex = -1;

	public int LatestTapIndex => latestTapIndex;

	public void DrawTouhaTitle(long nowPoint)
	{
		textTitle.text = Localization.Get("EVENT_COMMON_REWARD_WIN_TOUHA_TITLE");
		// A negative point value puts two spaces in place of the [point] token instead of a
		// number.
		textCount.text = Localization.Get("EVENT_COMMON_REWARD_WIN_TOUHA_NOW_POINT").Replace("[point]", (nowPoint >= 0) ? nowPoint.ToString() : "  ");
		textMessage.text = Localization.Get("EVENT_COMMON_REWARD_WIN_TOUHA_EXPLAIN");
	}

	public void DrawList(long nowPoint, SSvTouhaRewardList[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			// The start row is the last reward with pt at or below nowPoint, or the first row when
			// none qualifies. For example, thresholds 100, 200 and 300 with 250 points start at
			// row 1.
			int origin = rewardList.LastIndex((SSvTouhaRewardList a) => a.pt <= nowPoint);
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
					// The second argument is true for rows whose threshold nowPoint has reached.
					component.Draw(rewardList[next], rewardList[next].pt <= nowPoint);
				}
			};
		}
	}

	public void DrawRaidTitle(long nowPoint)
	{
		textTitle.text = Localization.Get("EVENT_COMMON_REWARD_WIN_RAID_TITLE");
		// Negative points are handled the same way as in DrawTouhaTitle.
		textCount.text = Localization.Get("EVENT_COMMON_REWARD_WIN_RAID_NOW_POINT").Replace("[point]", (nowPoint >= 0) ? nowPoint.ToString() : "  ");
		textMessage.text = Localization.Get("EVENT_COMMON_REWARD_WIN_RAID_EXPLAIN");
	}

	public void DrawList(long nowPoint, SSvRaidRewardList[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			int origin = rewardList.LastIndex((SSvRaidRewardList a) => a.pt <= nowPoint);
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
					component.Draw(rewardList[next], rewardList[next].pt <= nowPoint);
				}
			};
		}
	}

	/// <summary>
	/// keys needs at least three entries: the title, the message and the label placed before the
	/// points.
	/// </summary>
	public void DrawDefeatTitle(int nowPoint, string[] keys, int border = -1)
	{
		textTitle.text = Localization.Get(keys[0]);
		// 12345 points show as the label, four spaces, 12,345 and the point suffix.
		textCount.text = Localization.Get(keys[2]) + $"    {nowPoint:#,0}" + Localization.Get("DEFEAT_DETAIL_POINT_FORMAT");
		textMessage.text = Localization.Get(keys[1]);
		// Only a positive border sets and shows the mission line; otherwise it is left as it was.
		if (border > 0)
		{
			textMission.text = string.Format(Localization.Get("DEFEAT_MISSION_MESSAGE"), border);
			textMission.gameObject.SetActive(value: true);
		}
	}

	public void DrawList(long nowPoint, SSvGekitaiPointReward[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			int origin = rewardList.LastIndex((SSvGekitaiPointReward a) => a.pt <= nowPoint);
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
					component.Draw(rewardList[next], rewardList[next].pt <= nowPoint);
				}
			};
		}
	}

	public void DrawList(SSvGekitaiMission[] rewardList)
	{
		scrollList.ClearItem();
		if (rewardList != null && rewardList.Length > 0)
		{
			// Missions start at the last one with a positive status, or at the top when none has
			// one.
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
