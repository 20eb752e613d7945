/*
 * Drives a captain icon that opens a layered detail window on a long press or a button tap, with
 * text-info viewers for the ship and the captain. Init sets the icon texture and press listener
 * and puts m_Proc into the ready state. Update runs the current m_Proc.Func once per frame. Touch
 * callbacks only set tap flags, and the Exec* state methods read those flags on the next frame and
 * switch m_Proc.Func. Panels are made through UIManager inside the m_groupName group. They are
 * found again by name, and BacktoModeReady removes them when the window closes.
 */
#define RECORD_ACTION_LOG

using System;
using UnityEngine;

/**
 * @class IconBaseShip
 * 艦アイコン管理クラス
 */
public class IconBaseShip : IconTransformBase {

	#region enum
	/// <summary>
	/// Current window layout. CLOSE means no detail window is open, SHIP_MAIN shows the detail
	/// panel, and the two viewer modes show a text info window for the ship or the captain.
	/// </summary>
	public enum WINDOW_MODE
	{
		CLOSE = 0,
		SHIP_MAIN,
		SHIP_VIEWER,
		CAPTAIN_VIEWER,
	};
	#endregion

	#region UnityHandle
	public GameObject m_objIconBtn;
	public UISprite m_sprLimitBreak;			//!< 限界突破
	/// <summary>
	/// Optional transform whose local position is saved at press time. If it drifts more than 7
	/// units before the long press fires, the press is cancelled.
	/// </summary>
	public Transform m_movingObj = null;
	#endregion

	#region member
	/// <summary>
	/// The name constants are the keys passed to UIManager.GetUIObject and RemoveUIObject to find
	/// panels made from the matching file path.
	/// </summary>
	private const string m_prefabBgDetailFile   = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_ship.prefab";
	private const string m_prefabBgDetailName   = "panel_unit_card_bg_ship";
	private const string m_prefabShipDetailFile = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_ship.prefab";
	private const string m_prefabShipDetailName = "panel_unit_card_detail_ship";

	/// <summary>
	/// Hierarchy paths to buttons inside the background panel. They are looked up only after that
	/// panel is instantiated, to wire the click handlers.
	/// </summary>
	private const string m_objBtnShip			= "panel_unit_card_bg_ship/anc_top_right/panel_btns/btn_detail";
	private const string m_objBtnBack			= "panel_unit_card_bg_ship/anc_top_right/panel_btns/btn_back";
	private const string m_objBtnShipViewer   	= "panel_unit_card_bg_ship/anc_bottom_left/script_characontroller/holder_ship/null_ship/tex_ship";
	private const string m_objBtnCaptainViewer	= "panel_unit_card_bg_ship/anc_bottom_left/script_characontroller/holder_captain/null_captain/tex_captain";

	/// <summary>
	/// Set when the background and detail panels are instantiated. UpdateExistPanels uses them to
	/// push detail data into the panels.
	/// </summary>
	private IconShipViewBGPanel    m_view_bg_panel;
	private IconShipViewShipPanel  m_view_ship_panel;
	
	/// <summary>
	/// m_Press is true while the finger is down, m_Time holds the seconds since the press, and
	/// m_TouchPos holds m_movingObj's position at press time.
	/// </summary>
	private bool   m_Press;
	private float  m_Time;
	private Vector2 m_TouchPos;

	private GameObject m_detailParentObj;

	/// <summary>
	/// Set by InitTraderMode. It stops ExecIconModeReady from requesting card detail and makes
	/// ExecIconModeShipDetail ignore viewer taps.
	/// </summary>
	private bool                  m_is_trader_mode = false;
	private System.Action         m_trader_backbtn_delegate = null;

	/// <summary>
	/// When set, UpdateExistPanels shows the data's max status and enables the max-mode UI on the
	/// ship panel.
	/// </summary>
	private bool                  m_force_status_max = false;

	/// <summary>
	/// Kept by InitTraderMode so LvUpTraderMode can refresh the detail panel with the same view,
	/// item and enforce flag.
	/// </summary>
	private TraderShipItemData    mShipItem;
	private bool                  mIsEnforce = false;
	private TraderView            mTraderView = null;

	/// <summary>
	/// The Touch*_cb handlers set these flags and the Exec* state methods read them. ExecChangeMode
	/// and BacktoModeReady clear them all, so a tap from the previous mode is never acted on in the
	/// next one.
	/// </summary>
	private bool		          m_icon_ship_detail_tapped     = false;
	private bool		          m_icon_close_window_tapped    = false;
	private bool		          m_icon_ship_viewer_tapped     = false;
	private bool		          m_icon_captain_viewer_tapped  = false;
	private bool		          m_icon_viewer_close_tapped    = false;
	private bool				  m_show_txt_info_tapped        = false;

	/// <summary>
	/// Scene name taken in Init. It wraps every panel instantiation and removal in a UIManager
	/// group.
	/// </summary>
	private string                m_groupName = string.Empty;

	/// <summary>
	/// Values of 0 or below mean the locally built SSvCaptain is used as detail data. A positive
	/// value makes ExecIconModeReady request details through m_UpdateConnector, unless details are
	/// remembered or trader mode is on.
	/// </summary>
	protected long                 m_uniq_id    = -1;
	/// <summary>
	/// Fetches card detail. OnDestroy aborts it if a request is still running.
	/// </summary>
	private UserCardDetailConnector   m_UpdateConnector = new UserCardDetailConnector();
	/// <summary>
	/// Sent with the detail request. UpdateExistPanels also tells the ship panel whether it is
	/// still -1.
	/// </summary>
	private int                    m_user_id = -1;
	
	/// <summary>
	/// m_mode_memo_before_viewer records the mode that was active before a viewer opened, so
	/// CloseViewer can return to it. It resets to SHIP_MAIN.
	/// </summary>
	private IconBaseShip.WINDOW_MODE    m_mode = IconBaseShip.WINDOW_MODE.CLOSE;
	private IconBaseShip.WINDOW_MODE    m_mode_memo_before_viewer = IconBaseShip.WINDOW_MODE.SHIP_MAIN;

	/// <summary>
	/// When true, ExecIconModeReady sends no request and InitPanelBG fills the background panel
	/// from m_shipDetailData.
	/// </summary>
	protected bool               m_isDetailRemembered = false;
	protected SSvCaptain         m_shipDetailData     = null;

	/// <summary>
	/// State machine. Func holds the current Exec* method, and comparing Func to a method group
	/// identifies the state. OnDestroy sets it to null, so BacktoModeReady checks it before use.
	/// </summary>
	protected Procedure		     m_Proc = new Procedure();

	/// <summary>
	/// Stored by InitPanelBG and invoked by BacktoModeReady after the windows are removed.
	/// </summary>
	System.Action                  m_on_detail_close = null;

	protected IconDetailTxtInfoController m_txt_info_ctrl;
	
	protected int			     m_rarity = 0;
	#endregion

	#region Operation
	/// <summary>
	/// onPress handler. Press down starts the timer from 0, and release clears m_Press, so
	/// UpdatePressInfo stops counting.
	/// </summary>
	public void OnIconPressed(GameObject go, bool is_down)
	{
		m_Press         = is_down;
		m_Time          = 0;
		if( m_movingObj != null ) 
		{
			m_TouchPos = new Vector2( m_movingObj.localPosition.x, m_movingObj.localPosition.y );
		}
	}
	/// <summary>
	/// Runs from Update only in the ready state. For example, at 60 fps each frame adds about
	/// 0.0167, so about 31 held frames push m_Time past 0.5 and flag the detail open, which
	/// ExecIconModeReady acts on next frame. Clearing m_Press stops it firing again while the
	/// finger stays down.
	/// </summary>
	protected void UpdatePressInfo()
	{
		if ( m_Press )
		{
			m_Time += Time.deltaTime;
			
			// The movement check runs before the timeout, so a drag in the same frame cancels the
			// press first.
			CheckFingerMoveDistance();
			
			if ( m_Time > 0.5 )
			{
 				SeManager.PlaySE( SECommonDef.SELECT, false );
				TouchIconShowShipDetail_cb( null );
				m_Press = false;
				m_Time  = 0;
			}
		}
	}
	
	/// <summary>
	/// Sums the x and y distances since the press. For example, moving from (0,0) to (5,3) gives 8,
	/// which is more than 7, so the press is cancelled, while (4,3) gives exactly 7 and keeps it. A
	/// finger move reported by MenuUIExtentions also cancels the press, even without m_movingObj.
	/// </summary>
	protected void CheckFingerMoveDistance()
	{
		if( m_movingObj != null ) 
		{
			float diff = Math.Abs( m_movingObj.localPosition.x - m_TouchPos.x ) + Math.Abs( m_movingObj.localPosition.y - m_TouchPos.y );
			if( diff > 7.0 )
			{
				m_TouchPos = Vector2.zero;
				m_Press    = false;
				m_Time     = 0;
			}
		}
		if( MenuUIExtentions.IsFingerMoved() ) 
		{
			m_TouchPos = Vector2.zero;
			m_Press    = false;
			m_Time     = 0;
		}
	}
	
	
	/// <summary>
	/// Shows or hides the cached panels without destroying them or changing the state.
	/// </summary>
	public void SetWindowVisible(bool is_visible)
	{
		if( m_view_bg_panel != null ) 
		{
			m_view_bg_panel.gameObject.SetActive( is_visible );
		}
		if( m_view_ship_panel != null ) 
		{
			m_view_ship_panel.gameObject.SetActive( is_visible );
		}
	}
	
	/// <summary>
	/// Static, and it looks the panel up by name, so it reports a detail panel opened by any icon.
	/// IsThisIconWindowOpening checks only this instance's state.
	/// </summary>
	public static bool IsAnyIconWindowOpening()
	{
		GameObject detail_window = UIManager.GetUIObject (m_prefabShipDetailName);
		if( detail_window != null && detail_window.activeSelf ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Does nothing until the detail panel has been created.
	/// </summary>
	public void EnableTraderBtns()
	{
		if( m_view_ship_panel != null ) 
		{
			m_view_ship_panel.SetYesBtnActive(true);
			m_view_ship_panel.SetNoBtnActive(true);
		}
	}
	
	#region ShipWindow Operation
	/// <summary>
	/// Only in SHIP_MAIN does this play the detail panel's exit animation. In the other modes
	/// nothing is animated out.
	/// </summary>
	private void QuitCurrentWindow()
	{
		// right-detail-window
		if (m_mode == IconBaseShip.WINDOW_MODE.SHIP_MAIN) 
		{
			GameObject detail_window = UIManager.GetUIObject (m_prefabShipDetailName);
 			if (detail_window != null) 
			{
				detail_window.GetComponent<CardDetailPanelShip> ().WindowOut ();
			}
		} 
 		
	}
	
	/// <summary>
	/// Skips the save while already in a viewer, so switching between viewers keeps the mode that
	/// came before the first viewer.
	/// </summary>
	private void MemorizeCurrentMode()
	{
		if (m_mode == IconBaseShip.WINDOW_MODE.SHIP_VIEWER || m_mode == IconBaseShip.WINDOW_MODE.CAPTAIN_VIEWER) {
		} else {
			m_mode_memo_before_viewer = m_mode;
		}
	}
	
	private void ResetMemorizedMode()
	{
		m_mode_memo_before_viewer = IconBaseShip.WINDOW_MODE.SHIP_MAIN;
	}
	
	/// <summary>
	/// Looks up the transformer inside the background panel and returns null while that panel is
	/// absent. Ship-side methods drive m_objs[0] and captain-side methods drive m_objs[1].
	/// </summary>
	private ObjectGroupTransformer GetCharaController()
	{
		GameObject chara_controller = UIManager.GetUIObject("panel_unit_card_bg_ship/anc_bottom_left/script_characontroller");
		if (chara_controller != null) {
			return chara_controller.GetComponent<ObjectGroupTransformer>();
		}
		return null;
	}
 	/// <summary>
 	/// Creates the parent object under the default 2D UI root on first use only. A back_delegate
 	/// passed on later calls is ignored until RemoveInstantiatedWindows or OnDestroy destroys the
 	/// parent. Its close delegate always ends in TouchIconCloseWindow_cb.
 	/// </summary>
 	private GameObject GetDetailParentObj(System.Action back_delegate = null)
	{
		if (m_detailParentObj == null) 
		{
			m_detailParentObj = new GameObject("panel_detial_parent");
			m_detailParentObj.transform.parent = UIManager.DefaultUIRoot2D.transform;
            m_detailParentObj.transform.localScale = Vector3.one;

			var cdm = m_detailParentObj.AddComponentOnce<CardDetailManager>();
			cdm.CloseDelegate = () => {
				// back_delegate is skipped in the detail state, because the close there runs
				// through BacktoModeReady, which invokes m_on_detail_close.
				if( back_delegate != null && m_Proc.Func != ExecIconModeShipDetail )
				{
					back_delegate();
				}
 				TouchIconCloseWindow_cb(null);
			};
			
		}
		return m_detailParentObj;
	}
	
	/// <summary>
	/// On failure, or on an empty response, the panels keep whatever they already show.
	/// </summary>
	private void callback_WaitRequestUserCardDetail( bool success )
	{
		if (success) {
			
			if (m_UpdateConnector.m_resUserCardDetail != null) {
				MemorizeUnitDetailData();
				UpdateExistPanels(false);
			}
		}
		
	}
	private void MemorizeUnitDetailData()
	{
		m_shipDetailData = m_UpdateConnector.m_resUserCardDetail.cap;
	}
	
	/// <summary>
	/// A hidden holder that is not at its Target2 position is first snapped to its target. This
	/// makes both holders animate back to default from there.
	/// </summary>
	private void TransformCharacterShowBoth()
	{
		var chara_controller = GetCharaController();
		if (chara_controller != null) {
			if (!chara_controller.m_objs [0].IsInTarget2Position (true) && !chara_controller.m_objs [0].gameObject.activeSelf) {
				chara_controller.m_objs [0].SetPosToTarget_cb ();
			}	
			chara_controller.m_objs [0].gameObject.SetActive (true);
			chara_controller.m_objs [0].TransformToDefault_cb (false);
			
			if (!chara_controller.m_objs [1].IsInTarget2Position (true) && !chara_controller.m_objs [1].gameObject.activeSelf) {
				chara_controller.m_objs [1].SetPosToTarget_cb ();
			}	
			chara_controller.m_objs [1].gameObject.SetActive (true);
			chara_controller.m_objs [1].TransformToDefault_cb (false);
			
		}
	}
	/// <summary>
	/// left_both_hidden is true unless both holders are active. It picks whether a hidden ship
	/// holder starts from its target or its default position. is_goto_center picks Target2 over
	/// Target, and the captain holder is hidden and reset.
	/// </summary>
	private void TransformCharacterShowShipOnly(bool is_goto_center = false)
	{
		var chara_controller = GetCharaController();
		if (chara_controller != null) {
			bool left_both_hidden = !(chara_controller.m_objs [0].gameObject.activeSelf 
					&& chara_controller.m_objs [1].gameObject.activeSelf );
			if (!chara_controller.m_objs [0].IsInTarget2Position (true) && !chara_controller.m_objs [0].gameObject.activeSelf) {
				if (left_both_hidden) {
					chara_controller.m_objs [0].SetPosToTarget_cb ();
				} else {
					chara_controller.m_objs [0].SetPosToDefault_cb ();
				}
			}	
			
			chara_controller.m_objs [0].gameObject.SetActive (true);
			if (is_goto_center) {
				chara_controller.m_objs [0].TransformToTarget2_cb (false);
			} else {
				chara_controller.m_objs [0].TransformToTarget_cb (false);
			}
			
			chara_controller.m_objs [1].gameObject.SetActive (false);
			chara_controller.m_objs [1].SetPosToDefault_cb ();
			chara_controller.m_objs [1].TransformToTarget_cb (false);
		}
	}
	/// <summary>
	/// Mirror of TransformCharacterShowShipOnly with the holders swapped. Here the captain holder
	/// m_objs[1] is shown and the ship holder m_objs[0] is hidden.
	/// </summary>
	private void TransformCharacterShowCaptainOnly(bool is_goto_center = false)
	{
		var chara_controller = GetCharaController();
		if (chara_controller != null) 
		{
			bool left_both_hidden = !(chara_controller.m_objs [0].gameObject.activeSelf 
					&& chara_controller.m_objs [1].gameObject.activeSelf );
			if (!chara_controller.m_objs [1].IsInTarget2Position (true) && !chara_controller.m_objs [1].gameObject.activeSelf) {
				if (left_both_hidden) {
					chara_controller.m_objs [1].SetPosToTarget_cb ();
				} else {
					chara_controller.m_objs [1].SetPosToDefault_cb ();
				}
			}
			chara_controller.m_objs [1].gameObject.SetActive (true);
			if (is_goto_center) {
				chara_controller.m_objs [1].TransformToTarget2_cb (false);
			} else {
				chara_controller.m_objs [1].TransformToTarget_cb (false);
			}
			
			chara_controller.m_objs [0].gameObject.SetActive (false);
			chara_controller.m_objs [0].SetPosToDefault_cb ();
			chara_controller.m_objs [0].TransformToTarget_cb (false);
		}
	}
	
	#endregion
	
	/// <summary>
	/// A negative ship_id hides the icon and removes the press handler but leaves m_Proc as it was.
	/// An empty scene name sets Func to null, so no state runs. Otherwise a level-1 captain with
	/// uid -1 is built for the icon, and the ready state is entered only if SetIcon finds base
	/// data.
	/// </summary>
	public void Init(
			int ship_id,
			long uniq_id = 0,
			int user_id = -1,
			bool is_status_max = false,
			bool disable_press = false,
			bool disable_effect = false
					)
	{
		m_user_id = user_id;
		m_force_status_max = is_status_max;
		
		if( ship_id < 0 ) 
		{
			this.SetIconVisible( false );
			this.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}
		else 
		{
			this.SetIconVisible( true );
		}
		
		if (SceneManager.CurrentScene.name == string.Empty) 
		{
			m_Proc.Func = null;
		} 
		else 
		{
			m_groupName 	             = SceneManager.CurrentScene.name;

			SSvCaptain captain           = new SSvCaptain();
			captain.bid 	             = ship_id;
			captain.uid		             = -1;
			captain.lv		             = 1;
			captain.exp			         = 0;
			captain.is_lock		         = 0;
			captain.limit		         = 0;
				
			m_uniq_id                    = uniq_id;
			if( m_uniq_id <= 0 ) 
			{
				m_shipDetailData 		 = captain;
			}
			if( this.SetIcon(captain, disable_effect) ) 
			{
				if( !disable_press ) 
				{
					this.m_objIconBtn.GetComponent<UIEventListener>().onPress = this.OnIconPressed;
				}
				// With disable_press set, the collider is turned off too, so the icon takes no
				// clicks at all.
				this.m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;
				m_Proc.Func = ExecIconModeReady;
			}
		}
	}
	/// <summary>
	/// Same flow as the id-based Init, but the icon uses the given data and its uid. It leaves
	/// m_force_status_max and the collider untouched.
	/// </summary>
	public void Init(SSvCaptain particular_icon_ship, bool disable_press = false, int user_id = -1)
	{
		m_user_id = user_id;
		
		if( particular_icon_ship == null ) 
		{
			this.SetIconVisible( false );
			this.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}
		else 
		{
			this.SetIconVisible( true );
		}
		
		if (SceneManager.CurrentScene.name == string.Empty) 
		{
			m_Proc.Func = null;
		} 
		else 
		{
			m_groupName 	             = SceneManager.CurrentScene.name;

			m_uniq_id                    = particular_icon_ship.uid;
			if( m_uniq_id <= 0 ) 
			{
				m_shipDetailData 		 = particular_icon_ship;
			}
			if( this.SetIcon(particular_icon_ship) ) 
			{
				if( !disable_press ) 
				{
					this.m_objIconBtn.GetComponent<UIEventListener>().onPress = this.OnIconPressed;
				}
				m_Proc.Func = ExecIconModeReady;
			}
		}
	}
	
	/// <summary>
	/// Needs InitTraderMode first, because it reads mTraderView, mShipItem and m_view_ship_panel
	/// set there.
	/// </summary>
	public void LvUpTraderMode(
			System.Action<SSvTraderShip> request_ship_trade,
			System.Action BackDelegate
			)
	{
		m_view_ship_panel.UpdatePanelnfoTraderMode(
				mTraderView, mShipItem.shipInfo, mIsEnforce,
				request_ship_trade, BackDelegate, isLvUp: true);
	}

	/// <summary>
	/// Opens the detail window straight into the detail state, skipping the ready state and the
	/// detail request. The back button is hidden and BackDelegate goes to the ship panel. Panels
	/// that already exist are reused without new data.
	/// </summary>
	public void InitTraderMode(
			TraderView traderView,
			TraderShipItemData item_data,
			bool is_enforce,
			System.Action<SSvTraderShip> request_ship_trade,
			System.Action BackDelegate
			
			)
	{
		mTraderView = traderView;
		mShipItem = item_data;
		mIsEnforce = is_enforce;

		m_is_trader_mode = true;

		// Other panels are moved out only when coming from a closed window, so reopening does not
		// repeat it.
		if (m_mode == WINDOW_MODE.CLOSE) 
		{
			MoveOtherPanelOut ();
		}
		ResetTouchStates ();
		
		// bg-panel ###################################################
		GameObject panel_bg = UIManager.GetUIObject(m_prefabBgDetailName);
		if (panel_bg == null) {
			UIManager.BeginGroup(m_groupName);
			GameObject instance_bg = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabBgDetailFile) ) as GameObject;
			
			UIManager.GetUIObject(m_objBtnBack).SetActive(false);
			UIManager.GetUIObject(m_objBtnShip).GetComponent<UIEventListener>().onClick = TouchIconShowShipDetail_cb;

			UIManager.GetUIObject(m_objBtnShipViewer).GetComponent<UIEventListener>().onClick += this.TouchIconShowShipViewer_cb;
			UIManager.GetUIObject(m_objBtnCaptainViewer).GetComponent<UIEventListener>().onClick += this.TouchIconShowCaptainViewer_cb;
			
			m_view_bg_panel = instance_bg.GetComponent<IconShipViewBGPanel>();
			m_view_bg_panel.UpdatePanelnfo(item_data.shipInfo);
			m_txt_info_ctrl = m_view_bg_panel.m_txt_info_ctrl;
			
			UIManager.EndGroup();
		} 

		var btn_object = UIManager.GetUIObject(m_objBtnShip);

		// right-detail-panel ###################################################
		QuitCurrentWindow ();
		GameObject panel = UIManager.GetUIObject(m_prefabShipDetailName);
		if (panel == null) 
		{
			UIManager.BeginGroup(m_groupName);
			panel = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load( m_prefabShipDetailFile ) ) as GameObject;
			m_view_ship_panel = panel.GetComponent<IconShipViewShipPanel>();
			m_view_ship_panel.UpdatePanelnfoTraderMode(
					traderView, item_data.shipInfo, is_enforce,
					request_ship_trade, BackDelegate);
			UIManager.EndGroup();
		}
		
		// Setting the out position before WindowIn makes a reused panel slide in again instead of
		// staying put.
		if( panel != null ) 
		{
			panel.GetComponent<CardDetailPanelShip>().WindowSetPosOut ();
			panel.GetComponent<CardDetailPanelShip>().WindowIn();
		}
		
		btn_object.SetActive (false);

		TransformCharacterShowBoth ();
		
		m_mode                   = WINDOW_MODE.SHIP_MAIN;
		
		m_trader_backbtn_delegate = BackDelegate;

		m_Proc.Func 			 = ExecIconModeShipDetail;
	}
	
	/// <summary>
	/// Instantiates a new background panel on every call and parents it under the detail parent.
	/// Handlers are added to that instance's buttons. Data is filled here only when details are
	/// remembered; otherwise UpdateExistPanels or the request callback fills it later.
	/// </summary>
	public void InitPanelBG(System.Action back_delegate = null)
	{
		UIManager.BeginGroup(m_groupName);
		GameObject instance_bg = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabBgDetailFile) ) as GameObject;
		instance_bg.transform.parent = GetDetailParentObj(back_delegate).transform;
		UIManager.GetUIObject(m_objBtnBack).GetComponent<UIEventListener>().onClick += TouchIconCloseWindow_cb;	//		back btn.
		m_on_detail_close = back_delegate;
		UIManager.GetUIObject(m_objBtnShip).GetComponent<UIEventListener>().onClick += TouchIconShowShipDetail_cb;

		UIManager.GetUIObject(m_objBtnShipViewer).GetComponent<UIEventListener>().onClick += this.TouchIconShowShipViewer_cb;
		UIManager.GetUIObject(m_objBtnCaptainViewer).GetComponent<UIEventListener>().onClick += this.TouchIconShowCaptainViewer_cb;
		
		m_view_bg_panel = instance_bg.GetComponent<IconShipViewBGPanel>();
		if (m_shipDetailData != null)
		{
			if (m_isDetailRemembered) 
			{
				m_view_bg_panel.UpdatePanelnfo(m_shipDetailData);
			}
		}
		m_txt_info_ctrl = m_view_bg_panel.m_txt_info_ctrl;
		
		UIManager.EndGroup();
	}
	
	/// <summary>
	/// Returns false when no base data exists for bid, which keeps Init from entering the ready
	/// state. The texture and effect are applied only if the button has a UITexture.
	/// </summary>
	public bool SetIcon(SSvCaptain icon_cap, bool disable_effect = false)
	{
		SSvCaptainBaseData base_data = DataContext.GetCaptainBaseData(icon_cap.bid);
		if (base_data == null) {
			return false;
		}

		UITexture btn = this.m_objIconBtn.GetComponent<UITexture> ();
		if (btn != null) 
		{
			TextureLoader.SetID (btn, TextureUtil.Path.CAPTAIN_ICON, icon_cap.bid, null, true); 
			if (!disable_effect) 
			{
				IconBaseManager.SetEffect(btn.transform, icon_cap.bid, false, false, false);
			}
		}
		return true;
	}
	
	/// <summary>
	/// Hiding swaps in a system texture at alpha 0.005 instead of deactivating the object. Showing
	/// only restores alpha, and SetIcon sets the texture.
	/// </summary>
	private void SetIconVisible(bool is_visible)
	{
		UITexture btn = this.m_objIconBtn.GetComponent<UITexture> ();
		if (btn != null) 
		{
			if (is_visible == false) 
			{
				btn.mainTexture      = ResourceLoader.Load( "Assets/Resources/MenuUI/system/Texture/system_null" ) as Texture2D;
				btn.alpha            = 0.005f;
			} 
			else 
			{
				btn.alpha            = 1.0f;
			}
		}
	}
	
	
	private void SetWindowVisibleState(bool is_show_detail_window)
	{
		GameObject detail_window = UIManager.GetUIObject(m_prefabShipDetailName);
		if( detail_window != null ) {
			detail_window.SetActive( is_show_detail_window );
		}
	}
	
	/// <summary>
	/// When the detail panel exists and detail_window is false, the background panel and the detail
	/// parent are kept too. If no detail panel exists, the background panel is still removed.
	/// </summary>
	private void RemoveInstantiatedWindows(bool detail_window = true, bool robot_window = true, bool pilot_window = true)
	{
		UIManager.BeginGroup(m_groupName);
		bool exist_detail_window = true;
		GameObject detail_obj = UIManager.GetUIObject(m_prefabShipDetailName);
		if (detail_obj != null) {
			if (detail_window) {
				UIManager.RemoveUIObject(m_prefabShipDetailName);
			} else {
				exist_detail_window = false;
			}
		}
		
		if ( exist_detail_window ) {
			GameObject panel_bg = UIManager.GetUIObject(m_prefabBgDetailName);
			if (panel_bg != null) {
				UIManager.RemoveUIObject(m_prefabBgDetailName);
				
				GameObject.Destroy( m_detailParentObj );
				m_detailParentObj = null;
			}
		}
		UIManager.EndGroup();
	}
	
	
	/// <summary>
	/// Does nothing until m_shipDetailData is set. With m_force_status_max, the ship panel gets
	/// GetMaxStatus() of the data instead of the data itself.
	/// </summary>
	private void UpdateExistPanels(bool disable_right_panel = false)
	{
		if( m_shipDetailData != null) 
		{
			if (m_view_bg_panel != null) 
			{
				m_view_bg_panel.UpdatePanelnfo(m_shipDetailData, disable_right_panel);
			}
			if (m_view_ship_panel != null) 
			{
				m_view_ship_panel.UpdatePanelnfo( (this.m_force_status_max)? (m_shipDetailData.GetMaxStatus()) :m_shipDetailData, m_user_id == -1, disable_right_panel );
				if (m_force_status_max) 
				{
					m_view_ship_panel.EnableMaxModeUI( m_shipDetailData.bid );
				}
			}
		}
	}
	
	protected virtual void Awake()
	{
	}
	protected virtual void Start()
	{
	}
	/// <summary>
	/// The state step runs first, and press tracking runs only while the state is ready.
	/// </summary>
	protected virtual void Update()
	{
		m_Proc.Execute();

		if( m_Proc.Func == ExecIconModeReady )
		{
			UpdatePressInfo();
		}
	}
	protected virtual void OnDestroy()
	{
		if( m_UpdateConnector != null && m_UpdateConnector.IsConnecting ) 
		{
			m_UpdateConnector.Abort();
		}
		
		if ( m_detailParentObj != null) 
		{
			GameObject.Destroy( m_detailParentObj );
			m_detailParentObj = null;
		}
		
		m_Proc = null;
	}

	/// <summary>
	/// Opening switches the state to detail before any data is loaded. A local icon (uid 0 or
	/// below) fills the panels at once, while a server card fills them later in
	/// callback_WaitRequestUserCardDetail.
	/// </summary>
	private void ExecIconModeReady()
	{
		bool is_info_loading = false;
		
		if (m_icon_ship_detail_tapped) {
			GotoModeDetail();
			is_info_loading = true;
		}

		if (is_info_loading) {
			if (m_uniq_id <= 0) {
				UpdateExistPanels();
			} else if (!m_isDetailRemembered && !m_is_trader_mode) {
				m_UpdateConnector .RequestUserCardDetail (callback_WaitRequestUserCardDetail, m_uniq_id, m_user_id);
			}
		}
	}
	/// <summary>
	/// Close takes precedence over viewer taps, and the ship viewer wins over the captain viewer if
	/// both are flagged in one frame.
	/// </summary>
	private void ExecIconModeShipDetail()
	{
		if (m_icon_close_window_tapped) {
			BacktoModeReady ();
		} else {
			if (!m_is_trader_mode) {
				if (m_icon_ship_viewer_tapped) {
					GotoModeShipViewer ();
				} else if (m_icon_captain_viewer_tapped) {
					GotoModeCaptainViewer ();
				} 
			}
		}
	}
	
	/// <summary>
	/// State while the ship text window is shown. Close drops the info-close callback, slides the
	/// text out and goes back through CloseViewer. An info tap hides the text and centres the ship,
	/// entering ExecIconModeShipViewer.
	/// </summary>
	private void ExecIconModeShipTxtViewer()
	{
		if (m_icon_viewer_close_tapped) {
			if( m_txt_info_ctrl != null ) 
			{
				m_txt_info_ctrl.m_on_info_close = null;
				m_txt_info_ctrl.MoveTxtWindowOut( false, false, null );
			} 
			CloseViewer();
		}
		else if (m_show_txt_info_tapped) {
			
			TransformCharacterShowShipOnly(true);
			m_txt_info_ctrl.MoveTxtWindowOut(false,false,null);
			
			m_show_txt_info_tapped = false;
			m_Proc.Func = ExecIconModeShipViewer;
		}
	}
	/// <summary>
	/// State with the ship centred and no text. Either a close tap or an info tap brings the text
	/// window back, so leaving takes a second close tap from the text state.
	/// </summary>
	private void ExecIconModeShipViewer()
	{
		if( m_icon_viewer_close_tapped || m_show_txt_info_tapped ) {
			m_icon_viewer_close_tapped   = false;
			m_show_txt_info_tapped       = false;
			ShowShipTxtWindow();
			m_Proc.Func = ExecIconModeShipTxtViewer;
		}
	}
	
	/// <summary>
	/// Captain counterpart of ExecIconModeShipTxtViewer, leading to ExecIconModeCaptainViewer.
	/// </summary>
	private void ExecIconModeCaptainTxtViewer()
	{
		if( m_icon_viewer_close_tapped ) {
			if( m_txt_info_ctrl != null ) 
			{
				m_txt_info_ctrl.m_on_info_close = null;
				m_txt_info_ctrl.MoveTxtWindowOut( false, false, null );
			} 
			CloseViewer();
		}
		else if (m_show_txt_info_tapped) {
			
			TransformCharacterShowCaptainOnly(true);
			m_txt_info_ctrl.MoveTxtWindowOut(false,false,null);
			
			m_show_txt_info_tapped = false;
			m_Proc.Func = ExecIconModeCaptainViewer;
		}
	}
	/// <summary>
	/// Captain counterpart of ExecIconModeShipViewer.
	/// </summary>
	private void ExecIconModeCaptainViewer()
	{
		if( m_icon_viewer_close_tapped || m_show_txt_info_tapped ) {
			m_icon_viewer_close_tapped   = false;
			m_show_txt_info_tapped       = false;
			ShowCaptainTxtWindow();
			m_Proc.Func = ExecIconModeCaptainTxtViewer;
		}
	}
	

	/// <summary>
	/// A null go means a call from code, such as the CardDetailManager close delegate, so no sound
	/// plays. In the ready state this does nothing, and only a detail close is logged.
	/// </summary>
	public void TouchIconCloseWindow_cb(GameObject go = null)
	{
		if( m_Proc.Func == ExecIconModeShipDetail ) {
 			if( go != null ) 
			{
				SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
			}
			m_icon_close_window_tapped   = true;

            Heaven.ToolLog.SetLogAction((int)Heaven.StageLogAction.CloseUnitDetail);
		}
		else if( m_Proc.Func == ExecIconModeShipViewer 
				|| m_Proc.Func == ExecIconModeShipTxtViewer
				|| m_Proc.Func == ExecIconModeCaptainViewer 
				|| m_Proc.Func == ExecIconModeCaptainTxtViewer) {
 			if( go != null ) 
			{
				SeManager.PlaySE( SECommonDef.WINDOW_CLOSE, false );
			}
			m_icon_viewer_close_tapped   = true;
		}
	}
	/// <summary>
	/// Ignored outside the ready state, so a long press during an open window does nothing.
	/// </summary>
	public void TouchIconShowShipDetail_cb(GameObject go = null)
	{
		if( m_Proc.Func == ExecIconModeReady ) {
			m_icon_ship_detail_tapped    = true;
		}
	}
	/// <summary>
	/// Outside the detail state the same holder tap becomes an info tap, which toggles the text
	/// window in the viewer states.
	/// </summary>
	public void TouchIconShowShipViewer_cb(GameObject go = null)
	{
		if( m_Proc.Func == ExecIconModeShipDetail ) {
			m_icon_ship_viewer_tapped    = true;
		} else {
			TouchIconShowTxtInfo_cb(go);
		}
	}
	public void TouchIconShowCaptainViewer_cb(GameObject go = null)
	{
		if( m_Proc.Func == ExecIconModeShipDetail ) {
			m_icon_captain_viewer_tapped = true;
		} else {
			TouchIconShowTxtInfo_cb(go);
		}
	}
	public void TouchIconShowTxtInfo_cb(GameObject go = null)
	{
		if( m_Proc.Func == ExecIconModeCaptainViewer 
				|| m_Proc.Func == ExecIconModeCaptainTxtViewer
				|| m_Proc.Func == ExecIconModeShipViewer 
				|| m_Proc.Func == ExecIconModeShipTxtViewer) {
			m_show_txt_info_tapped       = true;
		}
	}
	
	private void ResetTouchStates()
	{
		m_icon_ship_detail_tapped    = false;
		m_icon_close_window_tapped   = false;
		m_icon_ship_viewer_tapped    = false;
		m_icon_captain_viewer_tapped = false;
		m_icon_viewer_close_tapped   = false;
		m_show_txt_info_tapped       = false;

	}

	/// <summary>
	/// Opens at once and fills from current data, without the ready state or a detail request.
	/// </summary>
	public void OpenDetailWindow(bool disable_right_panel = false)
	{
		this.GotoModeDetail();
		this.UpdateExistPanels(disable_right_panel);
	}
	
	public bool IsThisIconWindowOpening()
	{
		if (m_Proc.Func == ExecIconModeShipDetail) {
			return true;		// icon of this instance is opening
		}

		return false;
	}
	
	/// <summary>
	/// Other panels are moved out only when the window was closed before.
	/// </summary>
	private void GotoModeDetail()
	{
		if (m_mode == IconBaseShip.WINDOW_MODE.CLOSE) 
		{
			MoveOtherPanelOut ();
		}
		ExecChangeMode(IconBaseShip.WINDOW_MODE.SHIP_MAIN);
		m_Proc.Func = ExecIconModeShipDetail;
	}
	
	private void GotoModeShipViewer()
	{
		MemorizeCurrentMode();
		ExecChangeMode(IconBaseShip.WINDOW_MODE.SHIP_VIEWER);
		m_Proc.Func = ExecIconModeShipTxtViewer;
	}
	
	private void GotoModeCaptainViewer()
	{
		MemorizeCurrentMode();
		ExecChangeMode(IconBaseShip.WINDOW_MODE.CAPTAIN_VIEWER);
		m_Proc.Func = ExecIconModeCaptainTxtViewer;
	}
	
	/// <summary>
	/// Every mode change clears tap flags and creates the background panel if it is missing, with
	/// no back delegate.
	/// </summary>
	private void ExecChangeMode(IconBaseShip.WINDOW_MODE target_mode)
	{
		ResetTouchStates();
		GameObject panel_bg = UIManager.GetUIObject(m_prefabBgDetailName);
		if (panel_bg == null) {
			this.InitPanelBG(null);
		} 
		
		var btn_object = UIManager.GetUIObject(m_objBtnShip);
 

				// right-detail-panel ###################################################
		if (target_mode == IconBaseShip.WINDOW_MODE.SHIP_MAIN) 
		{
			QuitCurrentWindow ();
			GameObject panel = UIManager.GetUIObject(m_prefabShipDetailName);
			// The detail panel is created once and parented under the detail parent, so
			// RemoveInstantiatedWindows can destroy it with the parent.
			if (panel == null) {
				UIManager.BeginGroup(m_groupName);
				panel = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabShipDetailFile) ) as GameObject;
                panel.transform.parent = GetDetailParentObj (null).transform;
				m_view_ship_panel = panel.GetComponent<IconShipViewShipPanel>();
				UIManager.EndGroup();
			}
			
			if( panel != null ) 
			{
				panel.GetComponent<CardDetailPanelShip>().WindowSetPosOut ();
				panel.GetComponent<CardDetailPanelShip>().WindowIn ();
			}
			
			btn_object.SetActive (false);

			TransformCharacterShowBoth ();
			
			m_mode = IconBaseShip.WINDOW_MODE.SHIP_MAIN;
		} 
		else if (target_mode == IconBaseShip.WINDOW_MODE.SHIP_VIEWER) {
			
			QuitCurrentWindow ();
			btn_object.SetActive (false);
			this.ShowShipTxtWindow();

			m_mode = IconBaseShip.WINDOW_MODE.SHIP_VIEWER;
		} 
		else if (target_mode == IconBaseShip.WINDOW_MODE.CAPTAIN_VIEWER) {
			
			QuitCurrentWindow ();
			btn_object.SetActive (false);
			this.ShowCaptainTxtWindow();

			m_mode = IconBaseShip.WINDOW_MODE.CAPTAIN_VIEWER;
		} 
	}
	
	/// <summary>
	/// Public, so code can also close the window directly. It clears the mode before calling
	/// m_on_detail_close and re-arms the ready state only while m_Proc still exists.
	/// </summary>
	public void BacktoModeReady()
	{
		this.ResetTouchStates();
		if (m_view_ship_panel != null) 
		{
			m_view_ship_panel.m_btn_lock.gameObject.SetActive(false);
		}
		RemoveInstantiatedWindows();
		MoveOtherPanelIn ();
		m_mode = IconBaseShip.WINDOW_MODE.CLOSE;
		if( m_on_detail_close != null ) 
		{
			m_on_detail_close();
		}
		if( m_Proc != null ) 
		{
			m_Proc.Func = ExecIconModeReady;
		}
	}
	
	/// <summary>
	/// Requires the text controller from the background panel. It moves the captain to its target,
	/// registers a move to Target2 for when the info closes, slides the text in and hides the ship
	/// holder.
	/// </summary>
	private void ShowCaptainTxtWindow()
	{
		if ( m_txt_info_ctrl != null ) 
		{
			m_view_bg_panel.ShowTxtDetail_Captain();

			var chara_controller = GetCharaController();
			if( chara_controller != null ) {
				chara_controller.m_objs[1].TransformToTarget_cb(false);
			}
			ObjectGroupTransformer group = chara_controller;
			
			m_txt_info_ctrl.m_on_info_close = () => {
				group.m_objs [1].TransformToTarget2_cb (false);
			};
			m_txt_info_ctrl.MoveTxtWindowIn ( false, false, null );
			
			group.m_objs [0].gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Ship counterpart of ShowCaptainTxtWindow, driving m_objs[0] and hiding m_objs[1].
	/// </summary>
	private void ShowShipTxtWindow()
	{
		if ( m_txt_info_ctrl != null ) 
		{
			m_view_bg_panel.ShowTxtDetail_Ship();
			
			var chara_controller = GetCharaController();
			if( chara_controller != null ) {
				chara_controller.m_objs[0].TransformToTarget_cb(false);
			}
			 
			ObjectGroupTransformer group = chara_controller;

			m_txt_info_ctrl.m_on_info_close = () => {
				group.m_objs[0].TransformToTarget2_cb(false);
			};
			m_txt_info_ctrl.MoveTxtWindowIn ( false, false, null );

			group.m_objs[1].gameObject.SetActive(false);
		} 
	}
	
	/// <summary>
	/// Returns to the detail window only when the saved mode was SHIP_MAIN; otherwise the current
	/// state stays. The saved mode is then reset to SHIP_MAIN.
	/// </summary>
	private void CloseViewer()
	{
		switch( m_mode_memo_before_viewer ) 
		{
		case WINDOW_MODE.SHIP_MAIN:
			this.GotoModeDetail();
			break;
		default:
			break;
		}
		
		this.ResetMemorizedMode();
	}
	#endregion
}
