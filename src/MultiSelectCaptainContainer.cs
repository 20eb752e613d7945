using UnityEngine;
using FieldCapData;

/// <summary>
/// A captain row of the multi captain selection window (MultiSelectCaptainWin): the ship row of
/// MultiShipContainer, filled from a captain on the field map. A tap picks the row's index; a long
/// press opens the ship's detail.
/// </summary>
public class MultiSelectCaptainContainer : MultiShipContainer
{
	private int rowIndex;
	private long shipUniqId;
	private System.Action<int> selectAction;

	public void Setup(FieldMapCaptain captain, int index, System.Action<int> selectAction)
	{
		FieldMapCaptainData capData = captain.CapData;
		this.rowIndex = index;
		this.shipUniqId = capData.uniqId;
		this.selectAction = selectAction;

		if (capData.capBaseData != null)
		{
			nameLabel.text = capData.capBaseData.ship_name;
		}

		var card = new SSvCard();
		card.bid = capData.capID;
		card.uniq_id = capData.uniqId;
		card.type = GameDef.CARD_TYPE_CAPTAIN;

		if (icon != null)
		{
			icon.Setup(card);
			icon.DisableTxtSort();
		}

		clickEvent.GetComponent<BoxCollider>().enabled = true;
		clickEvent.onShortPress = OnSelect;
		clickEvent.onLongPress = OnDetail;
	}

	private void OnSelect(GameObject btn)
	{
		if (selectAction != null)
		{
			selectAction(rowIndex);
		}
	}

	private void OnDetail(GameObject btn)
	{
		SeManager.PlaySE(SECommonDef.SELECT, false);
		CardDetailManager.ShowCardDetail(EItemKind.ITEM_KIND_CAPTAIN, shipUniqId);
	}
}
