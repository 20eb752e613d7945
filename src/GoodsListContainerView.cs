/*
 * Renders one row of the shop list and passes taps on it back to a callback. Setup copies an
 * SSvShopList entry into the name, description, count, price, badge, icon, remaining-count and
 * end-time widgets, and stores the entry and callback. Start wires the button so that a tap sends
 * this view and the stored entry to that callback. Awake hides the remaining-time and
 * remaining-count objects, and Setup shows them again only when the entry has a purchase limit or
 * an end time. Setup can run more than once on the same row, because each call replaces the stored
 * entry and callback and resets the optional parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoodsListContainerView : MonoBehaviour
{
	public Action<GoodsListContainerView, SSvShopList> onClickAction;

	[SerializeField]
	private UISprite status;					// ステータス

	[SerializeField]
	private GameObject remainingTimeObj;
	[SerializeField]
	private UILabel remainingTime;				// 残り時間

	[SerializeField]
	private GameObject remainingNumObj;			// 残り個数オブジェクト
	[SerializeField]
	private UILabel remainingNum;				// 残り個数
	[SerializeField]
	private UISprite remainingSpr;				// 個数Spr

	[SerializeField]
	private UILabel crystalNum;					// クリスタル

	[SerializeField]
	private UILabel itemDetail;					// アイテムの説明

	[SerializeField]
	private UITexture itemTex;					// アイテムのイメージ

	[SerializeField]
	private UILabel itemName;					// アイテム名

	[SerializeField]
	private UILabel itemNum;					// 個数

	[SerializeField]
	private GameObject buyIconHint;				// 購入ボタン内CP購入表示

	public UIEventListener onClickBtn;			// ボタン（このスクリプトの着いてるオブジェクト）
	/// <summary>
	/// Maps shopData.label to a badge sprite name. Setup hides the badge for any label that is not
	/// listed here, such as 0 or 6.
	/// </summary>
	readonly Dictionary<int, string> ItemLabelDir = new Dictionary<int, string>() {
		{ 3, "store_label_txt_01" },			// HOT
		{ 4, "store_label_txt_02" },			// 数量限定
		{ 1, "store_label_txt_03" },			// New
		{ 2, "store_label_txt_04" },			// おすすめ
		{ 5, "shop_event_badge" },				// イベントアイコン
	};

	private SSvShopList shopData;				// アイテム情報

	/// <summary>
	/// 購入可能回数テキスト、背景セット
	/// </summary>
	/// <value>The set remaining number.</value>
	public int SetRemainingNum {
		// This property is write-only. A value of 0 switches to the red background and wraps the
		// number in NGUI colour tags so it draws red. Any other value uses the normal sprite and
		// plain text.
		set {
			// 0回になった場合色合いを変更
			if( value == 0 ) {
				remainingSpr.spriteName = "shop_remnant_red";
				remainingNum.text = string.Format( "[ff0000]{0}[-]", value );
			} else {
				remainingSpr.spriteName = "shop_remnant";
				remainingNum.text = value.ToString();
			}
		}
	}

	void Awake ()
	{
	    // 残り時間、残り個数非表示
		remainingTimeObj.SetActive(false);			
		remainingNumObj.SetActive(false);
	}

	/// <summary>
	/// The handler reads shopData and onClickAction at tap time, so it uses the latest values
	/// whether Setup runs before or after Start. A tap with no callback does nothing.
	/// </summary>
	void Start ()
	{
		// ShopOnClick
		onClickBtn.onClick = ( GameObject self ) => {
			if( onClickAction != null )
			{ 
				onClickAction(this, shopData);
			}
		};
	}
		
	/// <summary>
	/// The list controller calls this from its ReplaceDelegate each time the scroll panel binds
	/// this row to a list index. If onClick is left null, taps on the row do nothing.
	/// </summary>
	public void Setup(SSvShopList shopData, Action<GoodsListContainerView, SSvShopList> onClick = null)
	{
		this.shopData = shopData;
		this.onClickAction = onClick;
		
		// アイテム名
		this.itemName.text = shopData.name;

		// アイテム説明
		this.itemDetail.text = shopData.msg;

		// 個数
		this.itemNum.text = shopData.num.ToString();

		// ステータス
		if( ItemLabelDir.ContainsKey( shopData.label ) ) {
			this.status.gameObject.SetActive(true);
			this.status.spriteName = ItemLabelDir[ shopData.label ];
			this.status.MakePixelPerfect();
		}else{
			this.status.gameObject.SetActive(false);
		}

		// Icon
		TextureLoader.SetBasename( itemTex, TextureUtil.Path.SHOP_ICON, shopData.img );

		// 残り時間、残り個数
		if( shopData.limit > 0 ) {
			// The count shown is limit minus bought. For example, a limit of 5 with 2 bought shows
			// 3, and reaching 0 turns the count red through SetRemainingNum.
			this.remainingNumObj.gameObject.SetActive(true);
			this.SetRemainingNum = shopData.limit - shopData.bought;
		} else { // 個数の制限がない場合は非表示
			this.remainingNumObj.gameObject.SetActive(false);
		}
		
		// CP
		this.crystalNum.text = shopData.price.ToString();

		// A null or empty end string hides the countdown. Otherwise the raw end string is passed
		// as the first argument of the localized SHOP_BUY_END_TIME format.
		if( string.IsNullOrEmpty( shopData.end ) ){
			this.remainingTimeObj.SetActive(false);
		} else {
			remainingTime.text = string.Format( Localization.Get("SHOP_BUY_END_TIME"), shopData.end );
			this.remainingTimeObj.SetActive(true);
		}

		// CP購入表示
		this.buyIconHint.gameObject.SetActive( shopData.is_buy == 1 );
	}
		
}
