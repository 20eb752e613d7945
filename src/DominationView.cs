/*
 * Top screen view for the domination mode. Awake builds the menu bar and wires the back, home,
 * ticket, lineup and mode buttons to report through OnAction with an ACTION value. The handlers
 * read OnAction at click time, so the owner can assign it after Awake. Write-only properties push
 * text and values into the profile, plate and ticket widgets. SetButtonLabel switches the mode
 * button's sprite and label icons and loads the first banner for the matching type, hiding the
 * banner when no data exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// メインのクラス
/// </summary>
public class DominationView : MonoBehaviour
{
	public enum ACTION
	{
		Invalid = 0,
		Back,
		Mypage,

		ClickBuyTicket,		// クリック時のアクション
		ClickLineup,		// クリック時のアクション
		ClickChangeBattleMode,		// クリック時のアクション

		ClickBanner,	// クリック時のアクション
	}

	// ここ以外修正しない
	public delegate void OnActionDelegate(ACTION act);
	/// <summary>
	/// Each handler checks it when clicked and drops the action while it is unset.
	/// </summary>
	public OnActionDelegate OnAction;



	
	// GENERAL LOBBYのスマホとか古いデバイスとかだと
	// アウトゲーム上部のタイトルテキストが一時的に見切れるので、
	// 暫定対応。
	[SerializeField]
	private ObjectGroupTransformer groupTransformer = null;
	#region serialize

	// 上部タイトルバー
	[SerializeField]
	private Transform posMenuBar = null;

	// CAMPAIGN
	[System.Serializable]
	private struct CampaignPlate
	{
		public GameObject root;
		public UILabel txt;
	}
	[SerializeField]
	private CampaignPlate campaign = new CampaignPlate();

	// TERM
	[System.Serializable]
	private struct TermPlate
	{
		public GameObject root;
		public UILabel txt;
	}
	[SerializeField]
	private CampaignPlate term = new CampaignPlate();

	// プロフィール

	[System.Serializable]
	private struct UserProfile
	{
		public UIEventListener btn;		// プロフィール情報を開くメニュー

		public UILabel rank;			// ランク

		public UILabel remainingExp;	// 次のランクまでの経験値

		public UILabel stamina;			// スタミナ
		public UILabel recoveryTime;	// スタミナ回復時間（0で非表示になる仕様のらしい）
		public UIProgressBar staminaBar;// スタミナゲージ

		public UIProgressBar expBar;	// 経験値ゲージ
	}
	[SerializeField]
	private UserProfile profile = new UserProfile();

	// PvPチケット
	[System.Serializable]
	private struct GachaPlate
	{
		public UITexture banner;	// PvPガチャ用バナー

		public UITexture ticketIcon;
		public UILabel ticketNum;	// チケット数

		public UIEventListener button;	// 購入ボタン
		public UIEventListener buttonLineup;	// まもりデッキ編成ボタン
	}
	[SerializeField]
	private GachaPlate gacha = new GachaPlate();

	//ソロ、アリーナのバトルモードボタン
	[SerializeField]
	private UIEventListener btnChangeBattleMode;

	// ソロ、アリーナのボタンラベル
	[SerializeField]
	private GameObject iconLabelToNormalMode;	// ソロバトル
	[SerializeField]
	private GameObject iconLabelToArenaMode;	// アリーナバトル

	/// <summary>
	/// Hidden in Awake; GashaNotificationNum sets its count through NotificationContext.
	/// </summary>
	[SerializeField] private NotificationContext.BadgeInfo GashaNotificationInfo;
	#endregion

	/// <summary>
	/// プロパティ
	/// </summary>
	// ピースガチャ通知ありか
	public int GashaNotificationNum
	{
		set { NotificationContext.SetBadgeNum(GashaNotificationInfo, value); }
	}
	
	/// <summary>
	/// 現在開催しているキャンペーンへの導線
	/// </summary>
	public string Campaign
	{
		set 
		{
			// A null or empty value hides the whole plate; otherwise the plate is shown with the
			// text.
			if (string.IsNullOrEmpty(value))
			{
				this.campaign.root.SetActive(false);
			}
			else
			{
				this.campaign.root.SetActive(true);
				this.campaign.txt.text = value;
			}
		}
	}

	/// <summary>
	/// 現在開催しているシーズンへの導線
	/// </summary>
	public string Term
	{
		set
		{
			// Same rule as Campaign.
			if (string.IsNullOrEmpty(value))
			{
				this.term.root.SetActive(false);
			}
			else
			{
				this.term.root.SetActive(true);
				this.term.txt.text = value;
			}
		}
	}

	// ランク
	public string Rank
	{
		set { profile.rank.text = value; }
	}

	// 現在のスタミナ
	public string Stamina
	{
		set { profile.stamina.text = value; }
	}

	// 次のランクまでの経験値
	public string RemainingExp
	{
		set { profile.remainingExp.text = value; }
	}

	// スタミナ回復時間
	public string RecoveryTime
	{
		set { profile.recoveryTime.text = value; }
	}

	// 経験値ゲージ
	public float ExpBar
	{
		set { profile.expBar.value = value; }
	}

	// スタミナゲージ
	public float StaminaBar
	{
		get { return profile.staminaBar.value; }
		set { profile.staminaBar.value = value; }
	}

	// チケット数
	public int TicketNum
	{
		set { gacha.ticketNum.text = value.ToString(); }
	}

	// 編成ボタンの表示設定
	public bool IsShowLineup
	{
		// Reads activeSelf, so it reflects this object's own flag and not whether a parent is
		// hidden.
		get { return this.gacha.buttonLineup.gameObject.activeSelf; }
		set { this.gacha.buttonLineup.gameObject.SetActive(value); }
	}

	// 購入ボタン有効への設定
	public bool EnableButtonStore
	{
		set
		{
			// Needs an NGUIWidgetSwitch on the purchase button.
			gacha.button.GetComponent<NGUIWidgetSwitch>().SetActive(value, false);
		}
	}

	public int HelpBtnType	// 0 = 表示なし, 1 = ?マーク, 2 ＝ 戻るマーク
	{
		set
		{
			MenuBarManager.ShowHelpBtn(value);
		}
	}

	public string SceneTitle
	{
		set
		{
			MenuBarManager.SetTitle(value);
		}
	}


	void Awake()
	{
		this.GashaNotificationInfo.obj.SetActive(false);

		// 上部メニュー生成
		MenuBarManager.CreateMenuBar(posMenuBar,
													  null,
													  Localization.Get("DOMINATION_TOP_TITLE"), 
													  null,
		() =>
		{
			// 各ボタンからアクションを発生させる
			// 各ボタンのクリック時にレジストしないとダメだから注意
			if(null != this.OnAction){
				this.OnAction(ACTION.Back);
			}
		},() =>
		{
			// 各ボタンからアクションを発生させる
			// 各ボタンのクリック時にレジストしないとダメだから注意
			if(null != this.OnAction){
				this.OnAction(ACTION.Mypage);
			}
		}, 
		MenuBarManager.BackBtnType.LOBBY);

		// ちらつき抑制
		this.groupTransformer.SetAllPosToDefault_cb();

		// スタミナ
		StaminaBar = 0f;

		// 経験値
		ExpBar = 0f;

		// ユーザ情報
		if (profile.btn != null)
		{
			// The profile button opens UserInfoWin directly instead of going through OnAction.
			profile.btn.onClick = delegate(GameObject go)
			{
				UserInfoWin.OpenWin();
			};
		}

		// PvPチケット
		if (gacha.button != null)
		{
			gacha.button.onClick = delegate(GameObject go)
			{
				if(null != this.OnAction){
					this.OnAction(ACTION.ClickBuyTicket);
				}
			};
		}

		// まもりデッキ
		if (gacha.buttonLineup != null)
		{
			gacha.buttonLineup.onClick = delegate(GameObject go)
			{
				if(null != this.OnAction){
					this.OnAction(ACTION.ClickLineup);
				}
			};
		}

		if (btnChangeBattleMode != null)
		{
			btnChangeBattleMode.onClick = delegate(GameObject go)
			{
				if(null != this.OnAction){
					this.OnAction(ACTION.ClickChangeBattleMode);
				}
			};
		}

		//ピースガチャに切り替えに伴ってバナー表示もこっちに持ってるの無理なので一旦バナー表示する
		gacha.banner.gameObject.SetActive(true);
		// The lineup button stays hidden until the owner sets IsShowLineup.
		this.IsShowLineup = false;
	}

	void Start()
	{
		// Moves the group to its targets after Awake's SetAllPosToDefault_cb, then hides the
		// banner that Awake showed; SetButtonLabel shows it again only when banner data exists.
		this.groupTransformer.TransformAllToTarget_cb(false);
		if (this.gacha.banner != null)
		{
			this.gacha.banner.gameObject.SetActive(false);
		}
	}

	IEnumerator CoroutineBannerLoad()
	{
		while (!this.groupTransformer.IsAnyObjInTarget_cb())
			yield return null;
		
	}
	
	public enum BUTTON_LABEL
	{
		NORMAL = 0,
		ARENA,
	}

	/// <summary>
	/// Banner display type (SSvBannerBaseData.disp_type) shown beside the mode switch button.
	/// The code fixes no numbers; they are numbered in order.
	/// </summary>
	public enum BATTLE_MODE
	{
		PVP = 0,
		AP,
	}

	public void SetButtonLabel(BUTTON_LABEL label)
	{
		// NORMAL selects the _vs sprite and shows iconLabelToArenaMode, while ARENA selects the
		// other sprite and shows iconLabelToNormalMode.
		UISprite ib = btnChangeBattleMode.GetComponent<UISprite> ();
		if (ib != null) {
			ib.spriteName =  label == BUTTON_LABEL.NORMAL ? "mode_switching_button_vs" : "mode_switching_button";
		}

		if (iconLabelToNormalMode)
		{
			iconLabelToNormalMode.SetActive(label == BUTTON_LABEL.ARENA);
		}
		if (iconLabelToArenaMode)
		{
			iconLabelToArenaMode.SetActive(label == BUTTON_LABEL.NORMAL);
		}
		
		if ( this.gacha.banner != null )
		{
			// NORMAL maps to banner type 0 (PVP) and ARENA to 1 (AP); only the first banner found
			// is used.
			int bannerType = ( label == BUTTON_LABEL.NORMAL ) ? (int)BATTLE_MODE.PVP : (int)BATTLE_MODE.AP;
			List<SSvBannerBaseData> arrayBanner = DataContext.GetBannerData( bannerType );
			if( arrayBanner != null && arrayBanner.Count > 0 ){
				gacha.banner.gameObject.SetActive(true);
				TextureLoader.SetBasename( gacha.banner, TextureUtil.Path.BANNER, arrayBanner[0].image, null, false );
				
				UIEventListener el = gacha.banner.GetComponent<UIEventListener>();
				if ( el != null )
				{
					// Assignment replaces any earlier handler, so repeated calls don't stack
					// clicks.
					el.onClick = delegate(GameObject go)
					{
						if(null != OnAction){
							OnAction(ACTION.ClickBanner);
						}
					};
				}
			}else{
				gacha.banner.gameObject.SetActive(false);
			}
		}
	}
}
