/*
 * Card for one ship. It shows the name (looked up in the captain base data by id), the level, move
 * points, move and search values, and a captain icon built from the ship's id and uid. With a
 * click action, a short press hands this card to the caller and a long press opens the captain's
 * detail by uid. Without one, the collider is off and neither fires.
 */
using UnityEngine;

public class MultiShipContainer : MonoBehaviour {
	
	[SerializeField]
	protected LongPressListener clickEvent;
	
	[SerializeField]
	protected UILabel nameLabel;
	
	[SerializeField]
	protected UILabel lvLabel;
	
	[SerializeField]
	protected UILabel movePointLabel;

	[SerializeField]
	protected UILabel moveValueLabel;

	[SerializeField]
	protected UILabel searchValueLabel;

	[SerializeField]
	protected IconBaseManager icon;
	
	private System.Action<MultiShipContainer> btnClickAction;
	private SSvMultiCaptain senkan_data;
	public SSvMultiCaptain SenkanData { get { return senkan_data;} }

	public void SetUp(SSvMultiCaptain ship_data, System.Action<MultiShipContainer> btnClickAction = null)
	{
		this.senkan_data = ship_data;

		SSvCaptainBaseData captBaseData = DataContext.GetCaptainBaseData( ship_data.id, false );
		nameLabel.text = captBaseData.ship_name;
		movePointLabel.text = ship_data.mp.ToString();
		moveValueLabel.text = ship_data.move.ToString();
		searchValueLabel.text = ship_data.search.ToString();
		lvLabel.text = ship_data.lv.ToString();

		var card = new SSvCard ();
		card.bid = ship_data.id;
		card.uniq_id = ship_data.uid;
		card.type = GameDef.CARD_TYPE_CAPTAIN;
		
		if (icon != null) {
			icon.Setup (card);
			icon.DisableTxtSort ();
		}

		var col = clickEvent.GetComponent<BoxCollider> ();

		this.btnClickAction = btnClickAction;
		// Handlers are cleared first, so a card set up again without an action loses those from
		// its previous ship.
		col.enabled = false;
		clickEvent.onShortPress = null;
		clickEvent.onLongPress = null;

		if (btnClickAction != null) {
			col.enabled = true;
			clickEvent.onShortPress = onClickEvent;
			clickEvent.onLongPress = onLongPress;
		}
	}
	
	private void onClickEvent(GameObject btn) {
		if (btnClickAction != null) {
			btnClickAction(this);
		}
	}

	private void onLongPress(GameObject btn) {

		// No detail opens before SetUp has stored a ship.
		if (senkan_data == null) {
			return;
		}

		SeManager.PlaySE(SECommonDef.SELECT, false);
		CardDetailManager.ShowCardDetail(EItemKind.ITEM_KIND_CAPTAIN, senkan_data.uid);
	}
}
