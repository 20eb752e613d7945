using UnityEngine;

/// <summary>
/// Title of a skill chain (cross) bonus shown over the skill cut-in: the title sprite named by
/// CutinManager for the chain count, and the damage rate of the chain when one is given.
/// </summary>
public class CutinChainInfo : MonoBehaviour
{
	[SerializeField]
	private UISprite titleSprite;

	[SerializeField]
	private UILabel rateLabel;

	/// <summary>
	/// Shows the title; a negative rate shows no rate.
	/// </summary>
	public void Show(string infoName, float rate)
	{
		gameObject.SetActive(true);
		if (titleSprite != null)
		{
			titleSprite.spriteName = infoName;
		}
		if (rateLabel != null)
		{
			rateLabel.gameObject.SetActive(rate >= 0f);
			if (rate >= 0f)
			{
				rateLabel.text = string.Format("x{0:0.0#}", rate);
			}
		}
	}
}
