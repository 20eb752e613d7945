/*
 * Drives a support-card icon that opens a detail popup on a long press, then moves through a small
 * chain of detail and enlarged-image states. Init loads the icon and puts m_Proc into
 * ExecIconModeReady. Update then runs the current state function every frame and, only in that
 * state, times the press. Button callbacks never switch states themselves: they raise tap flags
 * that the active state function reads on a later Update, and each mode change clears all flags
 * through ResetTouchStates. The background and detail panels live under one parent object that is
 * created lazily and destroyed when the popup closes or the icon is destroyed.
 */
using System.Linq;
using System;
using UnityEngine;


/// <summary>
/// Two state records are kept: m_Proc.Func selects which per-frame handler runs, while m_mode
/// records which popup layout is shown and is what ExecChangeMode, QuitCurrentWindow and
/// MemorizeCurrentMode test.
/// </summary>
public class IconBaseSupport : IconTransformBase
{
	public enum WINDOW_MODE
	{
		CLOSE = 0,
		SUPPORT_MAIN = 1,
		SUPPORT_VIEWER = 2, // アップ立ち絵
	}
	
	private const string	m_prefabBgDetailFile		= "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_support.prefab";
	private const string	m_prefabBgDetailName		= "panel_unit_card_bg_support";
	private const string	m_prefabSupportDetailFile	= "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_support.prefab";
	private const string	m_prefabSupportDetailName	= "panel_unit_card_detail_support";
	
	private const string	m_objBtnSupport = "panel_unit_card_bg_support/anc_top_right/panel_btns/btn_detail";
	private const string	m_objBtnBack = "panel_unit_card_bg_support/anc_top_right/panel_btns/btn_back";
	/// <summary>
	/// Tapping the support image goes to the viewer from the detail state, and toggles the text
	/// info from the viewer states; see TouchIconShowSupportViewer_cb.
	/// </summary>
	private const string	m_objBtnSupportViewer = "panel_unit_card_bg_support/anc_bottom_left/script_characontroller/holder_support/null_support/tex_support";


	// アイコンボタン
	public GameObject	m_objIconBtn;
	// 限界突破済み表示
	public UISprite		m_sprLimitBreak;
	// ユニットアイコンボタンプレファブ
	public Transform m_movingObj;

	/// <summary>
	/// Set and cleared by OnIconPressed; UpdatePressInfo also clears it once the long press fires
	/// or the finger moves.
	/// </summary>
	private bool m_Press = false;
	// 押している時間
	private float m_Time = 0;
	// アイコンの位置
	private Vector2 m_TouchPos;

	// テキスト用
	protected IconDetailTxtInfoController	m_txt_info_ctrl;
	protected Procedure	m_Proc = new Procedure();


	// テキストボタンタップ
	private bool	m_icon_support_detail_tapped		= false;
	/// <summary>
	/// Like the other four flags, this is raised by a Touch callback only in the state that reads
	/// it, and stays set until ResetTouchStates or the reading state clears it.
	/// </summary>
	private bool	m_icon_close_window_tapped			= false;
	private bool	m_icon_support_viewer_tapped		= false;
	private bool	m_icon_viewer_close_tapped			= false;
	private bool	m_show_txt_info_tapped				= false;
	
	// 状態
	private WINDOW_MODE m_mode = WINDOW_MODE.CLOSE;
	/// <summary>
	/// Defaults to SUPPORT_MAIN so CloseViewer returns to the detail window even if
	/// MemorizeCurrentMode stored nothing; ResetMemorizedMode restores this default.
	/// </summary>
	private WINDOW_MODE m_mode_memo_before_viewer = WINDOW_MODE.SUPPORT_MAIN;

	// 詳細ウィンドウを閉じる時に呼ぶ処理
	private System.Action m_on_detail_close  = null;

	private IconSupportViewBGPanel		m_view_bg_panel;
	private IconSupportViewSupportPanel	m_view_support_panel;
	
	// 共通で保持するデータ
	protected SSvSupportBaseData		m_icon_support_base_data			= null;
	
	/// <summary>
	/// Filled from the current scene name by Init and passed to every UIManager.BeginGroup call
	/// here; it stays empty when Init takes the no-icon path.
	/// </summary>
	private string						m_groupName = string.Empty;

	/// <summary>
	/// Root of the popup hierarchy, created once by GetDetailParentObj; both panels are parented
	/// under it, so destroying it removes them together.
	/// </summary>
	private GameObject					detailParentObj = null;


	// ユニット情報
	protected long m_uniq_id = -1;	// uniq_id
	protected int m_rarity;

	/// <summary>
	/// Read by SetIcon when it starts the texture load, so SetActionIconLoadFinish must be called
	/// before Init for the callback to be used.
	/// </summary>
	private System.Action				m_on_2d_load_finish = null;

	private UserCardDetailConnector		m_UpdateConnector = new UserCardDetailConnector();
	/// <summary>
	/// This class only reads it; while it is false, each open of an owned card (m_uniq_id &gt; 0)
	/// sends a new server request.
	/// </summary>
	protected bool						m_isDetailRemembered = false;
	protected SSvSupport				m_supportDetailData = null;
	private int	m_user_id = -1;


	//
	// Unity standard
	//

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		// The active state handler runs first, so a flag raised by UpdatePressInfo in this frame
		// is only seen on the next frame.
		m_Proc.Execute();

		// Press timing runs only while the icon is idle, so holding the icon while a popup is open
		// does not fire again.
		if (m_Proc.Func == ExecIconModeReady)
		{
			UpdatePressInfo();
		}
	}
	
	protected virtual void OnDestroy()
	{
		if (m_UpdateConnector != null)
		{
			// Stops a detail request still in flight before this component goes away.
			if (m_UpdateConnector.IsConnecting == true)
			{
				m_UpdateConnector.Abort();
			}
		}

		if (detailParentObj != null)
		{
			GameObject.Destroy(detailParentObj);
			detailParentObj = null;
		}

		// With m_Proc null, a later Update would throw; this relies on Unity not calling Update
		// after OnDestroy.
		m_Proc = null;
	}
	
	//
	// original public
	//

	public void SetActionIconLoadFinish(System.Action on_2d_load_finish)
	{
		m_on_2d_load_finish = on_2d_load_finish;
	}

	public void OnIconPressed(GameObject go, bool is_down)
	{
		m_Press = is_down;
		m_Time = 0;

		if (m_movingObj != null)
		{
			// The moving object's position at press time is the reference point for
			// CheckFingerMoveDistance.
			m_TouchPos = new Vector2(m_movingObj.localPosition.x, m_movingObj.localPosition.y);
		}
	}

	/// <summary>
	/// プレスの時間判定
	/// </summary>
	protected void UpdatePressInfo()
	{
		if (m_Press)
		{
			m_Time += Time.deltaTime;

			CheckFingerMoveDistance();

			// Fires after more than half a second of holding; at 60 frames per second that is
			// about 31 frames. CheckFingerMoveDistance runs first, so a move in the same frame
			// resets m_Time to 0 and this test fails.
			if (m_Time > 0.5f)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false );
				// カード詳細ウインドウ表示
				TouchIconShowSupportDetail_cb();

				// Clearing the press means one hold fires only once, even if the icon returns to
				// the ready state while the finger is still down.
				m_Press = false;
				// 押している時間
				m_Time = 0;
			}
		}
	}
	// setup
	public void Init(int support_id, long uniq_id = -1, int user_id = -1, bool is_status_max = false, bool disable_press = false)
	{
		m_user_id = user_id;

		// A negative id means an empty slot: the icon is blanked, presses are unhooked, and m_Proc
		// keeps whatever state it had.
		if (support_id < 0)
		{
			// アイコン無し
			SetIconVisible(false);

			m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			
		}
		else
		{
			// アイコン有り
			SetIconVisible(true);

			// With no scene name the state is set to null, so ready handling and press timing
			// never start.
			if (SceneManager.CurrentScene.name == string.Empty)
			{
				m_Proc.Func = null;
			}
			else
			{
				m_groupName = SceneManager.CurrentScene.name;
				
				// Builds a minimal record from the id alone: no owner (uid -1) and skill level 1.
				SSvSupport particular_support_data = new SSvSupport();
				particular_support_data.bid = support_id;
				particular_support_data.uid = -1;
				particular_support_data.skl_lv = 1;
				
				// 所持ユニット情報
				m_uniq_id	= uniq_id;
				
				// リストから選んだ詳細をユニットを上書きする
				if (m_uniq_id <= 0)
				{
					// Without an owned unique id there is nothing to fetch, so this local record
					// is what the panels will show.
					m_supportDetailData = particular_support_data;
				}
				
				// SetIcon returns false only for a negative bid, which this branch has already
				// excluded, so this holds whenever the scene name is set.
				if (SetIcon( particular_support_data ) == true)
				{
					if (disable_press == false) m_objIconBtn.GetComponent<UIEventListener>().onPress	= OnIconPressed;
					// disable_press leaves onPress unhooked and turns the collider off, so the
					// icon ignores touches but still reaches the ready state.
					m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;
					m_Proc.Func = ExecIconModeReady;
				}
			}
		}
	}

	/// <summary> プレスの移動具合の判定 </summary>
	protected void CheckFingerMoveDistance()
	{
		if(m_movingObj != null)
		{
			var dis_x = Math.Abs(m_movingObj.localPosition.x - m_TouchPos.x);
			var dis_y = Math.Abs(m_movingObj.localPosition.y - m_TouchPos.y);
			
			// The distance is the sum of the x and y offsets from the press point; a move of 4 on
			// x and 4 on y gives 8, above 7, so the press is cancelled.
			var dis = dis_x + dis_y;
			if(dis > 7.0f)
			{
				m_TouchPos = Vector2.zero;
				m_Press = false;
				// 押している時間
				m_Time = 0;
			}
		}
		
		// 指が移動したか
		if(MenuUIExtentions.IsFingerMoved())
		{
			// A finger-move report cancels the press even when m_movingObj is not set.
			m_TouchPos = Vector2.zero;
			m_Press = false;
			m_Time = 0;
		}
	}

	// setup
	public void	Init(SSvSupport particular_icon_support, int user_id = -1)
	{
		m_user_id = user_id;
		
		// This overload takes the owner id from the record itself, always hooks onPress, and
		// leaves the collider as it is.
		if (particular_icon_support == null)
		{
			// アイコン無し
			SetIconVisible(false);
			
			m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
		}
		else
		{
			// アイコン有り
			SetIconVisible(true);
			
			if (SceneManager.CurrentScene.name == string.Empty)
			{
				m_Proc.Func = null;
			}
			else
			{
				m_groupName = SceneManager.CurrentScene.name;
				
				// 所持ユニット情報
				m_uniq_id	= particular_icon_support.uid;
				
				// リストから選んだ詳細をユニットを上書きする
				if (m_uniq_id <= 0)
				{
					m_supportDetailData = particular_icon_support;
				}
				
				if (SetIcon( particular_icon_support ) == true)
				{
					m_objIconBtn.GetComponent<UIEventListener>().onPress	= OnIconPressed;
					m_Proc.Func = ExecIconModeReady;
				}
			}
		}
	}

	// 詳細BGのセットアップ
	public void	InitPanelBG(System.Action back_delegate = null)
	{
		UIManager.BeginGroup(m_groupName);

		// ポップアップ詳細ウィンドウ Profileの上に表示するので BORDERチェックしない BCCODE_R801
		GameObject parentObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabBgDetailFile));
		// The first caller of GetDetailParentObj fixes the back-key delegate; a back_delegate
		// passed here after the parent already exists is not captured by the back key.
		parentObj.transform.parent = GetDetailParentObj(back_delegate).transform;

		UIManager.GetUIObject(m_objBtnBack).GetComponent<UIEventListener>().onClick
			+= TouchIconCloseWindow_cb;

		// 外部から戻れる様にする
		m_on_detail_close = back_delegate;

		// ボタンイベントを設定する
		UIManager.GetUIObject(m_objBtnSupport).GetComponent<UIEventListener>().onClick
			+= TouchIconShowSupportDetail_cb;
		UIManager.GetUIObject(m_objBtnSupportViewer).GetComponent<UIEventListener>().onClick
			+= TouchIconShowSupportViewer_cb;
		
		// BG panel
		m_view_bg_panel = parentObj.GetComponent<IconSupportViewBGPanel>();

		// ユニット情報更新
		if( m_supportDetailData != null && m_isDetailRemembered)
		{
			// Remembered server data is pushed at once; otherwise the panels are filled later by
			// UpdateExistPanels.
			m_view_bg_panel.UpdatePanelnfo( m_supportDetailData, false );
		}

		// The text controller comes from the background panel, so ShowSupportTxtWindow does
		// nothing until this method has run.
		m_txt_info_ctrl = m_view_bg_panel.m_txt_info_ctrl;

		UIManager.EndGroup();
	}
	
	// status ユニットテキスト窓を開ける
	public void	OpenDetailWindow(bool disable_right_panel = false)
	{
		// Opens the detail popup directly and fills it from m_supportDetailData as it is now,
		// without the server request that a long press may send.
		GotoModeDetail();
		UpdateExistPanels(disable_right_panel);
	}

	// ユニットアイコン画像を読み込む
	public bool	SetIcon(SSvSupport support_data)
	{
		// A negative base id means no icon; the icon texture and the base data are then left
		// untouched.
		if( support_data.bid < 0 )
		{
			return false;
		}

		SSvSupportBaseData support_base_data = DataContext.GetSupportBaseData(support_data.bid);
		// Kept for UpdateSupportParameters, which fills the detail labels from it.
		m_icon_support_base_data = support_base_data;

		UITexture tex_obj = m_objIconBtn.GetComponent<UITexture>();

		// ユニットアイコン画像設定
		if (tex_obj != null)
		{
			TextureLoader.SetID(tex_obj,
			                    TextureUtil.Path.SUPPORT_ICON,
			                    support_data.bid,
			                    m_on_2d_load_finish
			                    );
		}

		return true;
	}

	//
	// static
	//

	public bool	IsThisIconWindowOpening()
	{
		// Only the detail state counts; the two viewer states return false even though the popup
		// is still on screen.
		if (m_Proc.Func == ExecIconModeSupportDetail)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Looks the detail panel up by name rather than through this instance, so it reports an open
	/// detail window from any icon.
	/// </summary>
	public static bool	IsAnyIconWindowOpening()
	{
		GameObject parentObj = UIManager.GetUIObject(m_prefabSupportDetailName);
		if (parentObj != null && parentObj.activeSelf == true )
		{
			return true;
		}
		
		return false;
	}

	// ボタンのタップ処理
	public void	TouchIconCloseWindow_cb(GameObject go = null)//ユニット詳細窓を閉める
	{
		if (m_Proc.Func == ExecIconModeSupportDetail)
		{
			// A null go means the call came from code, such as the back key, so no close sound
			// plays.
			if (go != null) {
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
			}
			m_icon_close_window_tapped = true;
		} else if(m_Proc.Func == ExecIconModeSupportViewer || m_Proc.Func == ExecIconModeSupportTxtViewer)
		{
			if (go != null) {
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
			}
			// ExecIconModeSupportViewer treats this as a return to the text layout, while
			// ExecIconModeSupportTxtViewer treats it as a return to the detail window.
			m_icon_viewer_close_tapped = true;
		}
	}
	
	public void	TouchIconShowSupportDetail_cb(GameObject go = null)//ユニット詳細窓を開けるボタンが押された
	{
		// Only accepted while idle, so a long press or a detail-button tap during an open popup is
		// ignored.
		if (m_Proc.Func == ExecIconModeReady)
		{
			m_icon_support_detail_tapped = true;
		}
	}
	
	public void	TouchIconShowSupportViewer_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeSupportDetail)
		{
			m_icon_support_viewer_tapped = true;
		}
		else
		{
			// Outside the detail state an image tap toggles the text info instead;
			// TouchIconShowTxtInfo_cb ignores it unless a viewer state is active.
			TouchIconShowTxtInfo_cb(go);
		}
	}

	public void	TouchIconShowTxtInfo_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeSupportViewer || m_Proc.Func == ExecIconModeSupportTxtViewer)
		{
			m_show_txt_info_tapped = true;
		}
	}

	//
	// private 
	//

	private void	ResetTouchStates()
	{
		m_icon_support_detail_tapped		= false;
		m_icon_close_window_tapped			= false;
		m_icon_support_viewer_tapped		= false;
		m_icon_viewer_close_tapped			= false;
		m_show_txt_info_tapped				= false;
	}

	
	// ウィンドウをVisible/Hiddenする
	private void	SetWindowVisibleState(bool is_show_detail_window)
	{
		GameObject parentObj = null;

		if (is_show_detail_window == true)
		{
			// ポップアップ詳細ウィンドウ
			parentObj = UIManager.GetUIObject(m_prefabSupportDetailName);
			// Does nothing when the detail panel was never created.
			if( parentObj != null )
			{
				parentObj.SetActive( true );
				// The labels are refreshed each time the window is shown.
				UpdateSupportParameters();
			}
		}
		else
		{
			// ポップアップ詳細ウィンドウ
			parentObj = UIManager.GetUIObject(m_prefabSupportDetailName);
			if( parentObj != null )
			{
				parentObj.SetActive( false );
			}
		}
	}

	// ウィンドウをRemoveObjectする
	private void	RemoveInstantiatedWindows(bool detail_window = true, bool robot_window = true, bool pilot_window = true)
	{
		GameObject parentObj = null;
		
		UIManager.BeginGroup(m_groupName);

		// ポップアップ詳細ウィンドウ
		bool exeRemoveDetail = true;
		// Passing detail_window false while the panel exists keeps the background and the parent
		// object as well.
		parentObj = UIManager.GetUIObject(m_prefabSupportDetailName);
		if( parentObj != null )
		{
			if (detail_window == true)
			{
				UIManager.RemoveUIObject(m_prefabSupportDetailName);
			} else {
				exeRemoveDetail = false;
			}
		}

		// 画像のremoveもやるかどうか。
		if (exeRemoveDetail == true)
		{
			GameObject objDetailBg = UIManager.GetUIObject(m_prefabBgDetailName);
			if (objDetailBg != null) {
				UIManager.RemoveUIObject(m_prefabBgDetailName);
				// Destroying the parent also drops its back-key handler, so the next
				// GetDetailParentObj call builds a new one with a new delegate.
				GameObject.Destroy(detailParentObj);
				detailParentObj = null;
			}
		}
		
		UIManager.EndGroup();
	}

	// ユニット情報更新
	private void UpdateSupportParameters()
	{
		if ( m_icon_support_base_data == null )
		{
			return;
		}
		// The skill level label is always written as "Lv.10" and the skill name as "NONE"; only
		// the name label comes from the base data.
		UIManager.GetUIObject("panel_unit_card_detail_support/anc_center/null_unit_card_detail/null_values/txt_val_skill_lv").GetComponent<UILabel>().text = 
			"Lv." + 10;
		UIManager.GetUIObject("panel_unit_card_detail_support/anc_center/null_unit_card_detail/null_names/txt_name_pilot").GetComponent<UILabel>().text = 
			m_icon_support_base_data.name;
		UIManager.GetUIObject("panel_unit_card_detail_support/anc_center/null_unit_card_detail/null_names/txt_name_leader_skill").GetComponent<UILabel>().text =
			"NONE";
	}

	// 表示中ウィンドウを閉じる
	private void QuitCurrentWindow(){
		// Only the detail window has an exit animation here; in the viewer mode nothing is moved
		// out.
		if(m_mode == WINDOW_MODE.SUPPORT_MAIN) {
			var win = UIManager.GetUIObject(m_prefabSupportDetailName);
			if( win != null )
			{
				win.GetComponent<CardDetailPanelSupport>().WindowOut();
			}
			
		}
	}
	
	// 各モード共通の処理
	private void ExecChangeMode(WINDOW_MODE target_mode)
	{
		// Clearing every flag here stops the tap that triggered this change from being read again
		// by the next state.
		ResetTouchStates();
		
		GameObject	objBg = null;
		
		// まず生成しておきたいオブジェクト
		objBg = UIManager.GetUIObject(m_prefabBgDetailName);
		
		// 背景がなければ生成
		if( objBg == null )
		{
			// Called without a delegate, so a background rebuilt here leaves m_on_detail_close
			// null.
			InitPanelBG();
		}

		GameObject btn_detail = UIManager.GetUIObject(m_objBtnSupport);

		if(target_mode == WINDOW_MODE.SUPPORT_MAIN) {
			QuitCurrentWindow();
			
			var objSupport = UIManager.GetUIObject(m_prefabSupportDetailName);
			// The panel is created only once per open popup; coming back from the viewer reuses it
			// and replays only the slide-in.
			if( objSupport == null )
			{
				UIManager.BeginGroup(m_groupName);
				// ポップアップ詳細ウィンドウ
				objSupport = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabSupportDetailFile));
				objSupport.transform.parent = GetDetailParentObj().transform;
				m_view_support_panel = objSupport.GetComponent<IconSupportViewSupportPanel>();
				UIManager.EndGroup();
			}
			
			if( objSupport != null )
			{
				// Snapping to the off-screen position before WindowIn makes the slide-in start
				// from the same place whether the panel is new or reused.
				objSupport.GetComponent<CardDetailPanelSupport>().WindowSetPosOut();
				objSupport.GetComponent<CardDetailPanelSupport>().WindowIn();
			}

			// The detail button is hidden in both modes.
			btn_detail.SetActive(false);
			TransformSupportDetailMode();

			m_mode = WINDOW_MODE.SUPPORT_MAIN;
		}
		else if(target_mode == WINDOW_MODE.SUPPORT_VIEWER) {
			QuitCurrentWindow();
			btn_detail.SetActive(false);

			ShowSupportTxtWindow();

			m_mode = WINDOW_MODE.SUPPORT_VIEWER;
		}
	}
	
	// 詳細モードへの移行
	private void GotoModeDetail()
	{
		// Other panels are moved out only on the first open from the closed mode; returning from
		// the viewer skips this, and BacktoModeReady moves them back in.
		if (m_mode == WINDOW_MODE.CLOSE)
		{
			MoveOtherPanelOut();
		}
		
		ExecChangeMode(WINDOW_MODE.SUPPORT_MAIN);
		m_Proc.Func = ExecIconModeSupportDetail;
	}


	// キャラクターコントローラーのロード
	private ObjectGroupTransformer	GetCharaController()
	{
		GameObject	obj = UIManager.GetUIObject("panel_unit_card_bg_support/anc_bottom_left/script_characontroller");
		if (obj != null)
		{
			return obj.GetComponent<ObjectGroupTransformer>();
		}

		return null;
	}

	// ユニット詳細周りのモードへの移行
	private void	TransformSupportDetailMode()
	{
		ObjectGroupTransformer tr_script = GetCharaController();
		if (tr_script != null)
		{
			tr_script.m_objs[0].gameObject.SetActive(true);
			tr_script.m_objs[0].TransformToDefault_cb();
		}
	}

	// ユニット詳細周りのモードへの移行
	private void	TransformSupportCenterMode()
	{
		ObjectGroupTransformer tr_script = GetCharaController();
		if (tr_script != null)
		{
			tr_script.m_objs[0].gameObject.SetActive(true);
			tr_script.m_objs[0].TransformToTarget_cb();
		}
	}

	// ユニット拡大ビューモードへの移行
	private void	GotoModeSupportViewer()
	{
		// Records the current mode before switching, so CloseViewer knows where to return.
		MemorizeCurrentMode();

		ExecChangeMode(WINDOW_MODE.SUPPORT_VIEWER);
		m_Proc.Func = ExecIconModeSupportTxtViewer;
	}

	// もし小窓ならメモっておく
	private void MemorizeCurrentMode()
	{
		// Calls made while already in the viewer are ignored, so the mode to return to is never
		// overwritten with SUPPORT_VIEWER.
		if (m_mode != WINDOW_MODE.SUPPORT_VIEWER)
		{
			m_mode_memo_before_viewer = m_mode;
		}
	}

	// リセット
	private void ResetMemorizedMode()
	{
		m_mode_memo_before_viewer = WINDOW_MODE.SUPPORT_MAIN;
	}

	// 一度だけ生成して返す
	private GameObject GetDetailParentObj(System.Action back_delegate = null)
	{
		// 生成していないなら生成する
		if (detailParentObj == null)
		{
			// The back-key closure below captures the back_delegate of this first call only; later
			// calls just return the existing object.
			detailParentObj = new GameObject("panel_detial_parent");
			detailParentObj.transform.parent = UIManager.DefaultUIRoot2D.transform;
			detailParentObj.transform.localScale = Vector3.one;

			// キー入力取得
			CardDetailManager card_detail_mgr = detailParentObj.AddComponentOnce<CardDetailManager>();
			// The back key runs the caller's delegate, unless the detail close path will run it,
			// and then the normal close. The close only takes effect in the detail or viewer states.
			card_detail_mgr.CloseDelegate = () =>
			{
				if (back_delegate != null && m_Proc.Func != ExecIconModeSupportDetail)
				{
					back_delegate();
				}
				TouchIconCloseWindow_cb();
			};
		}
		
		return detailParentObj;
	}

	private void	CloseViewer()//2dモデル閉じる処理 from 小窓
	{
		switch (m_mode_memo_before_viewer)
		{
		// Only SUPPORT_MAIN has a return path; any other remembered mode leaves m_Proc unchanged.
		case WINDOW_MODE.SUPPORT_MAIN:
			GotoModeDetail();
			break;
		}

		// Reset after use so the next viewer visit starts from the default.
		ResetMemorizedMode();
	}

	// 戻るモードへの移行
	private void	BacktoModeReady()
	{
		ResetTouchStates();

		// 鍵開け状態を戻す
		if (m_view_support_panel != null)
		{
			m_view_support_panel.m_btn_lock.gameObject.SetActive(false);
		}
		
		// オブジェクト削除
		RemoveInstantiatedWindows(true, true, true);

		// 他のパネルを移動する処理
		MoveOtherPanelIn();
		
		// The mode is set to CLOSE before the close callback runs, so the callback sees the popup
		// as closed; m_Proc returns to the ready state only after the callback returns.
		m_mode = WINDOW_MODE.CLOSE;

		// 閉じた時の処理を呼ぶ
		if (m_on_detail_close != null)
		{
			m_on_detail_close();
		}

		m_Proc.Func = ExecIconModeReady;
	}
	
	// 状態別の処理
	private void	ExecIconModeReady()
	{
		bool	change_mode = false;

		if (m_icon_support_detail_tapped == true)
		{
			GotoModeDetail();

			change_mode = true;	
		}

		if (change_mode == true)
		{
			// A non-positive unique id means no owned card, so the panels are filled from the
			// local record at once; otherwise the data comes from the server unless it is already
			// remembered.
			if (m_uniq_id <= 0)
			{
				// ユニット更新
				UpdateExistPanels();
			}
			else
			{
				if (m_isDetailRemembered == false)
				{
					// ユニット更新要求
					m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestUserCardDetail, m_uniq_id, m_user_id);
				}
			}
		}
	}
	
	private void	ExecIconModeSupportDetail()
	{
		if (m_icon_close_window_tapped == true)
		{
			// Close wins over the viewer tap if both were raised before this handler ran.
			BacktoModeReady();
		}
		else if (m_icon_support_viewer_tapped == true)
		{
			GotoModeSupportViewer();
		}
	}

	private void	ExecIconModeSupportTxtViewer()
	{
		if (m_icon_viewer_close_tapped == true)
		{
			// テキスト消す
			if (m_txt_info_ctrl != null)
			{
				// Dropping m_on_info_close first means the text window leaves without the center
				// transform that ShowSupportTxtWindow registered.
				m_txt_info_ctrl.m_on_info_close = null;
				m_txt_info_ctrl.MoveTxtWindowOut();
			}
			
			// 戻る
			CloseViewer();
		}
		else if (m_show_txt_info_tapped == true)
		{
			// Moves the image to its target layout and hides the text. The flag is cleared by hand
			// because no ExecChangeMode runs on this path.
			TransformSupportCenterMode();

			// テキストのボタンを消す
			m_txt_info_ctrl.MoveTxtWindowOut();

			m_show_txt_info_tapped = false;

			m_Proc.Func = ExecIconModeSupportViewer;
		}
	}
	
	private void	ExecIconModeSupportViewer()
	{
		// In the enlarged view, both close and image taps bring the text back and return to
		// ExecIconModeSupportTxtViewer, so leaving the viewer entirely takes two close steps.
		if (m_icon_viewer_close_tapped == true || m_show_txt_info_tapped == true)
		{
			m_icon_viewer_close_tapped = false;
			m_show_txt_info_tapped = false;

			// テキストボタンを復活
			ShowSupportTxtWindow();

			m_Proc.Func = ExecIconModeSupportTxtViewer;
		}
	}


	// ユニット更新要求
	private void	callback_WaitRequestUserCardDetail(bool success)
	{
		// 成功
		if (success == true && m_UpdateConnector.m_resUserCardDetail != null)
		{
			// ユニット情報を記憶する
			MemorizeUnitDetailData();
			
			// Refreshes only the panels that already exist; a failed request leaves them as they
			// were.
			UpdateExistPanels();
		}
	}

	private void MemorizeUnitDetailData()
	{
		// Stores the support record from the server response as the data later pushed to the
		// panels.
		m_supportDetailData = m_UpdateConnector.m_resUserCardDetail.sup;
	}

	// ユニット情報更新
	private void	UpdateExistPanels(bool disable_right_panel = false)
	{
		if (m_supportDetailData != null)
		{
			if (m_view_bg_panel != null)
			{
				m_view_bg_panel.UpdatePanelnfo(m_supportDetailData, disable_right_panel);
			}
			if (m_view_support_panel != null)
			{
				// The second argument is true when Init got no user id.
				m_view_support_panel.UpdatePanelnfo(m_supportDetailData, m_user_id == -1, disable_right_panel);
			}
		}
	}

	private void	SetIconVisible(bool is_visible)
	{
		UITexture t = m_objIconBtn.GetComponent<UITexture>();
		if (t != null)
		{
			if (is_visible == false)
			{
				t.mainTexture = ResourceLoader.Load("Assets/Resources/MenuUI/system/Texture/system_null") as Texture2D;
				// An empty slot shows the system null texture at alpha 0.005 rather than 0.
				t.alpha = 0.005f;
			}
			else
			{
				t.alpha = 1.0f;
			}
		}
	}
	
	// サポート名テキストボタンを出す処理
	private void	ShowSupportTxtWindow()
	{
		if (m_txt_info_ctrl != null)
		{
			// The image is reset to its default layout before the text slides in.
			TransformSupportDetailMode();
			// Registers TransformSupportCenterMode as the controller's info-close action.
			m_txt_info_ctrl.m_on_info_close = TransformSupportCenterMode;
			m_txt_info_ctrl.MoveTxtWindowIn();
		}
		
	}


	
}
