/*
 * Drives a shop offer button. SetMark picks one of two badge sprites and sets its label for the
 * offer's mark type. SetEndTime stores the deadline and shows or hides the countdown sprite. While
 * that sprite is active, Update recomputes the time left every frame, writes a localized
 * hour/minute/second text, and turns the button off through the widget switch once the deadline
 * has passed. endTime is in the same seconds unit as TimeManager.CurrentTime and is shared by
 * SetEndTime and Update, and Awake hides the each-count badge until SetMark chooses it.
 */
using UnityEngine;

/// <summary>
/// LimitedOffer button.
/// </summary>
public class LimitedOfferButton : MonoBehaviour 
{
	/// <summary>
	/// Mark type.
	/// </summary>
	public enum MarkType
	{
		/// <summary>
		/// None, and any value SetMark's switch does not list, leaves both badges hidden.
		/// </summary>
		None = 0,
		/// <summary>
		/// LimitedCount and DailyCount are the only marks whose label shows the count passed to
		/// SetMark; the other marks set just a sprite and an empty label.
		/// </summary>
		LimitedCount,		// 限定マーク（購入回数） 購入回数
		DailyCount,			// なめくじマーク（一日) 購入可能数
		LimitedTimeOffer,	// 期間限定マーク
		FirstPressLimited,	// 初回限定マーク
		OnceADay,			// 御触れ書き（一日1回）
		OnceAMonth			// 御触れ書き（一月1回）
	}

	/// <summary>
	/// ButtonのTextureリソース.
	/// </summary>
	[SerializeField]
	private UITexture	texButton			= null;
	/// <summary>
	/// ボタン.
	/// </summary>
	[SerializeField]
	private UIEventListener button			= null;
	/// <summary>
	/// ボタンのウィジェットスイッチ.
	/// </summary>
	[SerializeField]
	private NGUIWidgetSwitch	buttonSwitch= null;
	
	/// <summary>
	/// なめくじ装飾スプライト.
	/// </summary>
	[SerializeField]
	private UISprite	sprEachCount	    = null;
	/// <summary>
	/// なめくじ文字列.
	/// </summary>
	[SerializeField]
	private UILabel	txtEachCount	    	= null;
	/// <summary>
	/// 個数限定マークスプライト.
	/// </summary>
	[SerializeField]
	private UISprite	sprLimitedCount	    = null;
	/// <summary>
	/// 個数限定マーク文字列.
	/// </summary>
	[SerializeField]
	private UILabel	txtLimitedCount	    	= null;	
	
	/// <summary>
	/// 残り時間の表示スプライト.
	/// </summary>
	[SerializeField]
	private UISprite sprRemainTime				= null;
	/// <summary>
	/// 終了時間の文字表示部分.
	/// </summary>
	[SerializeField]
	private UILabel	txtRemainTime				= null;
	
	/// <summary>
	/// LimitTimeCounterリソース.
	/// </summary>
	[SerializeField]
	private LimitTimeCounter timeCounter		= null;

	/// <summary>
	/// オファーの売り切れ時間.
	/// </summary>
	private long endTime						= 0;

#region public プロパティ====================================================================================================	
	/// <summary>
	/// Button.
	/// </summary>
	public UIEventListener	Button		{ get { return button;  } }
	/// <summary>
	/// Texture.
	/// </summary>
	public UITexture		Texture		{ get { return texButton; } }
#endregion //public プロパティ================================================================================================
	
#region public メソッド======================================================================================================

//------------------------
	/// <summary>
	/// Awake.
	/// </summary>
//------------------------
	private void Awake()
	{
	    // 写真付いていないスプライトは最初非表示
        sprEachCount.gameObject.SetActive( false );
	}


	//---------------------
	/// <summary>Update this instance.</summary>
	//---------------------
	void Update()
	{
		// 終了時間の表示部分が表示されていれば毎フレーム終了時間を計算
		if( sprRemainTime != null && this.sprRemainTime.gameObject.activeSelf ){
			// Only the time-up branch leaves this default in place, so an expired offer's label
			// reads 00:00 while the button is switched off.
			string timeFormat = "00:00"; // デフォルトは00:00
			
			// Seconds left, for example endTime 10000 and current time 6270 give 3730.
			long leftTime = this.endTime - TimeManager.CurrentTime;
			// 残り時間計算
			long sec = leftTime % 60;
		    // Tracing 3730: sec is 10, zettoSec is 62, min is 2 and hour is 1, so the over-hour
		    // format is used. Hours are not folded into days, so 90000 seconds gives hour 25.
		    long zettoSec = leftTime / 60;
			long min = zettoSec % 60;
			long hour = zettoSec/60;
			// なお、残り0秒以下になったら表示しない
			if( leftTime < 0 ) {
				// NGUIWidgetSwitch
				this.buttonSwitch.SetActive( false, false );				
			} else if( hour > 0 ) {
				// Switching on again every frame while time remains re-enables the button if
				// SetEndTime later moved the deadline forward.
				this.buttonSwitch.SetActive( true, false );
				// Both formats receive hour, minute and second as arguments 0, 1 and 2.
				timeFormat = string.Format( Localization.Get("PURCHASE_CP_OFFER_REMAIN_FORMAT_OVER_HOUR"), hour, min, sec );
			} else {
				// Under an hour, hour is 0 but is still passed, so both format strings share one
				// argument order.
				this.buttonSwitch.SetActive( true, false );
				// NGUIWidgetSwitch
				timeFormat = string.Format( Localization.Get("PURCHASE_CP_OFFER_REMAIN_FORMAT_UNDER_HOUR"), hour, min, sec );
			}
			// 残り時間の反映
			if( this.txtRemainTime ){
				this.txtRemainTime.text = timeFormat;
			}
		}
	}
	
	//---------------------
	/// <summary>終了時間を設定する.</summary>
	//---------------------
	public void SetEndTime( long end_time_sec )
	{
		// 終了時間を表示
		this.endTime = end_time_sec;
		// An end time of 0 means no deadline: the countdown sprite is hidden so Update skips the
		// timer, and the button switch is left in whatever state it had.
		if( this.endTime == 0 ){
			// 0だったらそのまま
			if( this.sprRemainTime ){
				this.sprRemainTime.gameObject.SetActive( false );
			}
		} else {
			if( this.sprRemainTime ){
				// Showing this sprite is what makes Update start counting down each frame.
				this.sprRemainTime.gameObject.SetActive( true );			
			}
			// NGUIWidgetSwitch
			this.buttonSwitch.SetActive( true, false );
		}
	}
	/// <summary>
	/// マークを設定する.
	/// </summary>
	/// <param name="mark_type">Mark type.</param>
	/// <param name="count">残り(買える)回数.</param>
	public void SetMark( MarkType mark_type, int count )
	{
		// 表示ウィジェットとスプライト名、テキストを初期化
		UISprite markSprite = null;
		UILabel markText = null;
		// Both badges are hidden first, so a reused button ends up showing only the badge for the
		// new mark type.
		this.sprLimitedCount.gameObject.SetActive( false );
		this.sprEachCount.gameObject.SetActive( false );
		string markSpriteName = string.Empty;
		string markTextString = string.Empty;

		// The limited-count sprite serves LimitedCount, LimitedTimeOffer and FirstPressLimited;
		// the each-count sprite serves DailyCount, OnceADay and OnceAMonth.
		switch( mark_type ) {
		case MarkType.LimitedCount: // "限定（残り○○個)"
			markSprite = this.sprLimitedCount;
			markText = this.txtLimitedCount;
			markSpriteName = "store_textlabel_plate_01";
			// count fills argument 0 of the localized text.
			markTextString = string.Format(Localization.Get("PURCHASE_CP_OFFER_COUNT_LIMITED"), count );
			break;
		case MarkType.DailyCount: // なめくじマーク （○○個)
			markSprite = this.sprEachCount;
			markText = this.txtEachCount;
			markSpriteName = "store_textlabel_plate_02";
			markTextString = string.Format(Localization.Get("PURCHASE_CP_OFFER_COUNT_REMAIN"), count );
			break;
		case MarkType.LimitedTimeOffer: // 期間限定
			markSprite = this.sprLimitedCount;
			markText = this.txtLimitedCount;
			// markTextString stays empty here, so the label is cleared and any count text left
			// from an earlier mark is removed.
			markSpriteName = "store_label_txt_03";
			// 文言無し
			break;
		case MarkType.FirstPressLimited: // 初回限定
			markSprite = this.sprLimitedCount;
			markText = this.txtLimitedCount;
			markSpriteName = "store_label_txt_04";
			// 文言無し
			break;
		case MarkType.OnceADay: // 御触れ書き（一日1回）
			markSprite = this.sprEachCount;
			markText = this.txtEachCount;
			markSpriteName = "store_label_txt_02";
			// 文言無し
			break;
		case MarkType.OnceAMonth: // 御触れ書き（一月1回）
			markSprite = this.sprEachCount;
			markText = this.txtEachCount;
			markSpriteName = "store_label_txt_01";
			// 文言無し
			break;
		default:
			break;
		}
		// For None or an unlisted value markSprite stays null, so both badges remain hidden.
		if( markSprite != null ) {
			markSprite.gameObject.SetActive( true );
			markSprite.spriteName = markSpriteName;
		}
		if( markText != null ) {
			markText.text = markTextString;
		}
	}
	
#endregion //public メソッド=================================================================================================

}
