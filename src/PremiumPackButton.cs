using UnityEngine;

/// <summary>
/// PremiumPackButton.
/// </summary>
public class PremiumPackButton : MonoBehaviour 
{
	/// <summary>
	/// ButtonのTextureリソース.
	/// </summary>
	[SerializeField]
	private UITexture		texButton				= null;
	/// <summary>
	/// ボタン.
	/// </summary>
	[SerializeField]
	private UIEventListener	button					= null;
	/// <summary>
	/// ボタンのウィジェットスイッチ.
	/// </summary>
	[SerializeField]
	private NGUIWidgetSwitch	buttonSwitch		= null;
	/// <summary>
	/// 詳細ボタン.
	/// </summary>
	[SerializeField]
	private UIEventListener	buttonDetail		= null;
	/// <summary>
	/// プレミアムパック特典購入バナー.
	/// </summary>
	[SerializeField]
	private GameObject		rootPurchaseBonus	= null;
	/// <summary>
	/// プレミアムパック特典購入バナー残り時間.
	/// </summary>
	[SerializeField]
	private LimitTimeCounter limitBonusPurchase	= null;
	/// <summary>
	/// ボーナス購入数.
	/// </summary>
	[SerializeField]
	private UILabel			txtBonusNum			= null;
	/// <summary>
	/// 値段テキスト.
	/// </summary>
	[SerializeField]
	private UILabel			txtPurchasePrice	= null;

	/// <summary>
	/// パック子パック登場切り替わり時間.
	/// </summary>
	private long endTime = 0;

	/// <summary>
	/// 切り替わる為の終了時間の有無.
	/// </summary>
	private bool isEndTime = false;

#region public プロパティ====================================================================================================	
	/// <summary>
	/// Button.
	/// </summary>
	public UIEventListener Button { get { return button;  } }
	/// <summary>
	/// Button詳細.
	/// </summary>
	public UIEventListener ButtonDetail { get { return buttonDetail;  } }
	/// <summary>
	/// Texture.
	/// </summary>
	public UITexture Texture { get { return texButton; } }
	/// <summary>
	/// 値段テキスト.
	/// </summary>
	public string Price { set { txtPurchasePrice.text = value; } }
	/// <summary>
	/// バナー更新.
	/// </summary>
	public long LimitBonusPurchase
	{
		set
		{
			// value is in seconds, compared against TimeManager.CurrentTime, while the counter
			// takes milliseconds, hence the factor of 1000. A deadline already past hides the
			// banner at once.
			rootPurchaseBonus.SetActive( TimeManager.CurrentTime < value );
			limitBonusPurchase.SetTimeByDeadend( value*1000, () => { rootPurchaseBonus.SetActive( false ); } );
		}
	}
	/// <summary>
	/// ボーナス購入数.
	/// </summary>
	public int BonusNum { set { if( txtBonusNum != null ) { txtBonusNum.text = value.ToString(); } } }
#endregion //public プロパティ================================================================================================
	
#region public メソッド======================================================================================================

//------------------------
	/// <summary>
	/// Awake.
	/// </summary>
//------------------------
	private void Awake()
	{
		// 初回登場まで非表示
		rootPurchaseBonus.SetActive( false );
		limitBonusPurchase.SetTimeFormatter( string.Empty, "00", "00", "00" );
		limitBonusPurchase.SetTimeDisplayFormat(
			Localization.Get( "PREMIUM_PACK_PURCHASE_FORMAT_MORE_THAN_A_DAY" ),
			Localization.Get( "PREMIUM_PACK_PURCHASE_FORMAT_MORE_THAN_AN_HOUR" ),
			Localization.Get( "PREMIUM_PACK_PURCHASE_FORMAT_LESS_THAN_AN_HOUR" )
		);
	}

	//-------------------------------
	/// <summary>
	/// Update.
	/// </summary>
	//-------------------------------
	private void Update()
	{
		// キャンペーンが有効時のみカウント処理
		if( isEndTime )
		{
			// 残り時間計算
			long leftTime = endTime - TimeManager.CurrentTime;

			// The button hides once the end time passes and shows again if a later endTime is set.
			if( leftTime < 0 ) {
				// NGUIWidgetSwitch
				buttonSwitch.SetActive( false, false );
			} else {
				// NGUIWidgetSwitch
				buttonSwitch.SetActive( true, false );
			}
		}
	}

	/// <summary>
	/// 終了時間を設定する
	/// </summary>
	/// <param name="end_time_sec">パック入れ替わり時間</param>
	public void SetEndTime(long end_time_sec)
	{
		endTime = end_time_sec;

		// Reset first, so a later call with 0 stops the countdown. The button keeps whatever state
		// it was last given.
		isEndTime = false;
		// 入れ替わり無し
		if(endTime == 0) { return;}

		isEndTime = true;
	}
#endregion //public メソッド=================================================================================================
}
