using UnityEngine;

/// <summary>
/// One treasure box reward on a multi battle result: the prize's icon and amount.
/// </summary>
public class MultiResultItemView : MonoBehaviour
{
	[SerializeField]
	private RewardIcon rewardIcon;

	[SerializeField]
	private UILabel nameLabel;

	public void Setup(SSvBoxRewardPrize boxPrize)
	{
		if (boxPrize == null || boxPrize.prize == null)
		{
			return;
		}
		SSvRewardPrize prize = boxPrize.prize;
		if (rewardIcon != null)
		{
			rewardIcon.SetTexture(prize.prize_type, prize.prize_id);
			rewardIcon.SetNumber(prize.prize_num);
		}
		if (nameLabel != null)
		{
			nameLabel.text = prize.msg_title;
		}
	}
}
