/*
 * Drives the event detail screen. SetInit fills the unit panel, the button captions, the chip icon
 * and the banner slider for a touha, raid or korin event, and taps are turned into ACTION values
 * sent through OnViewAction. Button handlers are wired in Start, while banner callbacks are wired
 * in SetInit. The notification badge shows only while the slider rests on the first banner whose
 * action type is ITEM_SHOP and the badge count is above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDetailView : MonoBehaviour
{
    /// <summary>
    /// INVALID marks a tap that matched no button, and it is never forwarded.
    /// </summary>
    public enum ACTION
    {
        INVALID,
        BACK,
        TAP_WEB_DETAIL,
        TAP_RANKING,
        TAP_REWARD_LIST,
        TAP_CHANGE_TRADER,
        TAP_BANNER,
    }

    public enum TYPE
    {
        INVALID,
        TOUHA,
        RAID,
        KORIN,
    }

    public delegate void EventViewAction(ACTION action);
    public EventViewAction OnViewAction = null;

	[SerializeField] ObjectTransformer					uiRoot				= null;
	[SerializeField] ObjectTransformer					uiRoot2				= null;

	[SerializeField] IconBaseMixedUnit					iconBase			= null;

	[SerializeField] UIEventListener					btn1					= null;
	[SerializeField] UIEventListener					btn2					= null;
	[SerializeField] UIEventListener					btn3					= null;
	[SerializeField] UIEventListener					btn4					= null;
	[SerializeField] UILabel							textBtn2				= null;
	[SerializeField] UILabel							textBtn4				= null;
	[SerializeField] UILabel							textBtn4_chipnum		= null;
	[SerializeField] UITexture							iconChipBtn4			= null;

	[SerializeField] GameObject							rootBanner				= null;

	[SerializeField]
	BannerSlideController							ctrlBanner          = null;

	[SerializeField] NotificationContext.BadgeInfo		badgeNum				= null;
	int													badge_num				= 0;
	/// <summary>
	/// Index of the first ITEM_SHOP banner, or -1 when there is none, in which case OnChangedBanner
	/// never shows the badge.
	/// </summary>
	int													badgeDispIndex			= -1;

	/// <summary>
	/// Slider index of the last tapped banner, set before TAP_BANNER is raised so the handler can
	/// read it; SetInit resets it to -1.
	/// </summary>
	public int LatestTapBanner { get; private set; }

	public void SetInit(TYPE type, int unit_id, SSvBannerBaseData[] bannerList, int badge_num, int chipNum)						// 初期化(args:対象ユニットID)
	{
		LatestTapBanner = -1;

		badgeDispIndex = -1;
		if( bannerList != null )
		{
			for( int i = 0; i < bannerList.Length; i ++ )
			{
				if( bannerList[i].action_type == (int)SSvBannerBaseData.ActionType.ITEM_SHOP )
				{
					badgeDispIndex = i;
					break;
				}
			}
		}
		this.badge_num = badge_num;

		iconBase.Init( unit_id, -1, -1, 0, 0, false, null, false, false, 0, false );	// 3Dモデル開始
		iconBase.InitPanelBG( new Action(DelegateBackUnitDetail) );						// 詳細ウィンドウのダイアログ用透明ボタンを初期化
		iconBase.OpenDetailWindow( true );												// ユニット情報をウィンドウに表示

		//左部、右部スライドイン処理
		uiRoot.TransformToTarget_cb(false);
		uiRoot2.TransformToTarget_cb(false);

		// No case handles KORIN, so for that type the two captions keep whatever text they held
		// before.
		switch (type)
		{
		case TYPE.TOUHA:
			textBtn2.text = Localization.Get("EVENT_DETAIL_BTN_POINT");
			textBtn4.text = Localization.Get("EVENT_DETAIL_BTN_TOUHA_CHIP_TRADER");
			break;

		case TYPE.RAID:
			textBtn2.text = Localization.Get("EVENT_DETAIL_BTN_DEFEAT");
			textBtn4.text = Localization.Get("EVENT_DETAIL_BTN_RAID_CHIP_TRADER");
			break;
		}
		textBtn4_chipnum.text = string.Format(Localization.Get("EVENT_DETAIL_BTN_CHIP_NUM"), chipNum);

		if (type == TYPE.KORIN)
		{
			// 輪投げイベントの場合、ボタン類を全部隠す
			btn2.gameObject.SetActive(false);
			btn3.gameObject.SetActive(false);
			// btn4 may be unassigned, so every use of it is guarded.
			if (btn4)
			{
				btn4.gameObject.SetActive(false);
			}
		}
		else if (type == TYPE.RAID)
		{
			btn2.gameObject.SetActive(true);
			btn3.gameObject.SetActive(true);
			if (btn4)
			{
				btn4.gameObject.SetActive(true);
			}

			TextureLoader.SetID(iconChipBtn4, TextureUtil.Path.ITEM_ICON, (int)StaticData.PickupIndex.CHIP_R, null, false);
		}
		else
		{
			btn2.gameObject.SetActive(true);
			btn3.gameObject.SetActive(true);
			if (btn4)
			{
				btn4.gameObject.SetActive(true);
			}

			// Touha and any other type that is neither raid nor korin show the CHIP icon, while
			// raid shows CHIP_R.
			TextureLoader.SetID(iconChipBtn4, TextureUtil.Path.ITEM_ICON, (int)StaticData.PickupIndex.CHIP, null, false);
		}

		if( bannerList != null && bannerList.Length > 0 )
		{
			rootBanner.SetActive(true);
			List<string> bannerFilenames = new List<string>();
			for( int i = 0; i < bannerList.Length; i ++ )
			{
				bannerFilenames.Add( bannerList[i].image );
			}
            ctrlBanner.SetImageList(bannerFilenames, TextureUtil.Path.BANNER, 4f);
            ctrlBanner.onTapBanner = OnTapBanner;
            ctrlBanner.m_onImageBannerChanged = OnChangedBanner;
            // Called once by hand for slide 0 so the badge state matches the first banner before
            // the slider reports any change.
            OnChangedBanner(0);
        }
		else
		{
			rootBanner.SetActive(false);
		}
	}

	public void SetEnable( bool bl )
	{
	}

	#region MONO_BEHAVIOUR

	void Awake()					
	{
		// Moves the unit icon one screen width left and one screen height down in local space,
		// which puts it out of view.
		iconBase.transform.SetLocalPositionX(-Screen.width);
		iconBase.transform.SetLocalPositionY(-Screen.height);
	}

	void Start()					
	{
		btn1.onClick = OnTapButton;
		btn2.onClick = OnTapButton;
		btn3.onClick = OnTapButton;
		if( btn4 )
		{
			btn4.onClick = OnTapButton;
		}

		uiRoot.SetPosToDefault_cb();
		uiRoot2.SetPosToDefault_cb();
	}
	#endregion

	
	void DelegateBackUnitDetail()
	{
		if( OnViewAction != null )
		{
			OnViewAction(ACTION.BACK);
		}
	}
	
	void OnTapButton( GameObject obj )
	{
		ACTION action = ACTION.INVALID;
		if( obj == btn1.gameObject )
		{
			// 【公式HPへのリンク】
			action = ACTION.TAP_WEB_DETAIL;
		}
		else if( obj == btn2.gameObject )
		{
			// 【報酬割合の詳細】
			action = ACTION.TAP_REWARD_LIST;
		}
		else if( obj == btn3.gameObject )
		{
			// 【イベントポイントランキング表示】
			action = ACTION.TAP_RANKING;
		}
		else if( btn4 != null && obj == btn4.gameObject )
		{
			// 【交換屋さん】
			action = ACTION.TAP_CHANGE_TRADER;
		}

		if( action != ACTION.INVALID && OnViewAction != null )
		{
			OnViewAction.Invoke(action);
		}
	}

	void OnTapBanner(int selected)
	{
		LatestTapBanner = selected;
		if( OnViewAction != null )
		{
			OnViewAction(ACTION.TAP_BANNER);
		}
	}

	void OnChangedBanner(int selected)
	{
		// For example, with banners [other, ITEM_SHOP] and badge_num 3, badgeDispIndex is 1: slide
		// 1 shows 3, and slide 0 clears the badge to 0.
		if( selected == badgeDispIndex && badge_num > 0 )
		{
			NotificationContext.SetBadgeNum(badgeNum, badge_num);
		}
		else
		{
			NotificationContext.SetBadgeNum(badgeNum, 0);
		}
	}
}
