/*
 * Shows one lineup entry, which may be a unit, a reinforcement card or an item, with its name,
 * count and feature icons, and opens a detail view on a long press. Init stores the values and
 * calls SetupData once. Awake routes press state and drag deltas from the listener, and Update
 * times the press against IconBaseManager.LongPressTime before calling ShowCardDetail.
 */
using UnityEngine;

public class GashaLineUpUnitContainer : MonoBehaviour
{
    /// <summary>
    /// Compared with the squared length of each single drag event, so 4 px of movement in one step
    /// cancels the press.
    /// </summary>
    public const float DragDeltaSqr = 16.0f; // 移動量調査用（閾値4px*4px）
    
	[SerializeField]private UITexture 				unitTex;
	[SerializeField]private UILabel 				unitName;
	[SerializeField]private UILabel 				itemNum;
	[SerializeField]private GameObject 				lateBloomer;
	[SerializeField]private GameObject 				live2dIcon;
	[SerializeField]private GameObject 				specificIcon;
	[SerializeField]private GameObject 				voiceIcon;
	[SerializeField]private UIEventListener			clickPress;
    
    // ユニット
    private int bid;
	// カテゴリタイプ
	private int cardType;
	// ユニット名
	private string cardName;
	private bool isLateBloomer;
	private bool isLive2D;
	private bool isVoice;
	private bool isSpecific;
	// 押されているかどうか
	private bool isPressed;
	// 長押し用時間
	private float pressTime;
	// 紐づく枚数
	private int cnt;
	
	private void Awake()
	{
		// Press and release only set the flag; Update measures how long it has been held.
		clickPress.onPress = (self, isPressed) =>
		{
			this.isPressed = isPressed;
		};
        clickPress.onDrag = OnLongPressCancle;
	}

	private void Update()
	{
		if(isPressed)
		{
			pressTime += Time.deltaTime;
			if(pressTime >= IconBaseManager.LongPressTime)
			{
				// Resetting both fields before opening the detail makes it open once per held
				// press.
				pressTime = 0;
				isPressed = false;
				ShowCardDetail();
			}
		}
		else
		{
			// A release or a cancel restarts the timer, so short taps never add up.
			pressTime = 0;
		}
	}
	
	/// <summary>
	/// cnt defaults to 0, which hides the count label. Returns itself so a caller can chain setup
	/// onto creation.
	/// </summary>
	public GashaLineUpUnitContainer Init( int baseID, int cardType, string cardName, bool isLateBloomer ,bool isLive2D,bool isSpecific , bool isVoice , int cnt = 0 )
	{
		bid = baseID;
		this.cardType = cardType;
		this.cardName = cardName;
		this.isLateBloomer = isLateBloomer;
		this.isLive2D = isLive2D;
		this.isSpecific = isSpecific;
		this.isVoice = isVoice;
		this.cnt = cnt;

		SetupData();
		return this;
	}

	private void SetupData()
	{
		unitName.text = cardName;
		// For example, cnt 5 fills the localized GASHA_LINEUP_ITEM_UNIT pattern with 5. The label
		// is hidden when cnt is 0 or less.
		string text = Localization.Get( "GASHA_LINEUP_ITEM_UNIT" );
		itemNum.text = string.Format(text, cnt);
		itemNum.gameObject.SetActive( cnt > 0 );
		// Feature icons are shown or hidden outright rather than dimmed.
		lateBloomer.gameObject.SetActive( isLateBloomer );
		live2dIcon.gameObject.SetActive( isLive2D );
		specificIcon.gameObject.SetActive( isSpecific );
		voiceIcon.gameObject.SetActive( isVoice );
		IconBaseManager.SetEffect(unitTex.transform, bid, true, true);
		// The card type picks the icon folder. A type other than these three leaves the texture as
		// it was.
		switch( cardType )
		{
			case ServerDataDefine.REQUEST_CARD_DEF.REQUEST_TYPE_CARD:
				
				TextureLoader.SetID(this.unitTex, TextureUtil.Path.UNIT_ICON, this.bid);
				break;
			case ServerDataDefine.REQUEST_CARD_DEF.REQUEST_TYPE_REINFORCE_CARD:
				
				TextureLoader.SetID(this.unitTex, TextureUtil.Path.REINFORCE_ICON, this.bid);
				break;
			case ServerDataDefine.REQUEST_CARD_DEF.REQUEST_TYPE_ITEM:
				
				TextureLoader.SetID(this.unitTex, TextureUtil.Path.ITEM_ICON, this.bid);
				break;
		}
	}

	private void ShowCardDetail()
	{
		SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );

		// Items open the item window instead of the card detail. Launcher opening is disabled
		// first and turned back on by the second callback; the first callback closes the topmost
		// dialog.
		if( this.cardType == ServerDataDefine.REQUEST_CARD_DEF.REQUEST_TYPE_ITEM )
		{
			Launcher.Manager.SetOpenEnable( false );
			ChooseItemDetailWin.OpenItemWin( this.bid, this.cnt, Localization.Get( "ITEM_WIN_BUTTON" ), () =>
				    {
						CommonDialog.ClosePeekDialog( false );
				    } , () =>
				    {
						Launcher.Manager.SetOpenEnable( true );
				    }, false);
		}
		else
		{
			CardDetailManager.ShowCardMaxDetail(this.cardType, this.bid);
		}
	}
    /// <summary>
    /// ドラッグの移動量を取得し 閾値を超えていたら 長押しをキャンセルする
    /// </summary>
    private void OnLongPressCancle(GameObject self, Vector2 delta)
    {
        // For example, a step of (3, 3) gives 18 > 16 and cancels the press, while (2, 3) gives 13
        // and does not.
        if(delta.sqrMagnitude > DragDeltaSqr)
        {
            pressTime = 0;
            isPressed = false;
        }
    }
}
