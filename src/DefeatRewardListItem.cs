/*
 * Draws one row of the defeat reward list from a Data entry that is either a heading or a reward.
 * The string constructor makes a heading with rank and point text and no reward, while the reward
 * constructor leaves rank and point null. Draw chooses the heading or reward layout by whether
 * reward is null.
 */
using UnityEngine;

public class DefeatRewardListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel textRank;

	[SerializeField]
	private UILabel textPoint;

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
	private GameObject nullTitle;

	[SerializeField]
	private GameObject nullReward;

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
		// Hidden once on wake; Draw never shows it again.
		specificIcon.SetActive (false);
	}

	public class Data
	{
		public string rank;
		public string point;
		public SSvGekitaiBattleReward reward;

		public Data(string r, string p)
		{
			this.rank = r;
			this.point = p;
			this.reward = null;
		}

		public Data(SSvGekitaiBattleReward r)
		{
			this.reward = r;
		}
	}

	public void Draw(Data data)
	{
		if (data.reward == null)
		{
			this.nullTitle.SetActive(true);
			this.nullReward.SetActive(false);

			this.textRank.text = data.rank;
			this.textPoint.text = data.point;
		} else {
			this.nullTitle.SetActive(false);
			this.nullReward.SetActive(true);

			SSvGekitaiBattleReward reward = data.reward;
			this.textRewardCount.text = reward.prize_num.ToString();
			// prize_type 3 takes its name from the support base data; every other type uses the
			// generic prize name lookup.
			if (reward.prize_type == 3)
			{
				textReward.text = DataContext.GetSupportBaseData(reward.prize_id).name;
			}
			else
			{
				textReward.text = ItemContext.GetPrizeName(reward.prize_type, reward.prize_id);
			}
			ItemContext.LoadTexture(texRewardIcon, reward.prize_type, reward.prize_id);
		}
	}
}
