/*
 * Fills one reward row from a prize entry: the required points with a "pt" suffix, the prize name
 * and count via ItemContext, the prize icon texture, and a received stamp whose visibility the
 * caller decides.
 */
using UnityEngine;

/// <summary>
/// 報酬リストの1項目
/// </summary>
public class MultiRewardContainer : MonoBehaviour
{
	/// <summary>ポイントラベル</summary>
	[SerializeField]
	private UILabel point = null;

	/// <summary>アイテムテクスチャ</summary>
	[SerializeField]
	private UITexture icon = null;

	/// <summary>アイテム名称ラベル</summary>
	[SerializeField]
	private UILabel itemName = null;

	/// <summary>アイテム個数ラベル</summary>
	[SerializeField]
	private UILabel itemNum = null;

	/// <summary>受け取り済みマーク</summary>
	[SerializeField]
	private GameObject stamp = null;

	/// <summary>
	/// 1項目のセットアップ
	/// </summary>
	public void Setup(SSvPointRewardPrize info, bool dispStamp)
	{
		point.text = string.Format("{0}pt", info.pt);
		itemName.text = ItemContext.GetPrizeName(info.prize.prize_type, info.prize.prize_id, false);
		itemNum.text = info.prize.prize_num.ToString();

		ItemContext.LoadTexture(icon, info.prize.prize_type, info.prize.prize_id);

		// The stamp is set on every call, so a recycled row never keeps the previous entry's
		// stamp.
		stamp.SetActive(dispStamp);
	}
}
