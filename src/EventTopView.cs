/*
 * Lays out and fills the event top screen. Each Draw method picks which sections are visible (BP,
 * ranking, reward, button row, second trader button) and moves ranking, reward and buttons up by
 * the heights of the sections hidden above them. It then fills the banner, term, ranking, reward
 * and badge. Base positions and heights are measured once in Start, so a Draw before Start would
 * place sections against zero vectors and zero heights. Presses reach OnViewAction as ACTION
 * values; Setup wires the banner and detail buttons, and each Draw wires a trader button. Update
 * refreshes the fever countdown and the BP display every frame.
 */
using UnityEngine;
using System;

/// <summary>
/// イベントTopViewのView担当部
/// </summary>
public class EventTopView : MonoBehaviour
{
	public enum FEVER_TYPE
	{
		INVALID,
		NORMAL,
		GREAT,
	}

	public enum ACTION
	{
		INVALID,

		/// <summary> バナーを押した </summary>
		BTN_BANNER,
		/// <summary> 詳細画面へ </summary>
		BTN_DETAIL,
		/// <summary> コリンションチップ交換所へ </summary>
		BTN_TRADER_KOURIN,
		/// <summary> 東方コリンションチップ交換所へ </summary>
		BTN_TRADER_TOUHA,
		/// <summary> RAIDコリンションチップ交換所へ </summary>
		BTN_TRADER_RAID,
	}

	public enum EVENT_TYPE
	{
		INVALID,
		RAID,
		TOUHA,
		KOURIN,
	}

	[Serializable]
	public class ChipTraderButton {
		public UIEventListener btn;
		public UILabel textTitle;
		public UILabel textChipNum;
		public UITexture icon;

		private ACTION action;

		public void SetData(EVENT_TYPE eventType, int chipNum, bool btnEnable, Action<ACTION> func)
		{
			if (eventType == EVENT_TYPE.KOURIN)
			{
				action = ACTION.BTN_TRADER_KOURIN;
				textTitle.text = Localization.Get("EVENT_TOP_BTN_KORIN_CHIP_TRADER");
				textChipNum.text = string.Format(Localization.Get("EVENT_TOP_BTN_CHIP_NUM"), chipNum);
				TextureLoader.SetID(icon, TextureUtil.Path.ITEM_ICON, 41);
			}
			else if (eventType == EVENT_TYPE.TOUHA)
			{
				action = ACTION.BTN_TRADER_TOUHA;
				textTitle.text = Localization.Get("EVENT_TOP_BTN_TOUHA_CHIP_TRADER");
				textChipNum.text = string.Format(Localization.Get("EVENT_TOP_BTN_CHIP_NUM"), chipNum);
				TextureLoader.SetID(icon, TextureUtil.Path.ITEM_ICON, 17);
			}
			else if (eventType == EVENT_TYPE.RAID)
			{
				action = ACTION.BTN_TRADER_RAID;
				textTitle.text = Localization.Get("EVENT_TOP_BTN_RAID_CHIP_TRADER");
				textChipNum.text = string.Format(Localization.Get("EVENT_TOP_BTN_CHIP_NUM"), chipNum);
				TextureLoader.SetID(icon, TextureUtil.Path.ITEM_ICON, 40);
			}

			// The handler is only replaced when enabled; a disabled button keeps its old handler,
			// but its GameObject is hidden.
			if (btnEnable)
			{
				btn.onClick = (GameObject go) =>
				{
					// action is read at click time, so it is the value from the latest SetData
					// call.
					func(action);
				};
			}

			btn.gameObject.SetActive(btnEnable);
		}
	}
	
	// ベース（タイトル）画面位置から、追加分の座標
	Vector3 defaultPosRankingBase;
	Vector3 defaultPosRewardBase;
	Vector3 defaultPosBtnBase;

	/// <summary>
	/// Section sizes measured in Start; Draw methods add the heights of hidden sections to the y
	/// offset.
	/// </summary>
	Bounds boundsObjBp;
	Bounds boundsObjRanking;
	Bounds boundsObjRewoard;

	public EventViewAction OnViewAction;
	public delegate void EventViewAction( ACTION action );

	/// <summary> Fever表示のON、OFF </summary>
	[SerializeField]
	private GameObject rootFever;
	/// <summary> Feverの種類画像表示 </summary>
	[SerializeField]
	private UISprite sprFever;
	/// <summary> Feverの時間表示 </summary>
	[SerializeField]
	private UILabel textFeverRemain;
	/// <summary> バナー画像 </summary>
	[SerializeField]
	private UITexture texBanner;

	/// <summary> バナーのボタン </summary>
	[SerializeField]
	private UIEventListener btnBanner;

	/// <summary> 期限 </summary>
	[SerializeField]
	private GameObject rootTerm;
	/// <summary> 期限テキスト </summary>
	[SerializeField]
	private UILabel textTerm;

	/// <summary> 体力回復 </summary>
	[SerializeField]
	private GameObject rootBP;
	/// <summary> 体力回復、回復時間テキスト </summary>
	[SerializeField]
	private UILabel textBpRecover;
	/// <summary> 体力回復、アイコン </summary>
	[SerializeField]
	private UISprite[] sprBpIcons;

	/// <summary> ランキング情報 </summary>
	[SerializeField]
	private GameObject rootRanking;
	/// <summary> ランキング、順位テキスト </summary>
	[SerializeField]
	private UILabel textRanging;

	/// <summary> 報酬 </summary>
	[SerializeField]
	private GameObject rootReward;
	/// <summary> 報酬、ミッション達成数のタイトル </summary>
	[SerializeField]
	private UILabel textCountTitle;
	/// <summary> 報酬、達成回数テキスト </summary>
	[SerializeField]
	private UILabel textCount;
	/// <summary> 報酬、達成回数の単位(ステージ等) </summary>
	[SerializeField]
	private UILabel textUnitCount;

	/// <summary> 報酬、次達成まで テキスト </summary>
	[SerializeField]
	private UILabel textNextCount;
	/// <summary> 報酬、達成回数の単位(ステージ等) </summary>
	[SerializeField]
	private UILabel textUnitNextCount;

	/// <summary> 報酬、アイコン </summary>
	[SerializeField]
	private UITexture texIcon;
	/// <summary> 報酬、アイコンエフェクト </summary>
	[SerializeField]
	private GameObject specificIcon;


	/// <summary> ボタン一覧 </summary>
	[SerializeField]
	private GameObject rootBtn;
	/// <summary> 詳細をみる ボタン, テキスト </summary>
	[SerializeField]
	private UIEventListener btnShowDetail;
	[SerializeField]
	private UILabel textShowDetail;
	/// <summary> ポイント交換所 ボタン </summary>
	[SerializeField]
	private ChipTraderButton chipTraderButtonEvent;

	/// <summary> 甲鉄堕姫　ポイント交換所 ボタン </summary>
	[SerializeField]
	private GameObject rootKorinBtn;
	[SerializeField]
	private ChipTraderButton chipTraderButtonKorin;

	[SerializeField]
	private NotificationContext.BadgeInfo badgeInfo;
	[SerializeField]
	private UIEventListener btnSpecificLineup;

	/// <summary>
	/// Fever end time, compared with TimeManager.CurrentTime; RefreshFever treats the difference as
	/// seconds.
	/// </summary>
	private long feverTime;
	private long serverTime;

	/// <summary>
	/// Replaces the banner and detail handlers; the null check inside each handler lets
	/// OnViewAction be assigned before or after Setup.
	/// </summary>
	public void Setup() {
		btnBanner.onClick = (go) =>	{
										if(OnViewAction != null) { OnViewAction( ACTION.BTN_BANNER ); }
										};
		btnShowDetail.onClick = (go) => {
										if(OnViewAction != null) { OnViewAction( ACTION.BTN_DETAIL ); }
										};
	}

	public void DrawTouha(string banner, bool isBannerBtn, System.DateTime term_start, System.DateTime term_end, int ranking, long pt, long ptToReward, int rewardType, int rewardId, int badgeNum, int chipNum, bool chipTraderEnable)
	{
		// Only the BP block is hidden, so ranking, reward and buttons move up by its height: a BP
		// height of 40 puts each 40 units above its Start position.
		var addPos = new Vector3(0, boundsObjBp.size.y, 0f);

		rootBP.SetActive(false);
		rootRanking.SetActive(true);
		rootReward.SetActive(true);
		rootBtn.SetActive(true);
		rootKorinBtn.SetActive(false);

		rootRanking.transform.localPosition = defaultPosRankingBase + addPos;
		rootReward.transform.localPosition = defaultPosRewardBase + addPos;
		rootBtn.transform.localPosition = defaultPosBtnBase + addPos;

		SetBanner( banner, isBannerBtn );
		SetTerm( term_start, term_end );
		SetRanking( ranking );
		SetReward( rewardType, rewardId, pt, ptToReward, Localization.Get("EVENT_TOP_REWARD_COUNT_TITLE_TOUHA"), Localization.Get("EVENT_TOP_REWARD_COUNT_UNIT_TOUHA") );
		SetBadge( badgeNum );

		textShowDetail.text = Localization.Get( "EVENT_TOP_BTN" );
		chipTraderButtonEvent.SetData(EVENT_TYPE.TOUHA, chipNum, chipTraderEnable, (ACTION act) => {
			if (OnViewAction != null) { OnViewAction(act); }
		});
	}

	public void DrawRaid( string banner, bool isBannerBtn, System.DateTime term_start, System.DateTime term_end, int ranking, long defeatCount, long defeatCountToReward, int rewardType, int rewardId, int badgeNum, int chipNum, bool chipTraderEnable ) {
		// Every section is shown, so there is no offset.
		var addPos = new Vector3(0, 0, 0f);

		rootBP.SetActive(true);
		rootRanking.SetActive(true);
		rootReward.SetActive(true);
		rootBtn.SetActive(true);
		rootKorinBtn.SetActive(false);

		rootRanking.transform.localPosition = defaultPosRankingBase + addPos;
		rootReward.transform.localPosition = defaultPosRewardBase + addPos;
		rootBtn.transform.localPosition = defaultPosBtnBase + addPos;

		SetBanner( banner, isBannerBtn );
		SetTerm( term_start, term_end );
		SetRanking( ranking );
		SetReward( rewardType, rewardId, defeatCount, defeatCountToReward, Localization.Get( "EVENT_TOP_REWARD_COUNT_TITLE_RAID" ), Localization.Get( "EVENT_TOP_REWARD_COUNT_UNIT_RAID" ) );
		SetBadge( badgeNum );

		textShowDetail.text = Localization.Get( "EVENT_TOP_BTN" );
		chipTraderButtonEvent.SetData(EVENT_TYPE.RAID, chipNum, chipTraderEnable, (ACTION act) =>
		{
			if (OnViewAction != null) { OnViewAction(act); }
		});
	}

	public void DrawKourin( string banner, bool isBannerBtn, System.DateTime term_start, System.DateTime term_end, bool showChipTraderBtn, int chipNum, bool chipTraderEnable, EVENT_TYPE eventType ) {
		// BP, ranking and reward are hidden, so the offset is their summed height: heights 40, 60
		// and 120 give 220.
		var addPos = new Vector3(0, boundsObjBp.size.y + boundsObjRanking.size.y + boundsObjRewoard.size.y, 0);

		rootBP.SetActive(false);
		rootRanking.SetActive(false);
		rootReward.SetActive(false);
		rootBtn.SetActive(false);
		// Only this layout can show the second trader button, and it is set up with the caller's
		// eventType.
		rootKorinBtn.SetActive(showChipTraderBtn);

		rootRanking.transform.localPosition = defaultPosRankingBase + addPos;
		rootReward.transform.localPosition = defaultPosRewardBase + addPos;
		rootBtn.transform.localPosition = defaultPosBtnBase + addPos;

		SetBanner( banner, isBannerBtn );
		SetTerm( term_start, term_end );
		SetBadge( 0 );

		textShowDetail.text = Localization.Get( "EVENT_TOP_BTN" );
		chipTraderButtonKorin.SetData(eventType, chipNum, chipTraderEnable, (ACTION act) =>
		{
			if (OnViewAction != null) { OnViewAction(act); }
		});
	}

	public void DrawProEpilog( EVENT_TYPE eventType, string banner, bool isBannerBtn, System.DateTime term_start, System.DateTime term_end, int chipNum, bool chipTraderEnable ) {
		// Only the button row stays visible, moved up by all three hidden heights; its detail
		// label uses the webview text.
		var addPos = new Vector3(0, boundsObjBp.size.y + boundsObjRanking.size.y + boundsObjRewoard.size.y, 0f);

		rootBP.SetActive(false);
		rootRanking.SetActive(false);
		rootReward.SetActive(false);
		rootBtn.SetActive(true);
		rootKorinBtn.SetActive(false);

		rootRanking.transform.localPosition = defaultPosRankingBase + addPos;
		rootReward.transform.localPosition = defaultPosRewardBase + addPos;
		rootBtn.transform.localPosition = defaultPosBtnBase + addPos;

		SetBanner( banner, isBannerBtn );
		SetTerm( term_start, term_end );
		SetBadge( 0 );

		textShowDetail.text = Localization.Get( "EVENT_TOP_BTN_WEBVIEW" );
		chipTraderButtonEvent.SetData(eventType, chipNum, chipTraderEnable, (ACTION act) =>
		{
			if (OnViewAction != null) { OnViewAction(act); }
		});
	}

	/// <summary>
	/// Hides every optional section and leaves both trader buttons' data and handlers as earlier
	/// calls set them.
	/// </summary>
	public void DrawWeeklyEvent( string banner, bool isBannerBtn, System.DateTime term_start, System.DateTime term_end ) {
		var addPos = new Vector3(0, boundsObjBp.size.y + boundsObjRanking.size.y + boundsObjRewoard.size.y, 0);

		rootBP.SetActive(false);
		rootRanking.SetActive(false);
		rootReward.SetActive(false);
		rootBtn.SetActive(false);
		rootKorinBtn.SetActive( false );

		rootRanking.transform.localPosition = defaultPosRankingBase + addPos;
		rootReward.transform.localPosition = defaultPosRewardBase + addPos;
		rootBtn.transform.localPosition = defaultPosBtnBase + addPos;

		SetBanner( banner, isBannerBtn );
		SetTerm( term_start, term_end );
		SetBadge( 0 );

		textShowDetail.text = Localization.Get( "EVENT_TOP_BTN" );
	}

	/// <summary>
	/// NORMAL and GREAT set the sprite and show the countdown at once. Any other type hides the
	/// root, but Update's RefreshFever checks only feverTime, so a future endTime shows it again on
	/// the next frame.
	/// </summary>
	public void SetFeverTime( FEVER_TYPE type, long endTime, long serverTime ) {
		feverTime = endTime;
		this.serverTime = serverTime;

		if ( type == FEVER_TYPE.NORMAL ) {
			sprFever.spriteName = "ft_fever";
			RefreshFever();
		}
		else if ( type == FEVER_TYPE.GREAT ) {
			sprFever.spriteName = "ft_greatfever";
			RefreshFever();
		}
		else {
			rootFever.SetActive( false );
		}
	}

	/// <summary>
	/// Toggles only the banner and detail listeners; trader and lineup buttons are unaffected.
	/// </summary>
	public void SetEnable( bool bl ) {
		btnBanner.enabled = bl;
		btnShowDetail.enabled = bl;
	}

	#region 特定陣形編成　ボタン配置

	/// <summary>
	/// 特定陣形編成に誘導するボタンを表示する
	/// </summary>
	public void ShowSpecificLineupButton(bool show, int quest_id = -1, Action<int> callback = null)
	{
		// Does nothing when no listener is assigned; otherwise each call replaces the handler, and
		// the callback receives quest_id, which defaults to -1.
		if (btnSpecificLineup != null)
		{
			btnSpecificLineup.gameObject.SetActive(show);
			btnSpecificLineup.onClick = (GameObject self) => {
				// The select sound plays even when no callback is given.
				SeManager.PlaySE(SECommonDef.SELECT, false );
				if (callback != null)
				{
					callback(quest_id);
				}
			};
		}
	}

	#endregion

	/// <summary>
	/// Hides the BP block, icon effect and second trader button before any Draw runs.
	/// </summary>
	void Awake()
	{
		rootBP.SetActive( false );
		specificIcon.SetActive(false);
		rootKorinBtn.SetActive( false );

		if ( btnSpecificLineup != null )
		{
			btnSpecificLineup.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Positions are captured before any Draw shifts them, so each Draw's offset is applied to
	/// these bases rather than piling up.
	/// </summary>
	void Start()
	{
		defaultPosRankingBase = rootRanking.transform.localPosition;
		defaultPosRewardBase = rootReward.transform.localPosition;
		defaultPosBtnBase = rootBtn.transform.localPosition;

		// The true argument makes NGUI count inactive widgets, so the BP block hidden in Awake
		// still gets its real height.
		boundsObjBp = NGUIMath.CalculateRelativeWidgetBounds( rootBP.transform, true );
		boundsObjRanking = NGUIMath.CalculateRelativeWidgetBounds( rootRanking.transform, true );
		boundsObjRewoard = NGUIMath.CalculateRelativeWidgetBounds( rootReward.transform, true );
	}

	void Update() {
		RefreshFever();
		RefreshBP();
	}

	/// <summary>
	/// An empty name hides the banner; otherwise it is activated only in the load callback. The
	/// collider follows isBannerBtn, and an enabled button is reset to its Normal state.
	/// </summary>
	void SetBanner( string banner, bool isBannerBtn) {
		if ( texBanner ) {
			if ( string.IsNullOrEmpty( banner ) ) {
				texBanner.gameObject.SetActive( false );
			}
			else {
				TextureLoader.SetBasename( texBanner, TextureUtil.Path.BANNER, banner, () => {
					texBanner.gameObject.SetActive( true );
				} );
			}
		}

		if ( btnBanner ) {
			btnBanner.GetComponent<Collider>().enabled = isBannerBtn;
			var btn = btnBanner.GetComponent<UIButton>();
			if ( btn && isBannerBtn ) {
				btn.state = UIButtonColor.State.Normal;
			}
		}
	}
	
	void SetTerm( DateTime start, DateTime end ) {
		if ( rootTerm ) {
			// The term row is shown only when end is after start, so equal times hide it; the text
			// is filled either way.
			rootTerm.SetActive( end.Subtract( start ).TotalSeconds > 0 );
		}

		DateTime t_start = start;
		DateTime t_end = end;
		textTerm.text = Localization.Get( "EVENT_TOP_TERM_DATE" ).Replace( "[start]", TimeUtil.Date2String( t_start, TimeUtil.DATE_TYPE.DATETIME ) ).Replace( "[end]", TimeUtil.Date2String( t_end, TimeUtil.DATE_TYPE.DATETIME ) );
	}

	void SetRanking( int rank ) {
		if ( textRanging ) {
			// A rank of 0 or below means unranked and shows "-".
			textRanging.text = rank <= 0 ? "-" : rank.ToString();
		}
	}

	/// <summary>
	/// rewardType 0 hides the icon and shows "-" as the next count; both counts use the same unit
	/// label.
	/// </summary>
	void SetReward( int rewardType, int rewardid, long count, long nextCount, string countTitle, string countUnit ) {
		if ( texIcon ) {
			if (rewardType == 0)
			{
				texIcon.enabled = false;
			}
			else
			{
				texIcon.enabled = true;
				ItemContext.LoadTexture(texIcon, rewardType, rewardid);
			}
		}
		if ( textCount ) {
			textCount.text = count.ToString();
		}
		if ( textNextCount )
		{
			if (rewardType != 0)
			{
				textNextCount.text = nextCount.ToString();
			}
			else
			{
				textNextCount.text = "-";
			}

		}
		if ( textCountTitle ) {
			textCountTitle.text = countTitle;
		}
		if ( textUnitCount ) {
			textUnitCount.text = countUnit;
		}
		if (textUnitNextCount)
		{
			textUnitNextCount.text = countUnit;
		}
	}

	void SetBadge( int badgeNum ) {
		NotificationContext.SetBadgeNum( badgeInfo, badgeNum );
	}

	/// <summary>
	/// Runs only while the BP block is visible (the raid layout). With CurrentBp 3 and 5 icons, the
	/// first three show "on".
	/// </summary>
	void RefreshBP() {
		if ( rootBP.activeInHierarchy ) {
			int current = UserInfo.Inst.CurrentBp;
			for ( int i = 0; i < sprBpIcons.Length; i++ ) {
				sprBpIcons[ i ].spriteName = i < current ? "icon_bg_on" : "icon_bg_off";
			}
			textBpRecover.text = TimeUtil.Time2String( UserInfo.Inst.RemainSecBpRecover, TimeUtil.TIME_TYPE.MMSS );
		}
	}

	/// <summary>
	/// Hides the fever block once its end time is reached. 125 seconds left gives minutes 2 and
	/// remainder 5, which formats as "   2:05" because the minutes are right-aligned to width 4.
	/// </summary>
	void RefreshFever() {
		if ( feverTime <= TimeManager.CurrentTime ) {
			rootFever.SetActive( false );
			return;
		}

		rootFever.SetActive( true );
		long diff = feverTime - TimeManager.CurrentTime;
		long minutes = diff / 60L;
		diff %= 60L;
		textFeverRemain.text = Localization.Get( "EVENT_TOP_FEVER_REMAIN" ).Replace( "[remain_time]", string.Format( "{0,4}:{1:00}", minutes, diff ) );
	}

	void GetWidgetRect( GameObject objRoot ) {
		
	}
}
