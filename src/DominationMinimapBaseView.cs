/*
 * Sets up one clickable base on the minimap. InitializeMap attaches the caller's click callback
 * and loads the reward icon, shrinking item-like rewards. It also shows the clear mark for status
 * 1 and writes the 1-based map number.
 */
using UnityEngine;

public class DominationMinimapBaseView : MonoBehaviour
{
	private enum BaseSize { Small, Large };
	[SerializeField]
	private BaseSize baseSize;
	[SerializeField]
	private UIEventListener btn;
	[SerializeField]
	private UITexture texRewardIcon;
	[SerializeField]
	private UILabel txtNumber;
	[SerializeField]
	private UISprite sprClear;
	
	private void Awake()
	{
	}
	
	private void Start()
	{
	}

	/// <summary>
	/// Every widget is optional. onClick is assigned rather than added, so calling this again
	/// replaces the old handler. Example: MapIndex 0 displays "1", and item-like prizes are scaled
	/// to 0.65.
	/// </summary>
	public void InitializeMap(DominationDatamodel.ChallengeQuest quest, System.Action onClickBtn)
	{
		if (this.btn) {
			this.btn.onClick = (GameObject go) => {
				if (onClickBtn != null) {
					onClickBtn();
				}
			};
		}

		if (this.texRewardIcon) {
			this.texRewardIcon.enabled = true;
			ItemContext.LoadTexture(this.texRewardIcon, quest.PrizeType, quest.PrizeId);
			float scale = 1.0f;
			switch (quest.PrizeType)
			{
			case (int)ItemContext.ArticleType.Item:
			case (int)ItemContext.ArticleType.Exchange_Item:
			case (int)ItemContext.ArticleType.Ep_Material:
			case (int)ItemContext.ArticleType.Cp_Item:
			case (int)ItemContext.ArticleType.Pilot_Chip:
				scale = 0.65f;
				break;
			}
			this.texRewardIcon.transform.localScale = new Vector3(scale, scale, 1.0f);
		}
		if (this.sprClear) {
			this.sprClear.enabled = quest.Status == 1;
		}
		if (this.txtNumber) {
			this.txtNumber.text = (quest.MapIndex + 1).ToString();
		}
	}
}
