/*
 * Drives one unit-card icon and the detail windows it can open. Init fills in a unit record, draws
 * the icon, limit-break sprite and effects, and hooks a press listener on m_objIconBtn. Each
 * Update runs m_Proc, whose Func holds one ExecIconMode* method as the current state. In the Ready
 * state, a press held over half a second without the finger or m_movingObj moving opens a card
 * detail through CardDetailManager. Touch*_cb handlers raise a tapped flag only when the current
 * state accepts it, and the state method consumes it on the next Update through a GotoMode*
 * method. Every GotoMode* goes through ExecChangeMode, which clears all flags, builds the panels
 * on demand, moves the pilot and robot images and sets m_mode.
 */
#define RECORD_ACTION_LOG
// アクション記録ログを有効化

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アイコンベースクラス
/// ここを親クラスにしてアイコンは自分で更新できる
/// あまり増えたら2つに分ける
/// </summary>
public class IconBaseV2 : IconTransformBase
{
	/// <summary>
	/// Set to true by every ExecChangeMode call and back to false in BacktoModeReady.
	/// </summary>
	private bool pushBack;

	/// <summary>
	/// Init, SetIcon and SetIconDepth read the UITexture, UIEventListener and BoxCollider on this
	/// object and look for the child "tex_specific_icon_simple" under it, so all of these must be
	/// present.
	/// </summary>
	public GameObject m_objIconBtn;					// アイコンボタン
	public UISprite   m_sprLimitBreak;					// リミットブレイク
	public UITexture  m_texPilotElement;				// パイロット属性
	/// <summary>
	/// OnIconPressed records this object's local position, and CheckFingerMoveDistance cancels the
	/// long press once the object has moved more than 7 units from it.
	/// </summary>
	public Transform  m_movingObj = null;				// 動いたときにTapを無効にするオブジェクト

	/// <summary>
	/// Taken from the background panel in InitPanelBG; until then it is null and the text window
	/// show and close helpers do nothing.
	/// </summary>
	protected IconDetailTxtInfoController m_txt_info_ctrl;

	protected SSvUnit m_icon_particular_unit_data = null;
	protected SSvUnitBaseData m_icon_unit_base_data = null;

	#region INNER_DATA

    protected int m_rarity;
	/// <summary>
	/// When true, InitPanelBG fills the background panel from the cached m_unitDetailData and
	/// ExecIconModeReady skips the server request for a card with a uid.
	/// </summary>
	protected bool m_isDetailRemembered = false;
	/// <summary>
	/// The record the panels display: set from local data in Init when there is no uid, or replaced
	/// by the server response in MemorizeUnitDetailData.
	/// </summary>
	protected SSvUnit m_unitDetailData = null;
	protected int m_lv_record;

	/// <summary>
	/// Parallel arrays of equal length built by MemorizeUnitDetailData; index i of the status array
	/// belongs to index i of the id array.
	/// </summary>
	protected int[] unitDramaID = null;
	protected int[] unitDramaStatus = null;

	#endregion

	#region CONST_DATA
	/// <summary>
	/// File constants are passed to ResourceLoader.Load; name constants are the object names
	/// UIManager looks up and removes.
	/// </summary>
	private const string m_prefabBgDetailFile = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_unit.prefab";
	private const string m_prefabBgDetailName = "panel_unit_card_bg_unit";
	private const string m_prefabIconDetailFile = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_unit.prefab";
	private const string m_prefabIconDetailName = "panel_unit_card_detail_unit";

	/// <summary>
	/// Paths under the background prefab, resolved through UIManager.GetUIObject after the panel
	/// has been instantiated.
	/// </summary>
	private const string m_objBtnBack = "panel_unit_card_bg_unit/anc_top_right/panel_btns/btn_back";
	private const string m_objBtnPilotViewer = "panel_unit_card_bg_unit/anc_bottom_left/script_characontroller/holder_pilot/null_pilot/tex_pilot";
	private const string m_objBtnRobotViewer = "panel_unit_card_bg_unit/anc_bottom_left/script_characontroller/holder_robot/null_robot/tex_robot";

	/// <summary>
	/// Created in InitPanelBG; every use of it below is null-guarded or happens after
	/// ExecChangeMode has made sure the panel exists.
	/// </summary>
	private IconUnitViewBGPanel m_view_bg_panel = null;
	/// <summary>
	/// Set when ExecChangeMode instantiates the detail prefab; stays null until a main detail page
	/// is first opened.
	/// </summary>
	private IconUnitViewBriefPanel m_view_unit_panel = null;

	#endregion

	#region TAP_EVENT
	/// <summary>
	/// Long-press tracking: m_Press is true while held, m_Time counts seconds held, m_TouchPos is
	/// m_movingObj's position at press time.
	/// </summary>
	private bool m_Press = false;
	private float m_Time = 0.0f;
	private Vector2 m_TouchPos = Vector2.zero;	//座標

	/// <summary>
	/// Raised by the Touch*_cb handlers, read by the current ExecIconMode* state on the next
	/// Update, and cleared together by ResetTouchStates.
	/// </summary>
	private bool m_icon_icon_detail_tapped;
	private bool m_icon_other_detail_tapped;
	private bool m_icon_other_detail2_tapped;
	private bool m_icon_close_window_tapped;
	private bool m_icon_pilot_img_tapped;
	private bool m_icon_robot_img_tapped;
	#endregion

	/// <summary>
	/// Update calls Execute each frame; the code decides which state is active by comparing Func
	/// with the ExecIconMode* method groups.
	/// </summary>
	protected Procedure m_Proc = new Procedure();
	/// <summary>
	/// Set from the delegate given to InitPanelBG and called in BacktoModeReady and
	/// CloseDetailWindow.
	/// </summary>
	private System.Action m_on_detail_close;

	/// <summary>
	/// The callback is handed to TextureLoader inside SetIcon, so it must be set before Init for
	/// the first icon load to report back.
	/// </summary>
	public void SetActionIconLoadFinish(System.Action on_2d_load_finish)
	{
		m_on_2d_load_finish = on_2d_load_finish;
	}

	/// <summary>
	/// UIEventListener.onPress handler; both press and release restart the timer, and a release
	/// sets m_Press false, which stops the long-press check.
	/// </summary>
	public void OnIconPressed(GameObject go, bool is_down)
	{
		m_Press = is_down;
		m_Time = 0.0f;
		if (m_movingObj != null)
		{
			m_TouchPos = new Vector2(m_movingObj.localPosition.x, m_movingObj.localPosition.y);
		}
	}

	/// <summary>
	/// Runs only while the state is Ready. Time.deltaTime is in seconds; at 60 frames per second,
	/// about 0.0167 is added per frame, so the detail opens on roughly the 31st frame held.
	/// </summary>
	protected void UpdatePressInfo()
	{
		if (m_Press)
		{
			m_Time += Time.deltaTime;

			// If this cancels the press it also zeroes m_Time, so the threshold test below fails
			// in the same call.
			CheckFingerMoveDistance();

			if (m_Time > 0.5f)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				// Press state is cleared before opening the detail, so one hold opens it only
				// once.
				m_Press = false;
				m_Time = 0.0f;
				m_TouchPos = Vector2.zero;

				// 所有データからカード詳細を開く
				if( m_uniq_id > 0 )
				{
					// A card with a uid is opened from the owner's data, and m_onClosedDetail is
					// handed over as the close callback.
					CardDetailManager.ShowCardDetail( 0, m_uniq_id, m_user_id, null, m_onClosedDetail );
				}
				else if (m_is_sp_guest == false)
				{
					// Without a uid the card is shown at its maximum by base id, using
					// m_unitDetailData that Init filled locally.
					CardDetailManager.ShowCardMaxDetail(0, m_unitDetailData.bid, null, null);
				}
				// スペシャルゲスト用カードの場合、詳細表示は内包データから生成
				else
				{
					// Special guest cards only raise the detail flag here; ExecIconModeReady opens
					// the local detail window on the next Update.
					TouchIconShowDetail_cb(null);
				}
			}
		}
	}

	/// <summary>
	/// Compares the Manhattan distance of m_movingObj from the press point with 7: from (0,0), a
	/// move to (5,3) gives 8 and cancels the press, while (4,3) gives 7 and keeps it.
	/// </summary>
	protected void CheckFingerMoveDistance()
	{
		if(m_movingObj != null)
		{
			float tmpVect = Math.Abs( m_movingObj.localPosition.x - m_TouchPos.x ) + Math.Abs( m_movingObj.localPosition.y - m_TouchPos.y );
			if(tmpVect > 7)
			{
				m_TouchPos = Vector2.zero;
				m_Press = false;
				m_Time = 0.0f;
			}
		}

		// This check is independent of m_movingObj, so a finger drag cancels the press even when
		// no moving object is set.
		if(MenuUIExtentions.IsFingerMoved())
		{
		    m_TouchPos = Vector2.zero;
		    m_Press = false;
		    m_Time = 0.0f;
		}
	}

	/// <summary>
	/// Static, and looks the detail prefab up by its fixed name, so it reports an active detail
	/// window opened by any icon.
	/// </summary>
	public static bool IsAnyIconWindowOpening()
	{
		GameObject prefab_detail_parent = UIManager.GetUIObject(m_prefabIconDetailName);
		if(prefab_detail_parent != null && prefab_detail_parent.activeSelf)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 現状立ち絵を見るまで、直前状態を記憶する必要はない、ということにしておき、不必要なら記憶しない
	/// </summary>
	private void MemorizeCurrentMode()
	{
		// Only main pages are remembered. A move from one viewer to another keeps the main page
		// seen before the first viewer, so CloseViewer can return to it. GotoModeRobotImg skips
		// this because it is entered only from robot text, which has already remembered the page.
		if(m_mode != WINDOW_MODE.PILOT_TXT && m_mode != WINDOW_MODE.ROBOT_TXT && m_mode != WINDOW_MODE.PILOT_IMG && m_mode != WINDOW_MODE.ROBOT_IMG)
		{
			m_mode_memo_before_viewer = m_mode;
		}
	}
	/// <summary>
	/// Called after CloseViewer so the next viewer visit starts from the unit page by default.
	/// </summary>
	private void ResetMemorizedMode()
	{
		m_mode_memo_before_viewer = WINDOW_MODE.UNIT_MAIN;
	}

	/// <summary>
	/// In the callers below, m_objs[0] is paired with the robot texture and m_objs[1] with the
	/// pilot texture; both indices must exist.
	/// </summary>
	private ObjectGroupTransformer GetCharaController()
	{
		GameObject obj_charactor = UIManager.GetUIObject("panel_unit_card_bg_unit/anc_bottom_left/script_characontroller");
		if (obj_charactor != null)
		{
			return obj_charactor.GetComponent<ObjectGroupTransformer>();
		}
		return null;
	}

	/// <summary>
	/// Lazily creates the container for all detail prefabs under the 2D UI root. The close delegate
	/// is bound only on creation, so the back_delegate of the first call is kept and the argument
	/// of later calls is ignored until the container is destroyed.
	/// </summary>
	private GameObject GetDetailParentObj(System.Action back_delegate = null)
	{
		if(detailParentObj == null)
		{
			detailParentObj = new GameObject("panel_detial_parent");
			detailParentObj.transform.parent = UIManager.DefaultUIRoot2D.transform;
			detailParentObj.transform.localScale = Vector3.one;

			CardDetailManager mng = detailParentObj.AddComponentOnce<CardDetailManager>();
			mng.CloseDelegate = () =>
				{
					// Outside the three main detail pages, the back delegate runs here.
					// TouchIconCloseWindow_cb then raises the close flag, which it accepts only in
					// a detail or viewer state.
					if( back_delegate != null && m_Proc.Func != ExecIconModeIconDetail && m_Proc.Func != ExecIconModeIconOther && m_Proc.Func != ExecIconModeIconOther2 )
					{
						back_delegate();
					}
					TouchIconCloseWindow_cb(null);
				};
		}
		return( detailParentObj );
	}

    #region COMMUNICATIONS

	/// <summary>
	/// Destroyed and cleared in RemoveInstantiatedWindows and OnDestroy, so GetDetailParentObj
	/// rebuilds it for the next window.
	/// </summary>
	private GameObject detailParentObj = null;
	/// <summary>
	/// Scene name captured by Init and used as the UIManager group for every prefab this icon
	/// creates or removes.
	/// </summary>
	private string m_groupName = string.Empty;
	/// <summary>
	/// Above zero means the card has a uid and its detail comes from the server; zero or below
	/// means local data is used.
	/// </summary>
	protected long m_uniq_id = -1;
	private UserCardDetailConnector m_UpdateConnector = new UserCardDetailConnector();

	/// <summary>
	/// Ends up true only when Init had user_id -1 and the card has a uid, because Init forces it
	/// false for cards without one.
	/// </summary>
	private bool m_is_card_owner = false;
	private bool m_is_sp_guest = false;		// スペシャルゲストかどうか
	private bool m_isSubPilot = false; // サブパイ所持ユニットか（サブパイ立ち絵があるか）

	private System.Action m_on_2d_load_finish = null;

	private int m_user_id = -1;

	// プレイヤの時パイロットを変更したかどうか
	private bool m_is_pilot_change = false;

	// 外部から強制的に210で表示させるために使用
	private bool m_force_status_max = false;

	private System.Action<int> m_onClosedDetail=null;	// ユニット詳細画面を閉じた時のデリゲート

	/// <summary>
	/// Only a success with a non-null response changes anything; on failure or an empty response
	/// the panels keep what they already show.
	/// </summary>
	private void callback_WaitRequestUserCardDetail( bool success )
	{
		if( success )
		{
			if( m_UpdateConnector.m_resUserCardDetail != null )
			{
				// 取得したデータのメモリ
				MemorizeUnitDetailData();
				// A flag value of 1 is passed on to the unit panel as the pilot-changed state.
				m_is_pilot_change = ( m_UpdateConnector.m_resUserCardDetail.ssr_flg == 1 );
				UpdateExistPanels();
			}
			else
			{
				// デバッグ用処理
			}
		}
		else
		{
			// サーバエラー時にここに来る。最新データの取得ができない場合は表示しない
		}
	}

	/// <summary>
	/// Copies the unit and its level from the response, then keeps only the drama slots whose id is
	/// above zero. Example: d1=5, d2=0, d3=9 gives ids [5, 9] and statuses [c1, c3], so slot
	/// positions are not kept.
	/// </summary>
	private void MemorizeUnitDetailData()
	{
		m_unitDetailData = m_UpdateConnector.m_resUserCardDetail.unit;
		m_lv_record = m_UpdateConnector.m_resUserCardDetail.maxlv;

		List<int> drama_bid_list = new List<int>();
		List<int> drama_status_list = new List<int>();
		if( m_UpdateConnector.m_resUserCardDetail.d1 > 0 )
		{
			drama_bid_list.Add( m_UpdateConnector.m_resUserCardDetail.d1 );
			drama_status_list.Add( m_UpdateConnector.m_resUserCardDetail.c1 );
		}
		if( m_UpdateConnector.m_resUserCardDetail.d2 > 0 )
		{
			drama_bid_list.Add( m_UpdateConnector.m_resUserCardDetail.d2 );
			drama_status_list.Add( m_UpdateConnector.m_resUserCardDetail.c2 );
		}
		if( m_UpdateConnector.m_resUserCardDetail.d3 > 0 )
		{
			drama_bid_list.Add( m_UpdateConnector.m_resUserCardDetail.d3 );
			drama_status_list.Add( m_UpdateConnector.m_resUserCardDetail.c3 );
		}

		unitDramaID = drama_bid_list.ToArray();
		unitDramaStatus = drama_status_list.ToArray();
	}
	#endregion

	#region WINDOW_CONTROLLER

	/// <summary>
	/// Does nothing until InitPanelBG has created the background panel.
	/// </summary>
	private void SetActiveRobotTex( bool isActive )
	{
		if( m_view_bg_panel != null && m_view_bg_panel.TexRobot != null )
		{
			m_view_bg_panel.TexRobot.gameObject.SetActive(isActive);
		}
	}

	private void SetActivePilotTex(bool isActive)
	{
		if (m_view_bg_panel != null && m_view_bg_panel.TexPilot != null)
		{
			m_view_bg_panel.TexPilot.gameObject.SetActive(isActive);
		}
	}
	/// <summary>
	/// The robot image is snapped to its target first when it is hidden and not at target2 (see the
	/// existing note). Both images then animate back to their default positions.
	/// </summary>
	private void TransformCharacterShowBoth()
	{
		ObjectGroupTransformer pilot_robot_tex_controller = GetCharaController();
		if (pilot_robot_tex_controller != null)
		{
			// 自分自身に飛ばないと、外部ウィンドウ時は消えてしまう
			if (pilot_robot_tex_controller.m_objs[0].IsInTarget2Position() == false && pilot_robot_tex_controller.m_objs[0].gameObject.activeSelf == false)
			{
				pilot_robot_tex_controller.m_objs[0].SetPosToTarget_cb();
			}
			SetActiveRobotTex(true);
			pilot_robot_tex_controller.m_objs[0].TransformToDefault_cb(false);

			SetActivePilotTex(true);
			pilot_robot_tex_controller.m_objs[1].TransformToDefault_cb(false);
		}
	}
	/// <summary>
	/// do_quick is true when either image is hidden. In that case the robot is snapped to its
	/// target so it appears there without travel; otherwise it starts from default. is_goto_center
	/// picks target2 instead of target.
	/// </summary>
	private void TransformCharacterShowRobotOnly(bool is_goto_center = false)
	{
		ObjectGroupTransformer pilot_robot_tex_controller = GetCharaController();
		if (pilot_robot_tex_controller != null)
		{
			bool do_quick = ((pilot_robot_tex_controller.m_objs[0].gameObject.activeSelf == false) || (pilot_robot_tex_controller.m_objs[1].gameObject.activeSelf == false));

			// 自分自身に飛ばないと、外部ウィンドウ時は消えてしまう
			if (pilot_robot_tex_controller.m_objs[0].IsInTarget2Position() == false && pilot_robot_tex_controller.m_objs[0].gameObject.activeSelf == false)
			{
				if (do_quick)
				{
					pilot_robot_tex_controller.m_objs[0].SetPosToTarget_cb();
				}
				else
				{
					pilot_robot_tex_controller.m_objs[0].SetPosToDefault_cb();
				}
			}
			SetActiveRobotTex(true);
			if(is_goto_center)
			{
				pilot_robot_tex_controller.m_objs[0].TransformToTarget2_cb(false);
			}
			else
			{
				pilot_robot_tex_controller.m_objs[0].TransformToTarget_cb(false);
			}

			SetActivePilotTex(false);
			// The pilot is hidden and parked at default, so a later show starts from the default
			// position.
			pilot_robot_tex_controller.m_objs[1].SetPosToDefault_cb();
		}
	}
	/// <summary>
	/// Mirror of TransformCharacterShowRobotOnly with the pilot at index 1 and the robot hidden and
	/// parked.
	/// </summary>
	private void TransformCharacterShowPilotOnly(bool is_goto_center = false)
	{
		ObjectGroupTransformer pilot_robot_tex_controller = GetCharaController();
		if (pilot_robot_tex_controller != null)
		{
			bool do_quick = ( ( pilot_robot_tex_controller.m_objs[0].gameObject.activeSelf == false ) || ( pilot_robot_tex_controller.m_objs[1].gameObject.activeSelf == false ) );
			if (pilot_robot_tex_controller.m_objs[1].IsInTarget2Position() == false && pilot_robot_tex_controller.m_objs[1].gameObject.activeSelf == false)
			{
				if( do_quick )
				{
					pilot_robot_tex_controller.m_objs[1].SetPosToTarget_cb();
				}
				else
				{
					pilot_robot_tex_controller.m_objs[1].SetPosToDefault_cb();
				}
			}
			SetActivePilotTex(true);
			if(is_goto_center)
			{
				pilot_robot_tex_controller.m_objs[1].TransformToTarget2_cb(false);
			}
			else
			{
				pilot_robot_tex_controller.m_objs[1].TransformToTarget_cb(false);
			}
			SetActiveRobotTex(false);
			pilot_robot_tex_controller.m_objs[0].SetPosToDefault_cb();
		}
	}

	/// <summary>
	/// Scales x and y only; z stays 1.
	/// </summary>
	public void SetIconScale(float scale = 1.0f)
	{
		m_objIconBtn.transform.localScale = new Vector3(scale, scale, 1.0f);
	}

	/// <summary>
	/// Refreshes any open panels at once, so the special guest flag also changes windows that are
	/// already showing.
	/// </summary>
	public void SetEnableSPGuestUI(bool is_enable)
	{
		m_is_sp_guest = is_enable;

		// 上のを外すと、変更にならない場合があるが、
		// 同じデータでの変更なので、これが原因の不具合はないと想定
		UpdateExistPanels();
	}

	/// <summary>
	/// Builds a placeholder unit from a base id. A negative bid hides the icon and removes its
	/// press handler. An empty scene name leaves the icon with no state. Without a uid, the
	/// placeholder also becomes the detail data. If SetIcon fails, no press handler is attached and
	/// m_Proc.Func is left as it was.
	/// </summary>
	public void Init(int unit_bid, int user_id = -1, long uniq_id = 0, byte limit_break = 0, int medal = 0, bool is_status_max = false, int pilot_chip_bid = 0, long pilot_chip_uid = -1, bool disable_press = false,
						int skl_omega = 0, int skl_xomega = 0, bool isDesignated_ = false, System.Action<int> onClosedDetail_ = null)
	{
		m_user_id = user_id;
		m_is_card_owner = (user_id == -1);

		m_onClosedDetail = onClosedDetail_;		// ユニット詳細画面を閉じた時のデリゲート

		// Resets the sprite name to the empty "e" sprite; its visibility is then decided by
		// IsUnitLimitBreakOK for bid 0.
		SetLimitBreakIconSprite(-1, 0, 0);
		m_force_status_max = is_status_max;
		// Only negative ids are treated as an empty slot; a bid of 0 carries on through the normal
		// path.
		if (unit_bid < 0)
		{
			SetIconVisible(false);
			m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}

		SetIconVisible(true);

		JudgeSubpilot(unit_bid);

		// With no current scene there is no group for UIManager, so the icon is left without a
		// state and Update does no press tracking.
		if(SceneManager.CurrentScene.name == string.Empty)
		{
			m_Proc.Func = null;
		}
		else
		{
			m_groupName = SceneManager.CurrentScene.name;

			// A level 1 record with uid -1 and zero stats; the values below are filled from base
			// data when the card has no uid.
			SSvUnit target_object = new SSvUnit();
			target_object.bid = unit_bid;
			target_object.uid = -1;
			target_object.lv = 1;
			target_object.posi = 0;
			target_object.is_lock = 0;
			target_object.limit = limit_break;

			target_object.p_chip_bid = pilot_chip_bid;
			target_object.p_chip_uid = pilot_chip_uid;

			target_object.m_hp = 0;
			target_object.m_atk = 0;
			target_object.m_def = 0;
			target_object.m_agi = 0;
			target_object.cstm_hp = 0;// 初期状態を0で固定にしておくので、初期値としてはこれで大丈夫。サーバから情報を取る場合は書き換える。
			target_object.cstm_atk = 0;// 初期状態を0で固定にしておくので、初期値としてはこれで大丈夫。サーバから情報を取る場合は書き換える。
			target_object.cstm_def = 0;// 初期状態を0で固定にしておくので、初期値としてはこれで大丈夫。サーバから情報を取る場合は書き換える。
			target_object.cstm_agi = 0;// 初期状態を0で固定にしておくので、初期値としてはこれで大丈夫。サーバから情報を取る場合は書き換える。
			target_object.bns1 = 0; // <!-- 強化項目1 -->  0:HP, 1:ATK, 2:DEF, 3:AGI
			target_object.bns2 = 0; // <!-- 強化項目2 -->  0:HP, 1:ATK, 2:DEF, 3:AGI
			target_object.bns3 = 0; // <!-- 強化項目3 -->  0:HP, 1:ATK, 2:DEF, 3:AGI
			target_object.u1_flg = 0;	// <!-- 強化状態1 -->
			target_object.u2_flg = 0;	// <!-- 強化状態2 -->
			target_object.u3_flg = 0;	// <!-- 強化状態3 -->
			target_object.u4_flg = 0;	// <!-- 強化状態4 -->
			target_object.exp = 0;
			target_object.f1_lv = 0;
			target_object.f2_lv = 0;
			target_object.f3_lv = 0;
			target_object.fa1_lv = 0;
			target_object.fa2_lv = 0;
			target_object.fa3_lv = 0;
			target_object.m1_lv = 0;
			target_object.m2_lv = 0;
			target_object.m3_lv = 0;
			// Finisher and mind slots start at -1 and are replaced further down when the base data
			// lists them.
			target_object.btl_finish = -1;
			target_object.btl_mind = -1;
			target_object.arn_finish = -1;
			target_object.arn_mind = -1;
			target_object.c_seq = 0;
			target_object.u1_flg = 0;	// <!-- 強化状態1 -->
			target_object.u2_flg = 0;	// <!-- 強化状態2 -->
			target_object.u3_flg = 0;	// <!-- 強化状態3 -->
			target_object.u4_flg = 0;	// <!-- 強化状態4 -->
			target_object.c_seq = 0;

			target_object.p1_uid = 0;
			target_object.p2_uid = 0;
			target_object.p3_uid = 0;
			target_object.p1_bid = 0;
			target_object.p2_bid = 0;
			target_object.p3_bid = 0;
			target_object.p1_lk = 0;
			target_object.p2_lk = 0;
			target_object.p3_lk = 0;

			target_object.skl_omega = skl_omega;
			target_object.skl_xomega = skl_xomega;

			// Setting personalize_id to the unit's own bid makes SetIcon's is_dt check true for
			// this unit.
			if(isDesignated_) {
				target_object.chip = new SSvInventoryPilotChip();
				target_object.chip.personalize_id = unit_bid;
			}

			// 基礎ステータスを記録しておく
			// pub_hp,pub_atk等はデータをreadして保存してるものだと判定するので初期化しておく。
			if (target_object.bid > 0 && uniq_id <= 0)
			{
				SSvUnitBaseData detail_data = DataContext.GetUnitBaseData(target_object.bid, false);
				if (detail_data != null)
				{

					// デフォルトステータス記録
					target_object.p_hp = detail_data.hp_s;
					target_object.p_atk = detail_data.atk_s;
					target_object.p_def = detail_data.def_s;
					target_object.p_agi = detail_data.agi_s;

					// 初期値を、収容中最大値となるよう、修正
					if (detail_data.skl_f3 > 0)
					{
						target_object.btl_finish = target_object.arn_finish = detail_data.skl_f3;
					}
					else if (detail_data.skl_f2 > 0)
					{
						target_object.btl_finish = target_object.arn_finish = detail_data.skl_f2;
					}
					else if (detail_data.skl_f1 > 0)
					{
						target_object.btl_finish = target_object.arn_finish = detail_data.skl_f1;
					}

					// メダルは1つのみの所持と仮定
					target_object.btl_mind = target_object.arn_mind = detail_data.skl_m1;

					// スキルレベル
					target_object.f1_lv = 1;
					target_object.f2_lv = 1;
					target_object.f3_lv = 1;
					target_object.fa1_lv = 1;
					target_object.fa2_lv = 1;
					target_object.fa3_lv = 1;
					target_object.m1_lv = 1;
					target_object.m2_lv = 1;
					target_object.m3_lv = 1;

					// クォータ、パイロットは所持していないものとみなす

					target_object.c_seq = 0;
				}
			}

			// The uniq_id default of 0 counts as no uid, so callers that omit it get the
			// local-data path.
			m_uniq_id = uniq_id;
			if (m_uniq_id <= 0)
			{

				m_unitDetailData = target_object;
				m_lv_record = target_object.lv;
				m_is_card_owner = false;
			}

			// SetIcon returns false when the base data for the bid is missing.
			if (SetIcon(target_object) == true)
			{
				SetLimitBreakIconSprite(target_object.limit, medal, unit_bid);

				if (disable_press == false)
				{
					m_objIconBtn.GetComponent<UIEventListener>().onPress = OnIconPressed;
				}
				// The collider is turned off as well as the listener, so a disabled icon does not
				// take taps at all.
				m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;

				// Entering Ready starts the long-press tracking in Update.
				m_Proc.Func = ExecIconModeReady;
			}
		}
	}

	/// <summary>
	/// Same flow as the base-id overload, but it uses the given record as is and takes the uid from
	/// particular_icon_unit.uid.
	/// </summary>
	public void Init( SSvUnit particular_icon_unit, int user_id = -1, bool disable_press = false)
	{
		m_is_card_owner = (user_id == -1);
		m_user_id = user_id;

		SetLimitBreakIconSprite(-1, 0, 0);

		if (particular_icon_unit == null)
		{
			SetIconVisible(false);
			m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}

		SetIconVisible(true);

		JudgeSubpilot(particular_icon_unit.bid);

		if(SceneManager.CurrentScene.name == string.Empty)
		{
			m_Proc.Func = null;
		}
		else
		{
			m_groupName = SceneManager.CurrentScene.name;

			m_uniq_id = particular_icon_unit.uid;
			m_icon_particular_unit_data = particular_icon_unit;

			if (m_uniq_id <= 0)
			{

				m_unitDetailData = particular_icon_unit;
				m_lv_record = particular_icon_unit.lv;
				m_is_card_owner = false;
			}

			if (SetIcon(particular_icon_unit) == true)
			{
				int medal = 0;
				// Any bonus slot above zero shows the medal sprite; for example bns2=3 gives medal
				// 1.
				if (particular_icon_unit.bns1 > 0 || particular_icon_unit.bns2 > 0 || particular_icon_unit.bns3 > 0)
				{
					medal = 1;
				}
				SetLimitBreakIconSprite(particular_icon_unit.limit, medal, particular_icon_unit.bid);

				if (disable_press == false)
				{
					m_objIconBtn.GetComponent<UIEventListener>().onPress = OnIconPressed;
				}
				m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;

				m_Proc.Func = ExecIconModeReady;
			}
		}
	}

	#endregion

	#region AFTER_EVENTS

	/// <summary>
	/// Instantiates the background dialog under the detail container inside this icon's UIManager
	/// group. It then wires the back, pilot and robot buttons. ExecChangeMode calls this with no
	/// delegate when the background is missing, which also resets m_on_detail_close to null.
	/// </summary>
	public void InitPanelBG(System.Action back_delegate = null)
	{
		UIManager.BeginGroup(m_groupName);

		GameObject parent_window = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabBgDetailFile));
		parent_window.transform.parent = GetDetailParentObj(back_delegate).transform;

		GameObject btnback = UIManager.GetUIObject(m_objBtnBack);
		btnback.GetComponent<UIEventListener>().onClick = this.TouchIconCloseWindow_cb;

		m_on_detail_close = back_delegate;

		m_view_bg_panel = parent_window.GetComponent<IconUnitViewBGPanel>();

		// Both the small and the full pilot buttons lead to the pilot image or text handling.
		m_view_bg_panel.pilotBtn.onClick = m_view_bg_panel.fullPilotBtn.onClick = TouchIconShowPilotImg_cb;
		m_view_bg_panel.robotBtn.onClick = TouchIconShowRobotImg_cb;

		// ステータス欄は再度取得するまでもない場合は再取得しない
		if(m_unitDetailData != null && m_isDetailRemembered == true)
		{
			m_view_bg_panel.UpdatePanelnfo(m_unitDetailData, false);
		}

		m_txt_info_ctrl = m_view_bg_panel.m_txt_info_ctrl;

		UIManager.EndGroup();
	}

	/// <summary>
	/// Stores the record and its base data, then loads the icon texture, the pilot element face,
	/// the specific-ability badge and effects. Returns false without changing anything when the
	/// base data cannot be found.
	/// </summary>
	public bool SetIcon(SSvUnit icon_unit)
	{
		SSvUnitBaseData base_data = DataContext.GetUnitBaseData(icon_unit.bid, false);
		if (base_data == null)
		{
			return false;
		}
		m_icon_particular_unit_data = icon_unit;
		m_icon_unit_base_data = base_data;

		// A p_hp of -1 is replaced with the base hp, so later code always sees a real value.
		if (m_icon_particular_unit_data.p_hp == -1)
		{
			m_icon_particular_unit_data.p_hp = base_data.hp_s;	// ユニット詳細画面経由でない場合、p_hpに値が入っていないので、標準値でアップデート
		}

		UITexture icon_tex = m_objIconBtn.GetComponent<UITexture>();
		if (icon_tex != null)
		{
			TextureLoader.SetID(icon_tex, TextureUtil.Path.UNIT_ICON, icon_unit.bid, m_on_2d_load_finish, true);
			SetPilotElementFaceTex(icon_unit.p_chip_bid);
		}

		// 特殊対応型ユニット表示
		Transform sid_icon = icon_tex.transform.Find("tex_specific_icon_simple");
		if (sid_icon != null)
		{
			sid_icon.gameObject.SetActive(base_data.IsSpecificAbility(StructDefExtentions.SpecificType));
		}

		// エフェクト初期化
		if (m_objIconBtn != null)
		{
			bool is_dt = false;
			// The special effect flag is set only when the attached chip is personalized to this
			// same unit id.
			if (icon_unit.chip != null && icon_unit.chip.personalize_id == icon_unit.bid) {
				is_dt = true;
			}
			IconBaseManager.SetEffect(m_objIconBtn.transform, icon_unit.bid, icon_unit.HasOmegaFinisher(), icon_unit.HasCrossOmegaFinisher(), is_dt);
		}
		return true;
	}

	public void ResetIconPos()
	{
		if (m_objIconBtn != null)
		{
			m_objIconBtn.transform.localPosition = Vector3.zero;
		}
	}
	/// <summary>
	/// Stacks the icon layers above the given depth: with 10, the icon is 10, the element face 11,
	/// the limit-break sprite 12 and the specific badge 13.
	/// </summary>
	public void SetIconDepth(int tgt_depth)
	{
		m_objIconBtn.GetComponent<UITexture>().depth = tgt_depth;

		if (m_texPilotElement != null)
		{
			m_texPilotElement.depth = tgt_depth + 1;
		}

		if (m_sprLimitBreak != null)
		{
			m_sprLimitBreak.depth = tgt_depth + 2;
		}

		Transform tran = m_objIconBtn.transform.Find("tex_specific_icon_simple");
		if (tran != null)
		{
			UIWidget wgt = tran.GetComponent<UIWidget>();
			if (wgt != null)
			{
				wgt.depth = tgt_depth + 3;
			}
		}
	}

	/// <summary>
	/// Hiding keeps the GameObject active and only swaps in a blank texture at alpha 0.005; showing
	/// restores alpha 1 but not the texture, which SetIcon loads.
	/// </summary>
	private void SetIconVisible(bool is_visible)
	{
		UITexture icon_tex = m_objIconBtn.GetComponent<UITexture>();
		if (icon_tex != null)
		{
			if (is_visible == false)
			{
				icon_tex.mainTexture = ResourceLoader.Load("Assets/Resources/MenuUI/system/Texture/system_null") as Texture2D;
				icon_tex.alpha = 0.005f;
			}
			else
			{
				icon_tex.alpha = 1.0f;
			}
		}
	}
	/// <summary>
	/// A medal flag of 1 always picks the medal sprite. Otherwise counts 0 to 4 pick e, a, b, c and
	/// d, any larger count also picks d, and -1 picks e.
	/// </summary>
	private void SetLimitBreakIconSprite(int limit_break_count, int medal_flag, int unit_bid)
	{
		if (m_sprLimitBreak != null)
		{
			if (medal_flag == 1)
			{
				m_sprLimitBreak.gameObject.SetActive(true);
				m_sprLimitBreak.spriteName = "card_detail_limit_break_medal";
			}
			else
			{
				switch (limit_break_count)
				{
					case -1:
						m_sprLimitBreak.gameObject.SetActive(false);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_e";
						break;
					case 0:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_e";
						break;
					case 1:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_a";
						break;
					case 2:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_b";
						break;
					case 3:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_c";
						break;
					case 4:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_d";
						break;
					default:
						m_sprLimitBreak.gameObject.SetActive(true);
						m_sprLimitBreak.spriteName = "card_detail_limit_break_d";
						break;
				}
			}

			// リミットブレイク状態で使うべきSUUがある場合はLBを非表示にする
			m_sprLimitBreak.gameObject.SetActive(StructDefExtentions.IsUnitLimitBreakOK(unit_bid));
		}
	}

	/// <summary>
	/// A positive id loads the face texture; zero or below hides it and clears its texture so no
	/// stale face remains.
	/// </summary>
	private void SetPilotElementFaceTex(int pilot_element_id)
	{
		if (m_texPilotElement == null)
		{
			return;
		}
		if (pilot_element_id > 0)
		{
			m_texPilotElement.gameObject.SetActive(true);
			TextureLoader.SetID(m_texPilotElement, TextureUtil.Path.PILOT_ELEMENT_FACE, pilot_element_id, null, true);
		}
		else
		{
			m_texPilotElement.gameObject.SetActive(false);
			m_texPilotElement.mainTexture = null;
		}
	}

	/// <summary>
	/// The press check uses the state after Execute, so a tap handled this frame that leaves Ready
	/// also stops long-press tracking.
	/// </summary>
	protected virtual void Update()
	{
		m_Proc.Execute();

		if (m_Proc.Func == ExecIconModeReady)
		{
			UpdatePressInfo();
		}
	}

	protected virtual void OnDestroy()
	{
		// Aborts a request still in flight before the icon goes away.
		if( m_UpdateConnector != null && m_UpdateConnector.IsConnecting )
		{
			m_UpdateConnector.Abort();
		}

		if (detailParentObj != null)
		{
			GameObject.Destroy(detailParentObj);
			detailParentObj = null;
		}

		m_Proc = null;
	}

	/// <summary>
	/// An empty p_sub means no sub pilot. A bid of 0 or below, or missing base data, leaves the
	/// previous value unchanged.
	/// </summary>
	private void JudgeSubpilot(int bid)
	{
		if(bid > 0)
		{
			SSvUnitBaseData data = DataContext.GetUnitBaseData(bid, true); // ベース化してるかどうか

			if(data != null)
			{
				if(data.p_sub == string.Empty)
				{
					m_isSubPilot = false;
				}
				else
				{
					m_isSubPilot = true;
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the detail prefab by name when it exists.
	/// </summary>
	private void SetWindowVisibleState(bool is_show_detail_window, bool is_show_robot_window, bool is_show_pilot_window)
	{
		GameObject prefab_detail_parent = UIManager.GetUIObject(m_prefabIconDetailName);
		if (prefab_detail_parent != null)
		{
			prefab_detail_parent.SetActive(is_show_detail_window);
		}
	}

	/// <summary>
	/// The detail prefab is removed when asked. The background and the container are removed only
	/// if the detail prefab was removed or was not there. Example: detail_window=false while the
	/// detail exists keeps all three.
	/// </summary>
	private void RemoveInstantiatedWindows(bool detail_window = true, bool robot_window = true, bool pilot_window = true)
	{
		UIManager.BeginGroup(m_groupName);

		bool is_detail_removed = true;
		GameObject prefab_detail_parent = UIManager.GetUIObject(m_prefabIconDetailName);
		if (prefab_detail_parent != null)
		{
			if (detail_window == true)
			{
				UIManager.RemoveUIObject(m_prefabIconDetailName);
			}
			else
			{
				is_detail_removed = false;
			}
		}

		// ユニット詳細枠消してると、他のも消えちゃうので
		if (is_detail_removed)
		{
			GameObject prefab_bg_parent = UIManager.GetUIObject(m_prefabBgDetailName);
			if (prefab_bg_parent != null)
			{
				UIManager.RemoveUIObject(m_prefabBgDetailName);
				GameObject.Destroy(detailParentObj);
				detailParentObj = null;
			}
		}

		UIManager.EndGroup();
	}

	/// <summary>
	/// Slides the detail window out only when leaving one of the three main pages; viewer-to-viewer
	/// moves leave it alone.
	/// </summary>
	private void QuitCurrentWindow()
	{
		if (m_mode == WINDOW_MODE.UNIT_MAIN || m_mode == WINDOW_MODE.OTHER_MAIN || m_mode == WINDOW_MODE.OTHER_MAIN2)
		{
			GameObject UWindow = UIManager.GetUIObject(m_prefabIconDetailName);
			if (UWindow != null)
			{
				UWindow.GetComponent<CardDetailPanelUnitBrief>().WindowOut();
			}
		}
	}

	/// <summary>
	/// Refreshes the background and unit panels from m_unitDetailData, whichever exist. With
	/// m_force_status_max, the maximum status is shown and the max UI is enabled. SetBack is handed
	/// to the unit panel so it can return the icon to Ready.
	/// </summary>
	private void UpdateExistPanels(bool disable_right_panel = false)
	{
		// nullになってるわけはないと思うが
		if (m_unitDetailData != null)
		{
			// サイドパネル展開のみ再設定
			// 画面下部については、アイコン生成時にすべて再生成するので再設定所は不要
			if (m_view_bg_panel != null)
			{
				m_view_bg_panel.UpdatePanelnfo(m_unitDetailData, disable_right_panel);
			}

			if (m_view_unit_panel != null)
			{
				m_view_unit_panel.UpdatePanelnfo(
					m_force_status_max ? m_unitDetailData.GetMaxStatus() : m_unitDetailData,
					m_lv_record,
					unitDramaID,
					unitDramaStatus,
					m_is_card_owner,
					SetBack,
					disable_right_panel,
					m_is_sp_guest,
					m_is_pilot_change,
					m_texPilotElement,
					false,
					null,
					null,
					false);

				if (m_force_status_max)
				{
					m_view_unit_panel.EnableMaxModeUI(m_unitDetailData.bid);
				}
			}
		}
	}


	#endregion

	#region MODE_EXEC_CONTROLLER

	/// <summary>
	/// Accepted only in a detail or viewer state. The close sound plays only when a button object
	/// is passed, so calls from code with null are silent.
	/// </summary>
	public void TouchIconCloseWindow_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther2 || m_Proc.Func == ExecIconModeIconOther || m_Proc.Func == ExecIconModePilotImage || m_Proc.Func == ExecIconModePilotTxtViewer || m_Proc.Func == ExecIconModeRobotImage || m_Proc.Func == ExecIconModeRobotTxtViewer )
		{
			if(go != null)
			{
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
			}
			m_icon_close_window_tapped = true;
		}
	}

	/// <summary>
	/// Accepted from Ready and the two other pages; while already on the unit page it is ignored.
	/// </summary>
	public void TouchIconShowDetail_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeReady || m_Proc.Func == ExecIconModeIconOther || m_Proc.Func == ExecIconModeIconOther2)
		{
			m_icon_icon_detail_tapped = true;
		}
	}

	public void TouchIconShowOther_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther2 || m_Proc.Func == ExecIconModeReady)
		{
			m_icon_other_detail_tapped = true;
		}
	}

	public void TouchIconShowOther2_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther || m_Proc.Func == ExecIconModeReady)
		{
			m_icon_other_detail2_tapped = true;
		}
	}

	/// <summary>
	/// Accepted on the main pages and in both pilot viewers, where a second tap switches between
	/// pilot image and text.
	/// </summary>
	public void TouchIconShowPilotImg_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther2 || m_Proc.Func == ExecIconModeIconOther || m_Proc.Func == ExecIconModePilotImage || m_Proc.Func == ExecIconModePilotTxtViewer )
		{
			m_icon_pilot_img_tapped = true;
		}
	}

	/// <summary>
	/// Accepted on the main pages and in both robot viewers.
	/// </summary>
	public void TouchIconShowRobotImg_cb(GameObject go = null)
	{
		if (m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther2 || m_Proc.Func == ExecIconModeIconOther || m_Proc.Func == ExecIconModeRobotTxtViewer || m_Proc.Func == ExecIconModeRobotImage )
		{
			m_icon_robot_img_tapped = true;
		}
	}

	private void ResetTouchStates()
	{
		m_icon_icon_detail_tapped = false;
		m_icon_other_detail_tapped = false;
		m_icon_other_detail2_tapped = false;
		m_icon_close_window_tapped = false;
		m_icon_pilot_img_tapped = false;
		m_icon_robot_img_tapped = false;
	}

	#endregion

	#region OPERATION_INTERFACE_FOR_EXTERNAL

	/// <summary>
	/// バトルパネルから直接ユニットの詳細を表示させる場合用のアクセス
	/// デフォルトでTRUEになっているので、誤動作がないように外で非表示を確認のこと
	/// </summary>
	/// <param name="disable_right_panel"></param>
	public void OpenDetailWindow(bool disable_right_panel =false)
	{
		GotoModeDetail();
		UpdateExistPanels(disable_right_panel);
	}

	/// <summary>
	/// 強制的に詳細ウィンドウを閉じる
	/// </summary>
	public void CloseDetailWindow()
	{
		if (m_on_detail_close != null)
		{
			m_on_detail_close();
		}
		if (detailParentObj)
		{
			detailParentObj.GetComponent<CardDetailManager>().CloseDelegate();
		}
	}

	/// <summary>
	/// True only on the three main pages, not in the pilot or robot viewers.
	/// </summary>
	public bool IsThisIconWindowOpening()
	{
		if( m_Proc.Func == ExecIconModeIconDetail || m_Proc.Func == ExecIconModeIconOther2 || m_Proc.Func == ExecIconModeIconOther )
		{
			return true;
		}
		return false;
	}
	#endregion

	#region MODE_EXEC

	/// <summary>
	/// Passed to the unit panel; it always returns straight to Ready.
	/// </summary>
	private void SetBack(bool withSe)
	{
		BacktoModeReady ();
	}

	///	void StartATMONO
	/// 	|
	/// 	v----------------------------------------
	///		+ icon only 							^
	///		+ icon only + detail weapon				|------ All events can back to ready
    ///		+ icon only + pilot image				|
    ///		+ icon only + robot image				|
	///		|										v
	/// 	----------------------------------------
	///		Ready
	///			|
	///			+ icon tapped
	///			+ other tapped
	/// 
	///
	private void BacktoModeReady()
	{
		pushBack = false;
		if (m_view_unit_panel != null)
		{
			m_view_unit_panel.m_btn_lock.gameObject.SetActive(false);
			m_view_unit_panel.BelongingTeamsButton.SetActive(false);
		}
		ResetTouchStates();
		RemoveInstantiatedWindows();

		MoveOtherPanelIn();
		m_mode = WINDOW_MODE.CLOSE;
		if (m_on_detail_close != null)
		{
			m_on_detail_close();
		}

		m_Proc.Func = ExecIconModeReady;
	}

	/// <summary>
	/// MoveOtherPanelOut runs only when coming from CLOSE, so switching between main pages does not
	/// move the other panels again.
	/// </summary>
	private void GotoModeDetail()
	{
		if (m_mode == WINDOW_MODE.CLOSE)
		{
			MoveOtherPanelOut();
		}
		ExecChangeMode(WINDOW_MODE.UNIT_MAIN);
		m_Proc.Func = ExecIconModeIconDetail;
	}

	private void GotoModeOther()
	{
		if (m_mode == WINDOW_MODE.CLOSE)
		{
			MoveOtherPanelOut();
		}
		ExecChangeMode(WINDOW_MODE.OTHER_MAIN);
		m_Proc.Func = ExecIconModeIconOther;
	}

	private void GotoModeOther2()
	{
		if (m_mode == WINDOW_MODE.CLOSE)
		{
			MoveOtherPanelOut();
		}
		ExecChangeMode(WINDOW_MODE.OTHER_MAIN2);
		m_Proc.Func = ExecIconModeIconOther2;
	}

	private void GotoModePilotText()
	{
		MemorizeCurrentMode();
		ExecChangeMode(WINDOW_MODE.PILOT_TXT);
		m_Proc.Func = ExecIconModePilotTxtViewer;
	}
	private void GotoModePilotImg()
	{
		MemorizeCurrentMode();
		ExecChangeMode(WINDOW_MODE.PILOT_IMG);
		m_Proc.Func = ExecIconModePilotImage;
	}

	private void GotoModeRobotText()
	{
		MemorizeCurrentMode();
		ExecChangeMode(WINDOW_MODE.ROBOT_TXT);
		m_Proc.Func = ExecIconModeRobotTxtViewer;
	}
	private void GotoModeRobotImg()
	{
		ExecChangeMode(WINDOW_MODE.ROBOT_IMG);
		m_Proc.Func = ExecIconModeRobotImage;
	}

	/// <summary>
	/// Flag priority is unit page, then other, then other2. After a switch, a card without a uid is
	/// refreshed from local data, while a card with a uid requests its detail unless it is already
	/// remembered. The panels update later, in the callback.
	/// </summary>
	private void ExecIconModeReady()
	{
		bool is_tapped = false;
        if (m_icon_icon_detail_tapped)
        {
            GotoModeDetail();
			is_tapped = true;
        }
        else if (m_icon_other_detail_tapped)
        {
            GotoModeOther();
			is_tapped = true;
        }
        else if (m_icon_other_detail2_tapped)
        {
            GotoModeOther2();
			is_tapped = true;
        }

		// タップされていたら、状態を更新する
		if (is_tapped)
		{
			// ユニット一覧、サーバ取得不要時、ベースデータから取得： 501 のカードが未サーバ同期のため、PlayerData から直接はNG - データ土台がないと成立しない
			if (m_uniq_id <= 0)
			{
				UpdateExistPanels();
			}
			// サーバから取る必要がある時
			else if (m_isDetailRemembered == false)
			{

				// The reply arrives asynchronously in callback_WaitRequestUserCardDetail; until
				// then the panels show whatever they held before.
				m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestUserCardDetail, m_uniq_id, m_user_id);
			}
		}
	}

	/// <summary>
	/// Priority is close, other page, other2 page, pilot, then robot. Pilot opens the image first
	/// when there is a sub pilot and the text otherwise; robot always opens the text.
	/// </summary>
	private void ExecIconModeIconDetail()
	{
		if (m_icon_close_window_tapped)
		{
			Heaven.ToolLog.SetLogAction( Heaven.ToolLog.ACTION.UNIT_DETAIL_CLOSE );
			BacktoModeReady();
		}
		else if (m_icon_other_detail_tapped)
		{
			GotoModeOther();
		}
		else if (m_icon_other_detail2_tapped)
		{
			GotoModeOther2();
		}
		else if (m_icon_pilot_img_tapped)
		{
			if (m_isSubPilot == true)
			{
				GotoModePilotImg();
			}
			else
			{
				GotoModePilotText();
			}
		}
		else if (m_icon_robot_img_tapped)
		{
			GotoModeRobotText();
		}
	}

	/// <summary>
	/// Same handling as the unit page, with the unit page taking the place of this one in the
	/// order.
	/// </summary>
	private void ExecIconModeIconOther()
	{
		if (m_icon_close_window_tapped)
		{
			BacktoModeReady();
		}
		else if (m_icon_other_detail2_tapped)
		{
			GotoModeOther2();
		}
		else if (m_icon_icon_detail_tapped)
		{
			GotoModeDetail();
		}
		else if (m_icon_pilot_img_tapped)
		{
			if (m_isSubPilot == true)
			{
				GotoModePilotImg();
			}
			else
			{
				GotoModePilotText();
			}
		}
		else if (m_icon_robot_img_tapped)
		{
			GotoModeRobotText();
		}
	}

	/// <summary>
	/// Same handling as the unit page, with the other and unit pages checked before the pilot and
	/// robot flags.
	/// </summary>
	private void ExecIconModeIconOther2()
	{
		if (m_icon_close_window_tapped)
		{
			BacktoModeReady();
		}
		else if (m_icon_other_detail_tapped)
		{
			GotoModeOther();
		}
		else if (m_icon_icon_detail_tapped)
		{
			GotoModeDetail();
		}
		else if (m_icon_pilot_img_tapped)
		{
			if (m_isSubPilot == true)
			{
				GotoModePilotImg();
			}
			else
			{
				GotoModePilotText();
			}
		}
		else if (m_icon_robot_img_tapped)
		{
			GotoModeRobotText();
		}
	}

	/// <summary>
	/// With a sub pilot, close returns to the unit page; without one it goes to the pilot text. A
	/// pilot tap always goes to the text.
	/// </summary>
	private void ExecIconModePilotImage()
	{
		if (m_icon_close_window_tapped)
		{
			if (m_isSubPilot == true)
			{
				GotoModeDetail();
			}
			else
			{
				GotoModePilotText();
			}
		}
		else if (m_icon_pilot_img_tapped)
		{
			GotoModePilotText();
		}
	}

	/// <summary>
	/// With a sub pilot, close goes back to the image, so text and image alternate. Without one,
	/// close leaves through CloseViewer to the remembered page.
	/// </summary>
	private void ExecIconModePilotTxtViewer()
	{
		if (m_icon_close_window_tapped)
		{
			if (m_isSubPilot == true)
			{
				GotoModePilotImg();
			}
			else
			{
				CloseViewer();
			}
		}
		else if (m_icon_pilot_img_tapped)
		{
			GotoModePilotImg();
		}
	}

	/// <summary>
	/// Close leaves to the remembered main page; a robot tap opens the robot image.
	/// </summary>
	private void ExecIconModeRobotTxtViewer()
	{
		if (m_icon_close_window_tapped)
		{
			CloseViewer();
		}
		else if (m_icon_robot_img_tapped)
		{
			GotoModeRobotImg();
		}
	}

	/// <summary>
	/// Both close and a robot tap go back to the robot text, which is where the image was entered
	/// from.
	/// </summary>
	private void ExecIconModeRobotImage()
	{
		if (m_icon_close_window_tapped || m_icon_robot_img_tapped)
		{
			GotoModeRobotText();
		}
	}

	/// <summary>
	/// ステータス表示系から、立ち絵確認に戻る際の挙動
	/// </summary>
	private void CloseViewer()
	{
		switch (m_mode_memo_before_viewer)
		{
			case WINDOW_MODE.UNIT_MAIN:
				GotoModeDetail();
				break;
			case WINDOW_MODE.OTHER_MAIN:
				GotoModeOther();
				break;
			case WINDOW_MODE.OTHER_MAIN2:
				GotoModeOther2();
				break;
		default:
				break;
		}
		ResetMemorizedMode();
	}
	#endregion

	#region WINDOW_EXEC

	/// <summary>
	/// Needs m_txt_info_ctrl from InitPanelBG; without it neither the content nor the slide-in
	/// happens.
	/// </summary>
	private void ShowPilotTxtWindow()
	{
		if(m_txt_info_ctrl != null)
		{
			m_view_bg_panel.ShowTxtDetail_Pilot();
			m_txt_info_ctrl.MoveTxtWindowIn();
		}
	}

	private void ShowRobotTxtWindow()
	{
		if (m_txt_info_ctrl != null)
		{
			m_view_bg_panel.ShowTxtDetail_Robot();
			m_txt_info_ctrl.MoveTxtWindowIn();
		}
	}

	private void CloseTxtWindow()
	{
		if (m_txt_info_ctrl != null)
		{
			m_txt_info_ctrl.MoveTxtWindowOut();
		}
	}

	/// <summary>
	/// Central transition. Flags are cleared first so taps raised before the change are not
	/// replayed in the new state. For main pages it restores the images, creates the detail prefab
	/// if missing and picks its page. For viewers it slides the detail out, places the images and
	/// opens or closes the text window.
	/// </summary>
	private void ExecChangeMode(WINDOW_MODE target_mode)
	{
		if(pushBack == false)
		{
			pushBack = true;
		}

		ResetTouchStates();

		// The background is looked up by name, so a panel removed elsewhere is rebuilt here.
		GameObject current_window_state = UIManager.GetUIObject(m_prefabBgDetailName);
		if(current_window_state == null)
		{
			InitPanelBG();
		}

		if (target_mode == WINDOW_MODE.UNIT_MAIN || target_mode == WINDOW_MODE.OTHER_MAIN || target_mode == WINDOW_MODE.OTHER_MAIN2)
		{
			// 立ち絵から戻るとき
			if (m_mode == WINDOW_MODE.PILOT_IMG || m_mode == WINDOW_MODE.ROBOT_IMG)
			{
				m_view_bg_panel.MoveDefault();
				TransformCharacterShowBoth();
			}
			// 立ち絵テキストから戻るとき
			else if (m_mode == WINDOW_MODE.PILOT_TXT)
			{
				CloseTxtWindow();
				m_view_bg_panel.MoveDefault();
				TransformCharacterShowBoth();
			}
			else if (m_mode == WINDOW_MODE.ROBOT_TXT)
			{
				CloseTxtWindow();
				m_view_bg_panel.MoveDefault();
				TransformCharacterShowBoth();
			}


			GameObject prefab_detail_parent = UIManager.GetUIObject(m_prefabIconDetailName);
			if (prefab_detail_parent == null)
			{
				UIManager.BeginGroup(m_groupName);
				prefab_detail_parent = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabIconDetailFile));
				prefab_detail_parent.transform.parent = GetDetailParentObj().transform;

				m_view_unit_panel = prefab_detail_parent.GetComponent<IconUnitViewBriefPanel>();

				UIManager.EndGroup();
			}
			if (prefab_detail_parent != null)
			{
				// Switching between main pages leaves the window in place; coming from CLOSE or a
				// viewer snaps it off-screen and slides it in.
				if (m_mode != WINDOW_MODE.UNIT_MAIN && m_mode != WINDOW_MODE.OTHER_MAIN && m_mode != WINDOW_MODE.OTHER_MAIN2)
				{
					prefab_detail_parent.GetComponent<CardDetailPanelUnitBrief>().WindowSetPosOut();
					prefab_detail_parent.GetComponent<CardDetailPanelUnitBrief>().WindowIn();
				}
			}

			TransformCharacterShowBoth();

			if (target_mode == WINDOW_MODE.UNIT_MAIN)
			{
				 m_view_unit_panel.GotoBriefMode();
				m_mode = WINDOW_MODE.UNIT_MAIN;
			}
			else if (target_mode == WINDOW_MODE.OTHER_MAIN)
			{
				m_view_unit_panel.GotoOtherMode();
				m_mode = WINDOW_MODE.OTHER_MAIN;
			}
			else if (target_mode == WINDOW_MODE.OTHER_MAIN2)
			{
				m_view_unit_panel.GotoOther2Mode();
				m_mode = WINDOW_MODE.OTHER_MAIN2;			
			}
		}
		else if (target_mode == WINDOW_MODE.ROBOT_TXT)
		{
			QuitCurrentWindow();
			TransformCharacterShowRobotOnly();
			ShowRobotTxtWindow();
			m_mode = WINDOW_MODE.ROBOT_TXT;
		}
		else if (target_mode == WINDOW_MODE.PILOT_TXT)
		{
			QuitCurrentWindow();
			// The pilot goes to the centre only when there is a sub pilot and the panel reports
			// its sub pilot image as large.
			TransformCharacterShowPilotOnly( m_isSubPilot && m_view_bg_panel.IsSubPilotImgLarge() );
			// The pilot fades to full mode here only without a sub pilot, and not when coming from
			// the image, which already did.
			if ( m_isSubPilot == false && m_mode != WINDOW_MODE.PILOT_IMG )
			{
				m_view_bg_panel.FadePilotToFullMode();
			}
			ShowPilotTxtWindow();
			m_mode = WINDOW_MODE.PILOT_TXT;
		}
		else if (target_mode == WINDOW_MODE.PILOT_IMG)
		{
			QuitCurrentWindow();
			CloseTxtWindow();
			TransformCharacterShowPilotOnly(true);
			// With a sub pilot, the fade happens here unless coming from the text, which shows it
			// already.
			if( m_isSubPilot == true && m_mode != WINDOW_MODE.PILOT_TXT )
			{
				m_view_bg_panel.FadePilotToFullMode();
			}
			m_mode = WINDOW_MODE.PILOT_IMG;
		}
		else if (target_mode == WINDOW_MODE.ROBOT_IMG)
		{
			QuitCurrentWindow();
			CloseTxtWindow();
			TransformCharacterShowRobotOnly(true);
			m_mode = WINDOW_MODE.ROBOT_IMG;
		}
	}

	#endregion

#region INVALIDATED_DEFINITION

		/// <summary>
		/// CLOSE means no window; 1 to 3 are the pages of the detail window; 4 to 7 are the robot
		/// and pilot viewers.
		/// </summary>
		public enum WINDOW_MODE
		{
			CLOSE = 0,
			UNIT_MAIN = 1,
			OTHER_MAIN = 2,
			OTHER_MAIN2 = 3,
			ROBOT_TXT = 4,
			ROBOT_IMG = 5,
			PILOT_TXT = 6,
			PILOT_IMG = 7,
		}
		
		/// <summary>
		/// Changed only by ExecChangeMode and BacktoModeReady.
		/// </summary>
		private WINDOW_MODE m_mode = WINDOW_MODE.CLOSE;
		/// <summary>
		/// Written by MemorizeCurrentMode, read by CloseViewer, and reset by ResetMemorizedMode.
		/// </summary>
		private WINDOW_MODE m_mode_memo_before_viewer = WINDOW_MODE.UNIT_MAIN;

	#endregion
}
