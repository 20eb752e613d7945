/*
 * Builds and drives one exchange screen panel. Open instantiates the prefab and calls Init, which
 * clears the item grid, hides every tab and wires the tab toggles to forward the chosen trader
 * type through OnSwitchChipTraderButton. Init also sets the menu bar texts, the resource icon and
 * count, and which drop-down buttons show. The caller then uses ToggleSetup to select and enable
 * tabs and AddItem to fill the grid. Two drop-down lists, the exchange list and the title list,
 * share the isSelectOpen and isTitleSelectOpen flags so only one can be open at a time. Start
 * builds the menu bar for currentType, and Update shows or hides the scroll arrows.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 通常取引所View
/// </summary>
public class CommonTraderView : MonoBehaviour {
	/// <summary>タイトル表示バッジ管理クラス</summary>
	[System.Serializable]
	public class TraderBadge {
		/// <summary>タイトルのSチップ交換所の表示</summary>
		public GameObject sChip = null;
		/// <summary>タイトルの討伐チップ交換所の表示</summary>
		public GameObject raid = null;
		/// <summary>タイトルの東方チップ交換所の表示</summary>
		public GameObject touha = null;
		/// <summary>タイトルの凜音チップ交換所の表示</summary>
		public GameObject kourin = null;
		/// <summary>タイトルのSSチップ交換所の表示</summary>
		public GameObject ssChip = null;
		/// <summary>タイトルのパイロットパーツ交換所の表示</summary>
		public GameObject pilotParts = null;
		/// <summary>タイトルの覚醒ユニット交換所の表示</summary>
		public GameObject awakeningUnit = null;
		/// <summary>タイトルのクロスΩ交換所の表示</summary>
		public GameObject crossOmegaUnit = null;
		/// <summary>タイトルのSPイベントチップ交換所の表示</summary>
		public GameObject spEvent = null;

		/// <summary>
		/// 全OFF
		/// </summary>
		public void AllOff( ) {
			// Hides all nine badge objects; there are no null checks, so every field needs an
			// assigned reference or this throws.
			sChip.SetActive( false );
			raid.SetActive( false );
			touha.SetActive( false );
			kourin.SetActive( false );
			ssChip.SetActive( false );
			pilotParts.SetActive( false );
			awakeningUnit.SetActive( false );
			spEvent.SetActive( false );
			crossOmegaUnit.SetActive( false );
		}
		/// <summary>
		/// 表示有無のセット
		/// </summary>
		public void SetActive( CommonTrader.TraderType type_, bool isActive_ ) {
			// Maps each trader type to its badge; a type with no case here, such as Medal, changes
			// nothing.
			switch( type_ ) {
				case CommonTrader.TraderType.SChip:
					sChip.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.RaidChip:
					raid.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.TouhaChip:
					touha.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.KourinChip:
					kourin.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.SpecialChip:
					spEvent.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.SSChip:
					ssChip.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.PilotParts:
					pilotParts.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.awakeningUnit:
					awakeningUnit.SetActive( isActive_ );
					break;
				case CommonTrader.TraderType.crossOmegaUnit:
					crossOmegaUnit.SetActive( isActive_ );
					break;
			}
		}

		/// <summary>
		/// 全てのバッジの表示状態を一新
		/// </summary>
		public void RenewAllBadgeActive( Dictionary< CommonTrader.TraderType, bool > badgeActiveList ) {
			// Applies each entry through SetActive; types missing from the dictionary keep
			// whatever state they already had.
			foreach( KeyValuePair< CommonTrader.TraderType, bool > active in badgeActiveList ) {
				SetActive( active.Key, active.Value );
			}
		}
	}

	/// <summary>
	/// Loaded through UIManager.InstantiatePanel in Open.
	/// </summary>
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/CommonTrader/Prefab/panel_common_trader2.prefab";

	/// <summary>
	/// Minimum size of one AddItem batch that turns on the left and right scroll arrows; a batch of
	/// 8 keeps them hidden, a batch of 9 lets Update show them.
	/// </summary>
	public const int ThresholdOfShowingArrow = 9;

	/// <summary>
	/// Called by the tab handlers wired in Init, only when a toggle changes to on, with that tab's
	/// trader type; a null value skips the call.
	/// </summary>
	public Action<CommonTrader.TraderType> OnSwitchChipTraderButton { get; set; }

	public Action OnSpecialTraderButton { get; set; }

	/// <summary>
	/// Handed to MenuBarManager.CreateMenuBar in Start, so it has to be assigned before Start runs,
	/// that is, right after Open returns.
	/// </summary>
	public Action BackAction { get; set; }

	[SerializeField] private Transform topBarParent;
	[SerializeField] private Transform bottomBarParent;

	[SerializeField] private GameObject resourceObject;

	[SerializeField] private UITexture iconResource;
	[SerializeField] private UILabel textResourceCount;
	[SerializeField] private GameObject arrowLeft;
	[SerializeField] private GameObject arrowRight;
	[SerializeField] private UITexture iconSwitchChipTrader;

	[SerializeField] private UIGrid gridRoot;
	[SerializeField] private UIScrollBar scrollBar;

	[SerializeField] private GameObject touchCollider;

	[SerializeField] public UILabel textListIsNull = null;

	//////各交換所のトグル
	[SerializeField] private UIToggle sChipToggle;
	[SerializeField] private UIToggle raidChipToggle;
	[SerializeField] private UIToggle touhaChipToggle;
	[SerializeField] private UIToggle kourinChipToggle;
	[SerializeField] private UIToggle spEventToggle;
	[SerializeField] private UIToggle ssChipToggle;
	[SerializeField] private UIToggle pilotPartsToggle;
	[SerializeField] private UIToggle awakeningUnitToggle;
	[SerializeField] private UIToggle crossOmegaUnitToggle;


	/////自分の所持ごるだ＆チップ
	[SerializeField] private GameObject resourceObj = null;
	/////交換リストの開閉ボタン
	[SerializeField] private UIEventListener selectOpenBtn = null;
	[SerializeField] private UILabel selectOpenTitleLabel = null;
	[SerializeField] private TweenPosition selectOpenTweener = null;
	[SerializeField] private UIEventListener selectOpenCollider = null;

	/////タイトルリストの開閉ボタン
	[SerializeField] private UIEventListener titleSelectOpenBtn = null;
	[SerializeField] private UILabel titleSelectOpenTitleLabel = null;
	[SerializeField] private TweenPosition titleSelectOpenTweener = null;
	[SerializeField] private UIEventListener titleSelectOpenCollider = null;

	/// <summary>
	/// Recycling list filled by SetTilteList; clearTitleActive walks the children of its
	/// ParentTransform.
	/// </summary>
	[SerializeField] public NGUIScrollPanel TitleScroll = null;

	/// <summary>現在のトレーダータイプ</summary>
	private CommonTrader.TraderType currentType;

	/// <summary>左右矢印の表示が必要である場合</summary>
	private bool isArrowRequired;

	/// <summary>チップリスト表示状態か</summary>
	private bool isSelectOpen = false;
	/// <summary>タイトルリスト表示状態か</summary>
	private bool isTitleSelectOpen = false;

	/// <summary>表示中の商品リスト</summary>
	private List< CommonTraderContainerView > itemList = new List< CommonTraderContainerView >();
	/// <summary>タイトルバッジ管理クラス</summary>
	[SerializeField] private TraderBadge TraderBadges = null;
	/// <summary>トグル座標リスト</summary>
	private List< Vector3 > togglePosList = new List< Vector3 >();
	public CommonTrader.TraderType CurrentType{
		get{return this.currentType;}
	}
	/// <summary>
	/// タイトルバッジ管理クラスプロパティ
	/// </summary>
	public TraderBadge TraderBadgeCtrl {
		get { return this.TraderBadges; }
	}
	/// <summary>
	/// Writes the label directly; the next UpdateResourceCount call overwrites it with the value
	/// read from UserInfo.
	/// </summary>
	public int ResourceCount {
		set { this.textResourceCount.text = value.ToString(); }
	}
	/// <summary>
	/// Shows or hides the touch blocking collider object.
	/// </summary>
	public bool TouchCollider {
		set { this.touchCollider.gameObject.SetActive( value ); }
	}

	public List<CommonTraderContainerView> ItemList {
		get { return this.itemList; }
	}

	/// <summary>
	/// Same object that Open hides and ToggleSetup shows again.
	/// </summary>
	public bool SetResourceActive {
		set{ resourceObj.gameObject.SetActive( value ); }
	}
	/// <summary>
	/// 各交換所生成
	/// </summary>
	/// <param name="traderType">交換所の種類</param>
	/// <param name="groupName">グループ名</param>
	public static CommonTraderView Open( CommonTrader.TraderType traderType, string groupName ) {
		// Init runs immediately, before Unity calls Start on the new panel, so Start later reads
		// the currentType set here. The resource panel stays hidden until ToggleSetup shows it.
		var view = UIManager.InstantiatePanel( PrefabPath, groupName ).GetComponent<CommonTraderView>();
		view.Init( traderType );
		view.resourceObj.SetActive(false);
		return view;
	}
	/// <summary>
	/// 各交換所立ち上げ設定
	/// </summary>
	/// <param name="traderType">対象の交換所種類</param>
	public void Init( CommonTrader.TraderType traderType ) {
		// Each child is deactivated and detached before Destroy because Destroy only takes effect
		// at the end of the frame; once detached, the old views no longer count as grid children
		// when the next Reposition runs.
		BetterList<Transform> list = this.gridRoot.GetChildList();
		foreach( var item in list ) {
			if( item != null && item.gameObject != null ) {
				item.gameObject.SetActive( false );
				item.SetParent( null );
				UnityEngine.Object.Destroy( item.gameObject );
			}
		}
		// itemList mirrors the grid contents, so it is emptied together with the destroyed
		// children.
		this.itemList.Clear();

		this.isArrowRequired = false;
		this.arrowLeft.SetActive( false );
		this.arrowRight.SetActive( false );

		this.currentType = traderType;
		// All tabs stay hidden until ActiveToggle shows them again.
		this.sChipToggle.gameObject.SetActive( false );
		this.raidChipToggle.gameObject.SetActive( false );
		this.touhaChipToggle.gameObject.SetActive( false );
		this.kourinChipToggle.gameObject.SetActive( false );
		this.spEventToggle.gameObject.SetActive( false );
		this.ssChipToggle.gameObject.SetActive( false );
		this.pilotPartsToggle.gameObject.SetActive( false );
		this.awakeningUnitToggle.gameObject.SetActive( false );
		this.crossOmegaUnitToggle.gameObject.SetActive( false );

		// Puts the scroll back at the start and refreshes the scroll view's bars to match the now
		// empty grid.
		this.scrollBar.value = 0f;
		this.gridRoot.transform.parent.GetComponent< UIScrollView >().UpdateScrollbars();

		// Each tab handler reacts only when its toggle turns on. It logs the tab action and then
		// forwards the matching trader type to OnSwitchChipTraderButton.
		EventDelegate.Add( this.sChipToggle.onChange, () => {
			if( this.sChipToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_S_CHIP );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.SChip );
				}
			}
		} );
		EventDelegate.Add( this.raidChipToggle.onChange, () => {
			if( this.raidChipToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_RAID_CHIP );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.RaidChip );
				}
			}
		} );
		EventDelegate.Add( this.touhaChipToggle.onChange, () => {
			if( this.touhaChipToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_TOUHA_CHIP );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.TouhaChip );
				}
			}
		} );
		EventDelegate.Add( this.kourinChipToggle.onChange, () => {
			if( this.kourinChipToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_KOURIN_CHIP );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.KourinChip );
				}
			}
		} );
		EventDelegate.Add( this.spEventToggle.onChange, () => {
			if( this.spEventToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_SPEVENT_TICKET );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.SpecialChip );
				}
			}
		} );
		EventDelegate.Add( this.ssChipToggle.onChange, () => {
			if( this.ssChipToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_SS_CHIP );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.SSChip );
				}
			}
		} );
		EventDelegate.Add( this.pilotPartsToggle.onChange, () => {
			if( this.pilotPartsToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_PIROT_PARTS );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.PilotParts );
				}
			}
		} );
		EventDelegate.Add( this.awakeningUnitToggle.onChange, () => {
			if( this.awakeningUnitToggle.value ) {
				Heaven.ToolLog.SetLogAction( LogActionDef.TRADER_TAB_AWAKENING_UNIT );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.awakeningUnit );
				}
			}
		} );
		EventDelegate.Add( this.crossOmegaUnitToggle.onChange, () => {
			if( this.crossOmegaUnitToggle.value ) {
				Heaven.ToolLog.SetLogAction( 20009 );
				if( OnSwitchChipTraderButton != null ) {
					OnSwitchChipTraderButton( CommonTrader.TraderType.crossOmegaUnit );
				}
			}
		} );

		// Title and subtitle come from extension methods on the trader type.
		MenuBarManager.SetTitle( traderType.ToSceneTitle() );
		MenuBarManager.SetSubMessage( traderType.ToSceneSubTitle() );

		// The icon is looked up by the item ID of the trader type's currency.
		TextureLoader.SetID( this.iconResource, TextureUtil.Path.ITEM_ICON,
		                    traderType.ToItemID(), null, false );

		// Must come after currentType is assigned above, because UpdateResourceCount picks the
		// value to show by that field.
		this.UpdateResourceCount();

		// Plain assignment replaces any earlier click handler, so calling Init again does not
		// stack these listeners.
		this.selectOpenBtn.onClick = this.OnClickSelectOpenBtn;
		this.selectOpenCollider.onClick = this.OnClickSelectOpenCollider;
		this.selectOpenCollider.gameObject.SetActive( false );

		// The button label is set from a localization key.
		this.RenewSelectOpenTitle( traderType );

		this.titleSelectOpenBtn.onClick = this.OnClickTitleSelectOpenBtn;
		this.titleSelectOpenCollider.onClick = this.OnClickTitleSelectOpenCollider;
		this.titleSelectOpenCollider.gameObject.SetActive( false );

		// 交換所の状態でいじる場所
		switch( traderType ){
			// Chip traders show only the exchange-list button. The three types below also show the
			// title-list button. Medal shows neither and places the resource display at x -80
			// instead of -344. Types not listed keep the prefab's layout.
			case CommonTrader.TraderType.SChip:
			case CommonTrader.TraderType.RaidChip:
			case CommonTrader.TraderType.TouhaChip:
			case CommonTrader.TraderType.KourinChip:
			case CommonTrader.TraderType.SSChip:
			case CommonTrader.TraderType.SpecialChip:{
				this.selectOpenBtn.gameObject.SetActive( true );
				this.titleSelectOpenBtn.gameObject.SetActive( false );
				this.resourceObject.transform.localPosition = new Vector3( -344f, 0f, 0f );
				break;
			}
			case CommonTrader.TraderType.PilotParts:
			case CommonTrader.TraderType.awakeningUnit:
			case CommonTrader.TraderType.crossOmegaUnit:{
				this.selectOpenBtn.gameObject.SetActive( true );
				this.titleSelectOpenBtn.gameObject.SetActive( true );
				this.resourceObject.transform.localPosition = new Vector3( -344f, 0f, 0f );
				break;
			}
			case CommonTrader.TraderType.Medal:{
				this.selectOpenBtn.gameObject.SetActive( false );
				this.titleSelectOpenBtn.gameObject.SetActive( false );
				this.resourceObject.transform.localPosition = new Vector3( -80f, 0f, 0f );
				break;
			}
		}
		
	}
	/// <summary>
	/// 各選択ボタンの切り替え
	/// </summary>
	/// <param name="enable_">切り替え状態</param>
	public void SetOpenListBtnEnable( bool enable_ ) {
		// Writes the same two colliders that the Switch methods change, so a later open or close
		// can undo this setting.
		this.selectOpenBtn.transform.GetComponent< BoxCollider >().enabled = enable_;
		this.titleSelectOpenBtn.transform.GetComponent< BoxCollider >().enabled = enable_;
	}
	/// <summary>
	/// タイトルリスト情報のセット
	/// </summary>
	/// <param name="titleList">タイトル情報配列</param>
	/// <param name="selectTitleNo">選択状態にするタイトル番号</param>
	/// <param name="onSelect">選択時処理</param>
	public void SetTilteList( UnitTrader.TitleUnitData[] titleList, int selectTitleNo, Action< int > onSelect ) {
		// A null list returns without touching the existing delegate or items.
		if( titleList == null ) {
			return ;
		}
		// Called for each visible row with its index in next. The row whose index equals
		// selectTitleNo is drawn as selected, and its new-item count comes from the matching array
		// entry.
		this.TitleScroll.ReplaceDelegate = ( pref, next, go ) => {
			UnitTrader.UnitTitleContainerView component = go.GetComponent< UnitTrader.UnitTitleContainerView >();
			bool isSelect = next == selectTitleNo;
			// On click, every row's selected mark is cleared first, then onSelect gets the row
			// index; the caller is expected to mark the new selection.
			component.Set( titleList[ next ].TitleName, isSelect, () => {
				clearTitleActive();
				if( onSelect != null ) {
					onSelect( next );
				}
			} );
			component.SetNewCount( titleList[ next ].GetNewCount() );
		};
		// リロード時に一番下の商品を選択したりすると、座標が正しくならない状態で Load を行うため バグるのでここで必ずスタックされているものをすべて削除する。
		this.TitleScroll.ClearItem();
		// Loads one row per title, starting at index 0.
		this.TitleScroll.StartLoad( titleList.Length, 0 );
	}
	/// <summary>
	/// NGUIScrollPanelの子配下の数字表示クリア 
	/// </summary>
	private void clearTitleActive() {
		// Only visits the currently instantiated children of the scroll panel, so rows built later
		// get their selected state from the ReplaceDelegate check instead.
		int count = this.TitleScroll.ParentTransform.childCount;
		for( int i = 0; i < count; i++ ) {
			var tf = this.TitleScroll.ParentTransform.GetChild( i );
			var obj = tf.gameObject.GetComponent< UnitTrader.UnitTitleContainerView >();
			if( obj != null ) {
				obj.SetTitleActive( false );
			}
		}
	}
	/// <summary>
	/// 交換リスト表示ボタンクリック時
	/// </summary>
	/// <param name="go_">クリック対象オブジェクト</param>
	private void OnClickSelectOpenBtn( GameObject go_ ) {
		// A button click toggles the list rather than forcing it closed.
		this.SwitchSelectOpenBtn( false );
	}
	/// <summary>
	/// 交換リスト表示ボタンアクション
	/// </summary>
	/// <param name="forceClose_">強制的に判定を引くか</param>
	public void SwitchSelectOpenBtn( bool forceClose_ = false ) {
		// Opening or closing the exchange list is ignored entirely while the title list is open;
		// the two lists never both show.
		if( this.isTitleSelectOpen ) { //タイトルリストが開いていたら無効
			return ;
		}
		// Remembers the old state so the close sound plays only when the list really was open;
		// forcing close on an already closed list is silent.
		bool oldBoolean = this.isSelectOpen;
		if( forceClose_ ) {
			this.isSelectOpen = false;
		} else {
			this.isSelectOpen = !this.isSelectOpen;
		}
		if( this.isSelectOpen ) {
			// Opening hides the launcher, shows the full-screen close collider, slides the list
			// in, and disables the title-list button's collider until the list closes again.
			Launcher.Manager.SetDisp( false );
			SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );
			this.selectOpenCollider.gameObject.SetActive( true );
			this.selectOpenTweener.PlayForward();
			this.titleSelectOpenBtn.gameObject.GetComponent< BoxCollider >().enabled = false;
		} else {
			Launcher.Manager.SetDisp( true );
			if( oldBoolean ){
				SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
			}
			this.selectOpenCollider.gameObject.SetActive( false );
			this.selectOpenTweener.PlayReverse();
			this.titleSelectOpenBtn.gameObject.GetComponent< BoxCollider >().enabled = true;
		}
	}
	/// <summary>
	/// 交換リスト表示時のコライダ押下時
	/// </summary>
	/// <param name="go_">対象のクリックされたオブジェクト</param>
	private void OnClickSelectOpenCollider( GameObject go_ ) {
		// A tap outside the open list forces it closed; when the list is already closed the tap
		// does nothing.
		if( this.isSelectOpen ) {
			this.SwitchSelectOpenBtn( true );
		}
	}
	/// <summary>
	/// タイトルリスト表示ボタンクリック時
	/// </summary>
	/// <param name="go_">クリック対象オブジェクト</param>
	private void OnClickTitleSelectOpenBtn( GameObject go_ ) {
		this.SwitchTitleSelectOpenBtn( false );
	}
	/// <summary>
	/// タイトルリスト表示ボタンのアクション
	/// </summary>
	/// <param name="forceClose_">強制的に判定を引くか</param>
	public void SwitchTitleSelectOpenBtn( bool forceClose_ = false ) {
		// Mirrors SwitchSelectOpenBtn, blocked while the exchange list is open.
		if( this.isSelectOpen ) { //交換リストが開いていたら無効
			return ;
		}
		if( forceClose_ ) {
			this.isTitleSelectOpen = false;
		} else {
			this.isTitleSelectOpen = !this.isTitleSelectOpen;
		}
		if( this.isTitleSelectOpen ) {
			Launcher.Manager.SetDisp( false );
			SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );
			this.titleSelectOpenCollider.gameObject.SetActive( true );
			this.titleSelectOpenTweener.PlayForward();
			this.selectOpenBtn.gameObject.GetComponent< BoxCollider >().enabled = false;
		} else {
			Launcher.Manager.SetDisp( true );
			// Unlike the exchange list, the close sound plays on every call that ends closed,
			// including a force close when already closed.
			SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
			this.titleSelectOpenCollider.gameObject.SetActive( false );
			this.titleSelectOpenTweener.PlayReverse();
			this.selectOpenBtn.gameObject.GetComponent< BoxCollider >().enabled = true;
		}
	}
	/// <summary>
	/// タイトルリスト表示時のコライダ押下時
	/// </summary>
	/// <param name="go_">対象のクリックされたオブジェクト</param>
	private void OnClickTitleSelectOpenCollider( GameObject go_ ) {
		// A tap outside the open title list forces it closed.
		if( this.isTitleSelectOpen ) {
			this.SwitchTitleSelectOpenBtn( true );
		}
	}
	/// <summary>
	/// 交換リスト表示ボタン内テキストの変更
	/// </summary>
	/// <param name="traderType">交換所の種類</param>
	private void RenewSelectOpenTitle( CommonTrader.TraderType traderType ) {
		// The text is read from the localization table with a fixed key.
		this.selectOpenTitleLabel.text = Localization.Get( "UNIT_TRADER_OPEN_CHIP_LIST" );
	}
	/// <summary>
	/// タイトルリスト表示ボタン内テキストの変更
	/// </summary>
	/// <param name="title_">表示するタイトル</param>
	public void RenewTitleSelectOpenTitle( string title_ ) {
		this.titleSelectOpenTitleLabel.text = title_;
	}
	/// <summary>
	/// 各交換所のトグルのアクティブ状態をアセットで変更する
	/// </summary>
	/// <param name="traderType">対象の交換所種類</param>
	/// <param name="sChip">Sチップの個数</param>
	/// <param name="raidChip">討伐チップの個数</param>
	/// <param name="touhaChip">東方チップの個数</param>
	/// <param name="kourinChip">凜音チップの個数</param>
	/// <param name="ssChip">SSチップの個数</param>
	/// <param name="pilotChip">パイロットパーツの個数</param>
	/// <param name="rpChip">覚醒ユニットの個数</param>
	/// <param name="spEventTicket">SPイベントチケットの個数</param>
	/// <param name="isCrossOmega">クロスΩユニットの有効可否</param>
	public void ToggleSetup( CommonTrader.TraderType traderType, 
	                        int sChip, int raidChip, int touhaChip, int kourinChip,
	                        int ssChip, int pilotChip, int rpChip, int spEventTicket, bool isCrossOmega ) {
		// Selects the tab of traderType by setting its toggle value. This happens while Init still
		// has the tab objects hidden, and ActiveToggle shows them afterwards. Medal has no tab, so
		// it selects nothing.
		this.resourceObj.SetActive( true );
		switch( traderType ) {
			case CommonTrader.TraderType.SChip:
				this.sChipToggle.value = true;
				break;
			case CommonTrader.TraderType.RaidChip:
				raidChipToggle.value = true;
				break;
			case CommonTrader.TraderType.TouhaChip:
				touhaChipToggle.value = true;
				break;
			case CommonTrader.TraderType.KourinChip:
				kourinChipToggle.value = true;
				break;
			case CommonTrader.TraderType.SpecialChip:
				spEventToggle.value = true;
				break;
			case CommonTrader.TraderType.PilotParts:
				this.pilotPartsToggle.value = true;
				break;
			case CommonTrader.TraderType.SSChip:
				this.ssChipToggle.value = true;
				break;
			case CommonTrader.TraderType.awakeningUnit:
				this.awakeningUnitToggle.value = true;
				break;
			case CommonTrader.TraderType.crossOmegaUnit:
				this.crossOmegaUnitToggle.value = true;
				break;
		}

		// Tab visibility and enabled state are decided only from the counts, independent of which
		// tab was selected above.
		ActiveToggle( sChip, raidChip, touhaChip, kourinChip, ssChip, pilotChip, rpChip, spEventTicket, isCrossOmega );
	}

	/// <summary>
	/// 各種トグルボタンの有効性
	/// </summary>
	public void ActiveToggle( int sChip, int raidChip, int touhaChip, int kourinChip,
	                         int ssChip, int pilotChip, int rpChip, int spEventTicket, bool isCrossOmega ) {
		// All nine tabs are shown; a tab with nothing to exchange stays visible but greyed out and
		// untappable.
		this.sChipToggle.gameObject.SetActive( true );
		this.raidChipToggle.gameObject.SetActive( true );
		this.touhaChipToggle.gameObject.SetActive( true );
		this.kourinChipToggle.gameObject.SetActive( true );
		this.spEventToggle.gameObject.SetActive( true );
		this.ssChipToggle.gameObject.SetActive( true );
		this.pilotPartsToggle.gameObject.SetActive( true );
		this.awakeningUnitToggle.gameObject.SetActive( true );
		this.crossOmegaUnitToggle.gameObject.SetActive( true );
		// Example: sChip 3 gives a white, tappable S chip tab, while sChip 0 or a negative count
		// gives a grey tab with its collider off.
		if( sChip > 0 ) {
			this.SetToggleBtnEnable( this.sChipToggle, true );
		}else{
			this.SetToggleBtnEnable( this.sChipToggle, false );
		}
		if( raidChip > 0 ) {
			this.SetToggleBtnEnable( this.raidChipToggle, true );
		}else{
			this.SetToggleBtnEnable( this.raidChipToggle, false );
		}
		if( touhaChip > 0 ) {
			this.SetToggleBtnEnable( this.touhaChipToggle, true );
		}else{
			this.SetToggleBtnEnable( this.touhaChipToggle, false );
		}
		if( kourinChip > 0 ) {
			this.SetToggleBtnEnable( this.kourinChipToggle, true );
		}else{
			this.SetToggleBtnEnable( this.kourinChipToggle, false );
		}
		if( spEventTicket > 0 ) {
			this.SetToggleBtnEnable( this.spEventToggle, true );
		}else{
			this.SetToggleBtnEnable( this.spEventToggle, false );
		}
		if( ssChip > 0 ) {
			this.SetToggleBtnEnable( this.ssChipToggle, true );
		}else{
			this.SetToggleBtnEnable( this.ssChipToggle, false );
		}
		if( pilotChip > 0 ) {
			this.SetToggleBtnEnable( this.pilotPartsToggle, true );
		}else{
			this.SetToggleBtnEnable( this.pilotPartsToggle, false );
		}
		if( rpChip > 0 ) {
			this.SetToggleBtnEnable( this.awakeningUnitToggle, true );
		}else{
			this.SetToggleBtnEnable( this.awakeningUnitToggle, false );
		}
		// The cross Ω tab depends on a flag rather than a count.
		if( isCrossOmega ) {
			this.SetToggleBtnEnable( this.crossOmegaUnitToggle, true );
		}else{
			this.SetToggleBtnEnable( this.crossOmegaUnitToggle, false );
		}
	}
	/// <summary>
	/// 引数のトグル項目の色・選択状態を描画
	/// </summary>
	/// <param name="target_">対象の交換所項目</param>
	/// <param name="isEnable_">色を変更してON状態に切り替えるか</param>
	private void SetToggleBtnEnable( UIToggle target_, bool isEnable_ ) {
		// Needs a BoxCollider and a UISprite on the toggle and a child named txt_btn with a
		// UILabel. Enabled uses white (255,255,255); disabled uses mid grey (128,128,128), both
		// fully opaque.
		target_.gameObject.GetComponent< BoxCollider >().enabled = isEnable_;
		target_.gameObject.GetComponent<UISprite>().color =  isEnable_ ? new Color32( 255, 255, 255, 255 ) :
			new Color32( 128, 128, 128, 255 );
		target_.transform.Find( "txt_btn" ).GetComponent<UILabel>().color =  isEnable_ ? new Color32( 255, 255, 255, 255 ) : new Color32( 128, 128, 128, 255 );
	}
	/// <summary>
	/// 交換所ボタンのアクティブ状態セット
	/// </summary>
	/// <param name="is_active">切り替えた状態にするか</param>
	public void SetSwitchSpecialTraderButton( bool is_active ) {
	}
	/// <summary>
	/// Appends to the grid without clearing it, so items from earlier calls stay; Init is what
	/// empties the grid.
	/// </summary>
	public void AddItem( IEnumerable< CommonTraderContainerView > items ) {
		foreach( var item in items ) {
			item.transform.SetParent( this.gridRoot.transform, false );
			this.itemList.Add( item );
		}
		// 描画は1つだけだと正常に描画されないため、ダミービューで補填
		if( this.itemList.Count == 1 ) {
			// The dummy object goes under the grid but not into itemList, and it is only added
			// when the list holds exactly one item after this batch.
			GameObject dummy = new GameObject();
			dummy.transform.SetParent( this.gridRoot.transform, false );
		}
		// Decided from this batch's size alone, not the total in itemList; the arrows then follow
		// the scroll bar in Update.
		this.isArrowRequired = items.Count() >= ThresholdOfShowingArrow;
		this.gridRoot.Reposition();

		// もう一度ぬるも
		this.StopCoroutine( "UpdatePos" );
		// Restarting by name stops any pending run first, so only one position reset is waiting at
		// a time.
		this.StartCoroutine( "UpdatePos" );
	}
	/// <summary>
	/// 交換所内リソースの更新
	/// </summary>
	public void UpdateResourceCount( ) {
		//UserInfoが読み込み前に表示・更新されるとバグるので、
		//先にこっちのフローに処理をもってくるようにした
		switch( this.currentType ) {
			// Reads the balance matching currentType from UserInfo.Inst. A type with no case
			// leaves the label unchanged.
			case CommonTrader.TraderType.SChip:
				this.textResourceCount.text = UserInfo.Inst.SChip.ToString();
				break;
			case CommonTrader.TraderType.RaidChip:
				this.textResourceCount.text = UserInfo.Inst.RaidChip.ToString();
				break;
			case CommonTrader.TraderType.TouhaChip:
				this.textResourceCount.text = UserInfo.Inst.TouhaChip.ToString();
				break;
			case CommonTrader.TraderType.KourinChip:
				this.textResourceCount.text = UserInfo.Inst.KourinChip.ToString();
				break;
			case CommonTrader.TraderType.SpecialChip:
				this.textResourceCount.text = UserInfo.Inst.SpecialChip.ToString();		
				break;
			case CommonTrader.TraderType.Medal:
				this.textResourceCount.text = UserInfo.Inst.ArenaMedal.ToString();
				break;
			case CommonTrader.TraderType.PilotParts:
				this.textResourceCount.text = UserInfo.Inst.PilotChipTicket.ToString();	
				break;
			case CommonTrader.TraderType.SSChip:
				this.textResourceCount.text = UserInfo.Inst.SSChip.ToString();
				break;
			case CommonTrader.TraderType.awakeningUnit:
				this.textResourceCount.text = UserInfo.Inst.AwakeUnitTicket.ToString();
				break;
			case CommonTrader.TraderType.crossOmegaUnit:
				// The cross Ω exchange shows the gold balance rather than a chip or ticket count.
				this.textResourceCount.text = UserInfo.Inst.Gold.ToString();
				break;
		}
	}

	private void Awake( ) {
	}

	/// <summary>
	/// Picks the menu bar button matching the current trader to pass as hiddenButtonNo. Types with
	/// no case, such as SpecialChip, pass 0.
	/// </summary>
	private void Start( ) {
		int hiddenButtonNo = 0;
		switch( this.currentType ) {
			case CommonTrader.TraderType.SChip:
				hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.SChip_Trader;
				break;
			case CommonTrader.TraderType.RaidChip:
			hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.Raidp_Trader;
				break;
			case CommonTrader.TraderType.KourinChip:
			hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.Kourin_Trader;
				break;
			case CommonTrader.TraderType.TouhaChip:
			hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.Touha_Trader;
				break;
			case CommonTrader.TraderType.Medal:
			hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.Arena_Daily;
				break;
			case CommonTrader.TraderType.PilotParts:
			hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.PilotPartsChip_Trader;
				break;
			case CommonTrader.TraderType.SSChip:
				hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.SSChip_Trader;
				break;
			case CommonTrader.TraderType.awakeningUnit:
				hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.RpChip_Trader;
				break;
			case CommonTrader.TraderType.crossOmegaUnit:
				hiddenButtonNo = (int)MenuBarManager.SCENE_BTN.CrossOmega_Trader;
				break;
		}

		// The title and subtitle arguments are empty here, and BackAction is passed as the back
		// handler.
		MenuBarManager.CreateMenuBar(this.topBarParent, this.bottomBarParent, "", "",
									this.BackAction, null, hiddenButtonNo );
		// Arrows start hidden; Update only shows them once AddItem has set isArrowRequired.
		this.arrowLeft.SetActive( false );
		this.arrowRight.SetActive( false );
	}

	private void Update( ) {
		// When arrows are needed, left shows once the bar is past 0.01 and right until it reaches
		// 0.99; at value 0 only the right arrow shows, at 0.5 both do.
		if( this.isArrowRequired ) {
			this.arrowLeft.SetActive( this.scrollBar.value > 0.01 );
			this.arrowRight.SetActive( this.scrollBar.value < 0.99 );
		}
	}

	/// <summary>
	/// Waits one frame so the grid's Reposition has been applied before the scroll view resets its
	/// position to the new content.
	/// </summary>
	private IEnumerator UpdatePos( ) {
		yield return null;
		this.gridRoot.transform.parent.GetComponent< UIScrollView >().ResetPosition( );
	}
}
