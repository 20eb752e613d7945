/*
 * Shows a single pilot dialog for learning an ability, levelling an ability up or ranking a pilot
 * up, with an item-paid button and a crystal-paid button. A static Setup call creates the panel,
 * stores its inputs and requests a price flag; when the request succeeds, the discount state is
 * recorded, the section for the chosen Type is filled in and the window opens. A click on either
 * pay button opens a confirmation, and its agreement callback marks the action as executed and
 * closes the window. When the window closes, OnFinishedClose reports the type, id, payment choice
 * and discount to the caller, but only if executed was set, and then Clear resets the static
 * instance.
 */
using System;
using UnityEngine;

namespace PilotDesignated.AbilityDetail
{
	public class Manager : MonoBehaviour
	{
		#region Static

		/// <summary>
		/// Doubles as the open flag: CreateInstance sets it and Clear nulls it, and each Setup
		/// returns early while it is set.
		/// </summary>
		private static Manager m_instance = default;
		private const string path = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pp_Pability_detail.prefab";
		private const string group = "PilotDesignated";
		private const string layer = "ui_object";

		#endregion Static

		//---------------------------------------------------------
		#region Inspector Data

		public enum Type
		{
			/// <summary>
			/// Decides which section InitDisp shows, which button sprites are used and which id
			/// OnFinishedClose reports.
			/// </summary>
			AbilityGet,
			AbilityLvUp,
			PPRankUp,
		};

		/// <summary>
		/// Its ClosedDelegate is pointed at OnFinishedClose just before it opens, so every close
		/// leads to Clear.
		/// </summary>
		[SerializeField]
		private WindowBase m_window = default;

		[SerializeField]
		private DispAbilityGet		m_dispAbilityGet		= default;

		[SerializeField]
		private DispAbilityLvUp		m_dispAbilityLvUp		= default;

		[SerializeField]
		private DispPPRankUp		m_dispPPRankUp			= default;

		[SerializeField]
		private DispCommon			m_dispCommon			= default;

		[SerializeField]
		private DispCustomSkin		m_dispCustomSkin		= default;

		#endregion Inspector Data
		//---------------------------------------------------------
		#region Member Data

		[Serializable]
		private class DispAbilityGet
		{
			public GameObject				parent			= default;
			public UILabel					txtMessage      = default;
			public PilotDesignated.Common.DispAbilityDetail dispAbilityDetail = default;
		};

		[Serializable]
		private class DispAbilityLvUp
		{
			public GameObject				parent				= default;
			public PilotDesignated.Common.DispAbilityDetail dispAbilityDetailNow     = default; // 現在パラメータ表示
			public PilotDesignated.Common.DispAbilityDetail dispAbilityDetailNext    = default; // Nextパラメータ表示
		};

		[Serializable]
		private class DispPPRankUp
		{
			public GameObject				parent						= default;
			public PilotDesignated.Common.DispTgtPilotUnit  dispTgtPilotUnit    = default;
			public UILabel					txtNowRank					= default;
			public UILabel					txtNextRank					= default;
			public PilotDesignated.Common.DispAbilityDetail dispAbilityDetail		= default;
			/// <summary>
			/// Hidden when the pilot is at max rank and shown otherwise.
			/// </summary>
			public GameObject[]             disableObjListByLvMax		= default;
			public UIEventListener          btnToShop                   = default;
	    }

		[Serializable]
		private class DispCommon
		{
			public UILabel				 txtTitle			= default;
			public GameObject			 parentLvUpByItem	= default;
			public GameObject			 parentLvUpByCP		= default;
			public UILabel				 txtLvUpByItem		= default;
			public UISprite				 sprLvUpByItem		= default;
			public UISprite				 sprLvUpIconByItem	= default;
			public UISprite				 sprLvUpTxtByItem	= default;
			public UIEventListener       btnLvUpByItem		= default;
			public UIEventListener       btnCheckUseCP		= default;
			public UIEventListener       btnCheckPolicy		= default;

			public UILabel				 txtLvUpByCP		= default;
			public UISprite				 sprLvUpByCP		= default;
			public UISprite				 sprLvUpIconByCP	= default;
			public UISprite				 sprLvUpTxtByCP		= default;
			public UIEventListener		 btnLvUpByCP		= default;
			public GameObject			 parentDiscount		= default;

			public PilotDesignated.Common.DispAbilityInfo info = default;
		};
		
		[Serializable]
		private class DispCustomSkin
		{
			public GameObject	parentNode		= default;
			public UILabel		textLabel		= default;
			public UITexture	texSinChara		= default;
		};

		//	通信系
		private Connect		m_connect = null;
		
		// 各種情報
		private Type m_type = default;											// 現在の情報取得タイプ
	    private SSvUserPilotChipSkill m_skillInfo = default;					// ユーザー別パイロットスキル情報
	    private SSvInventoryPilotChip m_pilotInfo = default;					// ユーザー別パイロット情報
	    private SSvCard m_unitInfo = default;									// ユーザー別ユニット情報
	    /// <summary>
	    /// Arguments are the type, the skill id (0 for PPRankUp), whether crystals were chosen and
	    /// the discount state.
	    /// </summary>
	    private Action<Type, int, bool, bool> m_onFinished = default;			// もどってきたとき呼ばれる
	    private bool m_isUseCP = default;										// CPを使用するかどうか
	    /// <summary>
	    /// Set only by the agreement callbacks; while false, closing the window skips m_onFinished.
	    /// </summary>
	    private bool m_isExecution = default;									// 実行されたかどうか
	    private SSvPilotChipDisp2[] m_customSkinInfos = default;				// パイロットCS情報
	    /// <summary>
	    /// True when the price flag response has is_ppack_price equal to 1.
	    /// </summary>
	    private bool m_isDiscount = default;									// 割引中かどうか
	    private Action m_onClickToShop = default;                               // ショップ画面に飛ぶボタン
	    private PilotDesignated.PanelAnimation.Manager m_panelAnimManager = new PilotDesignated.PanelAnimation.Manager();

	    #endregion Member Data
	    //---------------------------------------------------------
	    #region Properties

	    /// <summary>
	    /// 生成の是非
	    /// </summary>
	    public static bool IsOpen
		{
			get
			{
				// True from CreateInstance until Clear.
				if(m_instance != null)
					return true;

				return false;
			}
		}

	    #endregion Properties
		//---------------------------------------------------------
		#region Functions

		void Start()
		{
	        // 初期化は独自で行うためここでは何もしない
		}

		public static void SetupPAbilityGet( SSvUserPilotChipSkill skillInfo_, Action<Type, int, bool, bool> OnFinished_ )
		{
			// Calls made while a dialog is already open are ignored, and the earlier dialog keeps
			// its callback.
			if( m_instance != null )
				return;

			CreateInstance();
			m_instance.m_type       = Type.AbilityGet;
			m_instance.m_skillInfo	= skillInfo_;
			m_instance.m_onFinished = OnFinished_;

	        // The window only opens once the price flag request succeeds. On failure nothing is
	        // shown and the dialog is cleared, so a later Setup can open it again.
	        m_instance.RequestPremiumState();
	    }

	    public static void SetupPAbilityLvUP( SSvUserPilotChipSkill skillInfo_, Action<Type, int, bool, bool> OnFinished_ )
		{
	        if (m_instance != null)
	            return;

	        CreateInstance();
	        m_instance.m_type = Type.AbilityLvUp;
	        m_instance.m_skillInfo = skillInfo_;
	        m_instance.m_onFinished = OnFinished_;

	        m_instance.RequestPremiumState();
	    }

	    /// <summary>
	    /// customSkinInfos may be null, and OnClickToShop_ may be omitted, in which case the shop
	    /// button click does nothing.
	    /// </summary>
	    public static void SetupPPRankUp(SSvInventoryPilotChip pilotInfo_, SSvCard unitInfo_, SSvPilotChipDisp2[] customSkinInfos, Action<Type, int, bool, bool> OnFinished_, Action OnClickToShop_ = null)
	    {
	        if (m_instance != null)
	            return;

	        CreateInstance();
	        m_instance.m_type = Type.PPRankUp;
	        m_instance.m_pilotInfo = pilotInfo_;
	        m_instance.m_unitInfo = unitInfo_;
	        m_instance.m_onFinished = OnFinished_;
	        m_instance.m_customSkinInfos = customSkinInfos;
	        m_instance.m_onClickToShop = OnClickToShop_;

	        m_instance.RequestPremiumState();
	    }

	    /// <summary>
	    /// インスタンス生成
	    /// </summary>
	    private static void CreateInstance()
	    {
	        // The panel is instantiated inside the group that Clear later removes, and its whole
	        // hierarchy is moved to the UI object layer.
	        GameObject obj = UIManager.InstantiatePanel( path, group );
	        obj.name = obj.name;
	        obj.SetLayerRecrusively( LayerMask.NameToLayer(layer) );
	        // The Manager component is taken from the panel's root object, so the prefab must
	        // carry it there.
	        m_instance = obj.GetComponent<Manager>();
	        // Each dialog gets its own Connect, so its price flag request and response are
	        // separate from other screens.
	        m_instance.m_connect = new Connect();   // 独自コネクト準備
	    }

	    /// <summary>
	    /// クリア
	    /// </summary>
	    public static void Clear()
		{
	        // Removes the panel, then nulls the instance so IsOpen turns false and a new Setup is
	        // accepted.
	        UIManager.ClearGroup(group);
			m_instance = null;
			Window.Clear();
		}

		/// <summary>
		/// 終了コールバック
		/// </summary>
		private void OnFinishedClose( WindowBase base_ )
		{
			// A close without agreement, such as a cancel, reports nothing and only clears.
			if( m_onFinished != null && m_isExecution )
			{
				if (m_type == Type.PPRankUp)
				{
					// Rank up has no skill info, so 0 is passed in place of an id.
					m_onFinished(m_type, 0, m_isUseCP, m_isDiscount);
				}
				else
				{
					m_onFinished(m_type, m_skillInfo.id, m_isUseCP, m_isDiscount);
				}
			}

			// The caller's callback has already run, so any state it reads from this dialog is
			// still set.
			Clear();
		}

		/// <summary>
		/// プレミアム情報取得リクエスト
		/// </summary>
		private void RequestPremiumState()
		{
			m_connect.RequestGamePilotChipGetPriceFlg( OnFinishedRequestPremiumState );
		}

		/// <summary>
		/// プレミアム情報取得終了
		/// </summary>
		/// <param name="isSuccess_">成功判定</param>
		private void OnFinishedRequestPremiumState( bool isSuccess_ )
		{
			if( isSuccess_ )
			{
				// Any value other than 1 means no discount.
				m_isDiscount = m_connect.ResponseGamePilotChipGetPriceFlg.is_ppack_price == 1 ? true : false;
				OnFinishedAllRequest();
			}
			else
			{
				// Failure path: the panel is removed without ever being shown.
				Clear();
			}
		}

		private void OnFinishedAllRequest()
		{
			InitDisp();

			// The window is activated only after InitDisp has set texts, buttons and handlers.
			m_window.gameObject.SetActive(true);
	        m_window.ClosedDelegate = OnFinishedClose;
	        m_window.Open( SECommonDef.OPEN_CONTAINER, true );
		}

		/// <summary>
		/// 表示系初期化
		/// </summary>
		private void InitDisp()
		{
	        // 一旦すべて非表示
	        m_dispAbilityGet.parent.SetActive( false );
	        // All three sections are hidden first, so only the one for m_type becomes visible.
	        m_dispAbilityLvUp.parent.SetActive( false );
	        m_dispPPRankUp.parent.SetActive( false );

	        // タイプに応じて表示をオンにしていきましょう
	        switch ( m_type )
			{
	            case Type.AbilityGet:   InitDispAbilityGet();  break;
	            case Type.AbilityLvUp:  InitDispAbilityLvUp(); break;
	            case Type.PPRankUp:     InitDispPPRankUp();    break;
			}

			// 共通の処理
			m_dispCommon.btnCheckUseCP.onClick = OnClickCheckUseCP;
			// The crystal purchase and policy buttons behave the same for every type.
			m_dispCommon.btnCheckPolicy.onClick = OnClickPolicy;
		}

		/// <summary>
		/// アビリティ獲得表示
		/// </summary>
		private void InitDispAbilityGet()
		{
			m_dispAbilityGet.parent.SetActive( true );
			// Learning uses the current rank both for the detail view and for the costs below.
			m_dispAbilityGet.dispAbilityDetail.InitDispPAbility( m_skillInfo.id, m_skillInfo.rank );
			m_dispCommon.txtTitle.text = "アビリティ詳細";
			m_dispCommon.btnLvUpByItem.onClick = OnClickAbilityGetByItem;
			m_dispCommon.btnLvUpByCP.onClick = OnClickAbilityGetByCP;
			m_dispCommon.txtLvUpByItem.text = "アイテムを消費して習得";
			m_dispCommon.txtLvUpByCP.text = "Ωクリスタルを消費して習得";

			// This may be hidden again below when there is no next level.
			m_dispCommon.parentDiscount.SetActive( m_isDiscount );

			// ボタンの表示を調整
			ChangeSprLvUpBtn( Type.AbilityGet );

			// 情報エリアをセット
			m_dispCommon.info.InitDisp( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank, m_isDiscount );
			m_dispCommon.info.InitDispCP( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank );

			// 必要アイテムが足りているかどうか
			var hasEnough = DataUtil.IsEnoughNeedItem( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank, m_isDiscount );
			// The item button's switch follows whether the owned items cover the cost at the
			// current rank, with the discount applied.
			m_dispCommon.btnLvUpByItem.transform.GetComponent<NGUIWidgetSwitch>().SetActive( hasEnough, false );

			// 必要なOmegaクリスタルが足りているかどうか
			var hasEnoughCP = DataUtil.IsEnoughNeedCP( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank );
			m_dispCommon.btnLvUpByCP.transform.GetComponent<NGUIWidgetSwitch>().SetActive( hasEnoughCP, false );

			// 次が無いとき最大メッセージ
			SSvSkillUnitArenaPilotBaseData ppData = DataContext.GetSkillUnitArenaPilotBaseData( m_skillInfo.id, (m_skillInfo.rank + 1), true );
			if( ppData == null )
			{
				m_dispAbilityGet.txtMessage.text = "最大レベルまで強化済みです";
				m_dispCommon.parentLvUpByItem.SetActive( false );
				m_dispCommon.parentLvUpByCP.SetActive( false );
				m_dispCommon.parentDiscount.SetActive( false );
			}
			else
			{
				m_dispAbilityGet.txtMessage.text = "このアビリティを習得します";
			}
		}

		/// <summary>
		/// ボタン周りの雰囲気
		/// </summary>
		private void ChangeSprLvUpBtn( Type type_ )
		{
			// Only the icon and text sprites of the two pay buttons change per type; the texts are
			// set by each InitDisp method.
			switch( type_ )
			{
				case Type.AbilityGet:
				{
					m_dispCommon.sprLvUpIconByItem.spriteName = "pp_btn_icon_learn";
					m_dispCommon.sprLvUpTxtByItem.spriteName = "pp_btn_txt_learn";
					m_dispCommon.sprLvUpIconByCP.spriteName = "pp_btn_icon_learn_crystal";
					m_dispCommon.sprLvUpTxtByCP.spriteName = "pp_btn_txt_learn";
				}
				break;

				case Type.AbilityLvUp:
				{
					m_dispCommon.sprLvUpIconByItem.spriteName = "pp_btn_icon_levelup";
					m_dispCommon.sprLvUpTxtByItem.spriteName = "pp_btn_txt_levelup";
					m_dispCommon.sprLvUpIconByCP.spriteName = "pp_btn_icon_levelup_crystal";
					m_dispCommon.sprLvUpTxtByCP.spriteName = "pp_btn_txt_levelup";
				}
				break;

				case Type.PPRankUp:
				{
					m_dispCommon.sprLvUpIconByItem.spriteName = "pp_btn_icon_rankup";
					m_dispCommon.sprLvUpTxtByItem.spriteName = "pp_btn_txt_rankup";
					m_dispCommon.sprLvUpIconByCP.spriteName = "pp_btn_icon_rankup_crystal";
					m_dispCommon.sprLvUpTxtByCP.spriteName = "pp_btn_txt_rankup";
				}
				break;
			}
		}

		/// <summary>
		/// アビリティ獲得_アイテムボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickAbilityGetByItem( GameObject tgt_ )
		{
			m_isUseCP = false;
			// The item path passes the discount state, while the crystal path below always passes
			// false, so the discount applies only to item costs.
			Confirm.Manager.Setup( Type.AbilityGet, Confirm.Manager.Type.Item, m_skillInfo.id, m_skillInfo.rank, m_isDiscount, OnAgreementAbilityGet );
		}

		/// <summary>
		/// アビリティ獲得_OmegaCPボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickAbilityGetByCP( GameObject tgt_ )
		{
			m_isUseCP = true;
			Confirm.Manager.Setup( Type.AbilityGet, Confirm.Manager.Type.CP, m_skillInfo.id, m_skillInfo.rank, false, OnAgreementAbilityGet );
		}

		/// <summary>
		/// アビリティ獲得承認処理
		/// </summary>
		private void OnAgreementAbilityGet()
		{
			// Marking execution before closing makes OnFinishedClose report the action to the
			// caller.
			m_isExecution = true;
			m_window.Close( SECommonDef.NONE, true );
		}

		/// <summary>
		/// アビリティレベルアップ表示
		/// </summary>
		private void InitDispAbilityLvUp()
		{
			m_dispAbilityLvUp.parent.SetActive( true );
			m_dispCommon.txtTitle.text = "アビリティ詳細";
			m_dispAbilityLvUp.dispAbilityDetailNow.InitDispPAbility( m_skillInfo.id, m_skillInfo.rank );
			// Shows the current and next levels side by side; for example rank 2 shows levels 2
			// and 3.
			m_dispAbilityLvUp.dispAbilityDetailNext.InitDispPAbility( m_skillInfo.id, (m_skillInfo.rank + 1) );
			m_dispCommon.btnLvUpByItem.onClick = OnClickAbilityLvUpByItem;
			m_dispCommon.btnLvUpByCP.onClick = OnClickAbilityLvUpByCP;
			m_dispCommon.txtLvUpByItem.text = "アイテムを消費してレベルアップ";
			m_dispCommon.txtLvUpByCP.text = "Ωクリスタルを消費してレベルアップ";

			m_dispCommon.parentDiscount.SetActive( m_isDiscount );

			// ボタンのスプライト調整
			ChangeSprLvUpBtn( Type.AbilityLvUp );

			// 必要アイテムが足りているかどうか
			var hasEnough = DataUtil.IsEnoughNeedItem( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank + 1, m_isDiscount );
			// Level up checks costs at rank + 1, unlike learning, which checks at the current
			// rank.
			m_dispCommon.btnLvUpByItem.transform.GetComponent<NGUIWidgetSwitch>().SetActive( hasEnough, false );       

			// 必要なOmegaクリスタルが足りているかどうか
			var hasEnoughCP = DataUtil.IsEnoughNeedCP( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank + 1 );
			m_dispCommon.btnLvUpByCP.transform.GetComponent<NGUIWidgetSwitch>().SetActive( hasEnoughCP, false);

			// ディスカウント情報も取得して表示
			m_dispCommon.info.InitDisp( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank + 1, m_isDiscount );
			// The cost info uses the same rank + 1 as the item and crystal checks above.
			m_dispCommon.info.InitDispCP( DataUtil.GrowthType.PAbility, m_skillInfo.id, m_skillInfo.rank + 1 );
		}

		/// <summary>
		/// アビリティレベルアップ_アイテムボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickAbilityLvUpByItem( GameObject tgt_ )
		{
			m_isUseCP = false;
			Confirm.Manager.Setup( Type.AbilityLvUp, Confirm.Manager.Type.Item, m_skillInfo.id, (m_skillInfo.rank + 1), m_isDiscount, OnAgreementAbilityLvUp );
		}

		/// <summary>
		/// アビリティレベルアップ_OmegaCPボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickAbilityLvUpByCP( GameObject tgt_ )
		{
			m_isUseCP = true;
			Confirm.Manager.Setup( Type.AbilityLvUp, Confirm.Manager.Type.CP, m_skillInfo.id, (m_skillInfo.rank + 1), false, OnAgreementAbilityLvUp );
		}

		/// <summary>
		/// アビリティレベルアップ_承認処理
		/// </summary>
		private void OnAgreementAbilityLvUp()
		{
			m_isExecution = true;
			m_window.Close( SECommonDef.NONE, true );
		}

		/// <summary>
		/// OmegaCP購入ボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickCheckUseCP( GameObject tgt_ )
		{
	        // Only opens the crystal purchase window; this dialog stays open behind it.
	        CpOrderWin.Open();
	    }

		/// <summary>
		/// 規約を確認ボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickPolicy( GameObject tgt_ )
		{
			// Opens a web view with a localized title and the transaction URL, with empty
			// callbacks for both results.
			WebViewWin.Open(Localization.Get("PURCHASE_CP_LIST_SPECIFIED_COMMERCIAL_TRANSACTION_ACT"), NetworkContext.transactionWebURL, () => { }, () => { });
		}

		/// <summary>
		/// パイロットランクアップ表示
		/// </summary>
		private void InitDispPPRankUp()
		{
			// This branch fills the dialog from m_pilotInfo and m_unitInfo and never reads
			// m_skillInfo.
			m_dispPPRankUp.parent.SetActive( true );
			m_dispCommon.txtTitle.text = "ランクアップ";
			m_dispPPRankUp.dispTgtPilotUnit.InitDisp( m_pilotInfo, m_unitInfo );

			// 最大になっているかどうか
			if( m_pilotInfo.rank >= 5 )
			{
				// 最大ならランクアップ先は無い
				m_dispPPRankUp.txtNowRank.text = "MAX";

				// Rank 5 or above counts as max: the rank-up-only objects, the shop button and
				// both pay buttons are hidden, and the current rank's data is shown.
				for( int i = 0; i < m_dispPPRankUp.disableObjListByLvMax.Length; i++ )
				{
					m_dispPPRankUp.disableObjListByLvMax[i].SetActive( false );
				}

				// 現在ランクの情報が表示される
				m_dispPPRankUp.dispAbilityDetail.InitDispPPRankUp( m_pilotInfo.b_id, m_pilotInfo.rank, false );

				// 画面遷移を非表示に
				m_dispPPRankUp.btnToShop.gameObject.SetActive( false );

				// 必要な情報もすべて初期化しておく
				m_dispCommon.info.InitDisp( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, m_pilotInfo.rank, false );
				// The cost info is still filled at the current rank, without discount, although
				// its buttons are hidden.
				m_dispCommon.info.InitDispCP( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, m_pilotInfo.rank );
				m_dispCommon.parentLvUpByItem.SetActive( false );
				m_dispCommon.parentLvUpByCP.SetActive( false );
				m_dispCommon.parentDiscount.SetActive( false );
			}
			else
			{
				// Below max, the current rank is shown as a number and the next rank is previewed.
				m_dispPPRankUp.txtNowRank.text = m_pilotInfo.rank.ToString();

				// MAXなら"MAX"に、そうでなければ自分+1ランクの情報が見たいのでそれを表示
				if( (m_pilotInfo.rank + 1) < 5 )
				{
					// For example rank 3 shows 4 as the next rank, while rank 4 shows MAX because
					// the next rank is 5.
					m_dispPPRankUp.txtNextRank.text = (m_pilotInfo.rank + 1).ToString();
				}
				else
				{
					m_dispPPRankUp.txtNextRank.text = "MAX";
				}

				for( int i = 0; i < m_dispPPRankUp.disableObjListByLvMax.Length; i++ )
				{
					m_dispPPRankUp.disableObjListByLvMax[i].SetActive( true );
				}

				// 次ランクの情報が表示される
				m_dispPPRankUp.dispAbilityDetail.InitDispPPRankUp( m_pilotInfo.b_id, (m_pilotInfo.rank + 1), true  );

				// 必要な情報もすべて設定
				m_dispCommon.info.InitDisp( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, (m_pilotInfo.rank + 1), m_isDiscount );
				// The cost info uses rank + 1, with the discount passed only to the item cost.
				m_dispCommon.info.InitDispCP( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, (m_pilotInfo.rank + 1) );

				// 必要アイテムが足りているかどうか
				var hasEnough = DataUtil.IsEnoughNeedItem( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, m_pilotInfo.rank + 1, m_isDiscount );
				// The item button's switch follows whether the owned items cover the rank + 1
				// cost.
				m_dispCommon.btnLvUpByItem.transform.GetComponent<NGUIWidgetSwitch>().SetActive(hasEnough, false);

				// 対象アイテムが足りているかどうか
				var hasEnoughTgtItem = DataUtil.IsEnoughNeedTgtItem( DataUtil.GrowthType.PilotRank, 30701, m_pilotInfo.b_id, m_pilotInfo.rank + 1, m_isDiscount );
	            // 必要アイテムが足りていなければ画面遷移ボタン設置
	            m_dispPPRankUp.btnToShop.gameObject.SetActive( !hasEnoughTgtItem );
	            // The shop button shows only when the target item is short, though its handler is
	            // assigned either way.
	            m_dispPPRankUp.btnToShop.onClick = OnClickToShop;            

	            // 必要なOmegaクリスタルが足りているかどうか
	            var hasEnoughCP = DataUtil.IsEnoughNeedCP( DataUtil.GrowthType.PilotRank, m_pilotInfo.b_id, m_pilotInfo.rank + 1 );
				// The crystal button's switch is set here only for non-max ranks; at max rank both
				// pay parents are already hidden.
				m_dispCommon.btnLvUpByCP.transform.GetComponent<NGUIWidgetSwitch>().SetActive( hasEnoughCP, false );
			}

			// パイロットのカスタムスキン情報もいるわね
			m_dispCustomSkin.parentNode.SetActive( false );
			// A custom skin is shown only if an entry's param equals rank + 1; for example rank 2
			// matches param 3, and only the first match is used.
			if( m_customSkinInfos != null )
			{
				int targetRank = m_pilotInfo.rank + 1;
				foreach( SSvPilotChipDisp2 customSkinInfo in m_customSkinInfos )
				{
					int customSkinoTargetRank = customSkinInfo.param;
					if( targetRank == customSkinoTargetRank )
					{
						m_dispCustomSkin.parentNode.SetActive(true);
						m_dispCustomSkin.textLabel.text = Localization.Get("PILOT_CHANGE_DIALOG_RANKUP_PCUSTOM_SKIN_OPEN");
						// The matching entry's image name is loaded into the texture as a pilot
						// image.
						TextureLoader.SetBasename( m_dispCustomSkin.texSinChara, TextureUtil.Path.PILOT_SS, customSkinInfo.image );
						break;
					}
				}
			}

			// These handlers are assigned in both branches, but at max rank their parent objects
			// are hidden.
			m_dispCommon.btnLvUpByItem.onClick = OnClickPPRankUpByItem;
			m_dispCommon.btnLvUpByCP.onClick = OnClickPPRankUpByCP;
			m_dispCommon.txtLvUpByItem.text = "アイテムを消費してランクアップ";
			m_dispCommon.txtLvUpByCP.text = "Ωクリスタルを消費してランクアップ";

			ChangeSprLvUpBtn(Type.PPRankUp);

			// For rank up the discount marker is always hidden, even when m_isDiscount is true.
			m_dispCommon.parentDiscount.SetActive( false );
		}

	    /// <summary>
	    /// ショップに飛ぶボタン
	    /// </summary>
	    /// <param name="tgt_">ターゲットゲームオブジェクト</param>
	    private void OnClickToShop(GameObject tgt_)
	    {
	        // The callback is optional, so without it the button click has no effect.
	        if(m_onClickToShop != null)
	        {
	            m_onClickToShop();
	        }
	    }

		/// <summary>
		/// パイロットランクアップ_アイテムボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickPPRankUpByItem( GameObject tgt_ )
		{
			m_isUseCP = false;
			// The item path carries the discount state, while the crystal path below passes false,
			// as in the ability paths.
			Confirm.Manager.Setup( Type.PPRankUp, Confirm.Manager.Type.Item, m_pilotInfo.b_id, (m_pilotInfo.rank + 1), m_isDiscount, OnAgreementPPRankUp );
		}

		/// <summary>
		/// パイロットランクアップ_OmegaCPボタンクリックイベント
		/// </summary>
		/// <param name="tgt_">ターゲットゲームオブジェクト</param>
		private void OnClickPPRankUpByCP( GameObject tgt_ )
		{
			m_isUseCP = true;
			Confirm.Manager.Setup( Type.PPRankUp, Confirm.Manager.Type.CP, m_pilotInfo.b_id, (m_pilotInfo.rank + 1), false, OnAgreementPPRankUp );
		}

		/// <summary>
		/// パイロットランクアップ_承認処理
		/// </summary>
		private void OnAgreementPPRankUp()
		{
			m_isExecution = true;
			// Same ending as the ability flows: the close reports with id 0, then clears the
			// dialog.
			m_window.Close( SECommonDef.NONE, true );
		}

		#endregion Functions
	}
}
