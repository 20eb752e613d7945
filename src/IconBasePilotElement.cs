/*
 * Shows a pilot element icon that opens a detail window when tapped or held down. A Procedure
 * holds the current mode function: ExecIconModeReady while idle and ExecIconModePilotElementDetail
 * while the window is open. Update runs that function each frame and tracks presses only in the
 * ready mode. Tap callbacks only set flags, and the mode functions act on them during Update, so
 * every mode switch happens there. Opening builds one parent object under the 2D UI root that
 * holds a background panel and a detail panel, and closing destroys it. When both the unique id
 * and the user id are positive, the detail data is refetched from the server before the panels are
 * refreshed.
 */
using System;
using UnityEngine;

public class IconBasePilotElement : MonoBehaviour
{
	public enum WINDOW_MODE
	{
		CLOSE,
		PILOT_ELEMENT_MAIN
	}

	/// <summary>
	/// The mode is found by comparing Func with a new delegate of a mode method. C# delegates are
	/// equal when their target and method match, so these comparisons work even though a new
	/// delegate is built each time.
	/// </summary>
	protected Procedure m_Proc = new Procedure();

	private string m_groupName = string.Empty;

	protected SSvPilotChipBaseData m_icon_pilot_element_base_data;

	/// <summary>
	/// Set by TouchIconShowPilotElementDetail_cb and cleared by ResetTouchStates. ExecIconModeReady
	/// reads it on the next Update.
	/// </summary>
	private bool m_icon_pilot_element_detail_tapped;

	/// <summary>
	/// Set by TouchIconCloseWindow_cb and read by ExecIconModePilotElementDetail, which then closes
	/// the window.
	/// </summary>
	private bool m_icon_close_window_tapped;

	public GameObject m_objIconBtn;

	/// <summary>
	/// ExecIconModeReady skips the server request unless this id and m_user_id are both positive.
	/// </summary>
	protected long m_uniq_id = -1L;

	protected int m_rarity;

	private IconBasePilotElement.WINDOW_MODE m_mode;

	private System.Action m_on_detail_close;

	private IconPilotElementViewBGPanel m_view_bg_panel;

	private IconPilotElementViewPilotElementPanel m_view_pilot_element_panel;

	private UserCardDetailConnector m_UpdateConnector = new UserCardDetailConnector();

	private bool m_Press;

	private float m_Time;

	public Transform m_movingObj;

	private Vector2 m_TouchPos;

	public SSvInventoryPilotChip m_pilotElementDetailData;

	/// <summary>
	/// -1 means no user was given. UpdateExistPanels passes (m_user_id == -1) to the detail panel
	/// as a flag.
	/// </summary>
	private int m_user_id = -1;

	private const string m_prefabBgDetailFile = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_bg_pilot_element.prefab";

	private const string m_prefabBgDetailName = "panel_unit_card_bg_pilot_element";

	private const string m_prefabPilotElementDetailFile = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_detail_pilot_element.prefab";

	private const string m_prefabPilotElementDetailName = "panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element";

	private const string m_objBtnPilotElement = "panel_unit_card_bg_pilot_element/anc_top_right/panel_btns/btn_detail";

	private const string m_objBtnBack = "panel_unit_card_bg_pilot_element/anc_top_right/panel_btns/btn_back";

	/// <summary>
	/// Created lazily by GetDetailParentObj and destroyed by BacktoModeReady or OnDestroy. Both
	/// panels are its children, so destroying it removes them too.
	/// </summary>
	private GameObject detailParentObj;

	private System.Action m_on_2d_load_finish;

	private System.Action<long> m_reload_action;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		this.m_Proc.Execute();
		// Press timing runs only in the ready mode, so a long press cannot reopen a window that is
		// already open.
		if (this.m_Proc.Func == new System.Action(this.ExecIconModeReady))
		{
			this.UpdatePressInfo();
		}
	}

	protected virtual void OnDestroy()
	{
		if (this.m_UpdateConnector != null && this.m_UpdateConnector.IsConnecting)
		{
			this.m_UpdateConnector.Abort();
		}
		if (this.detailParentObj != null)
		{
			UnityEngine.Object.Destroy(this.detailParentObj);
			this.detailParentObj = null;
		}
		this.m_Proc = null;
	}

	public void SetActionIconLoadFinish(System.Action on_2d_load_finish)
	{
		this.m_on_2d_load_finish = on_2d_load_finish;
	}

	/// <summary>
	/// Stores the press state and resets the timer. While pressed, the moving object's current
	/// local position becomes the baseline for drag detection. A release (is_down false) stops the
	/// long-press timer.
	/// </summary>
	public void OnIconPressed(GameObject go, bool is_down)
	{
		this.m_Press = is_down;
		this.m_Time = 0f;
		if (this.m_movingObj != null)
		{
			this.m_TouchPos = new Vector2(this.m_movingObj.localPosition.x, this.m_movingObj.localPosition.y);
		}
	}

	/// <summary>
	/// Long press: while the press is held, time builds up. Once it passes 0.5 s without being
	/// cancelled by movement, the select sound plays and the detail flag is set. At 60 fps that is
	/// about the 31st frame. The press is then cleared so the action fires only once per hold.
	/// </summary>
	protected void UpdatePressInfo()
	{
		if (this.m_Press)
		{
			this.m_Time += Time.deltaTime;
			this.CheckFingerMoveDistance();
			if ((double)this.m_Time > 0.5)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				this.TouchIconShowPilotElementDetail_cb(null);
				this.m_Press = false;
				this.m_Time = 0f;
			}
		}
	}

	protected void CheckFingerMoveDistance()
	{
		if (this.m_movingObj != null)
		{
			// Manhattan distance from the press baseline. For example, a move of 4 on x and 4 on y
			// gives 8, which is over 7 and cancels the press. A move of 3 and 3 gives 6, so the
			// press continues.
			float moveDistance = Math.Abs(this.m_movingObj.localPosition.x - this.m_TouchPos.x) + Math.Abs(this.m_movingObj.localPosition.y - this.m_TouchPos.y);
			if (moveDistance > 7f)
			{
				this.m_TouchPos = Vector2.zero;
				this.m_Press = false;
				this.m_Time = 0f;
			}
		}
		// A finger movement reported by the shared UI helper also cancels the press, even when
		// m_movingObj is null.
		if (MenuUIExtentions.IsFingerMoved())
		{
			this.m_TouchPos = Vector2.zero;
			this.m_Press = false;
			this.m_Time = 0f;
		}
	}

	/// <summary>
	/// A negative id hides the icon and removes its press handler. Otherwise a minimal inventory
	/// record is built with no lock and no equipped unit. With disable_press, the collider is
	/// disabled and no press handler is registered, but a tap can still be triggered through the
	/// detail callback.
	/// </summary>
	public void Init(int pilot_element_id, long uniq_id = -1L, int user_id = -1, bool is_status_max = false, bool disable_press = false)
	{
		this.m_user_id = user_id;
		if (pilot_element_id < 0)
		{
			this.SetIconVisible(false);
			this.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}
		this.SetIconVisible(true);
		// An empty scene name leaves Func null, so Update does nothing and the icon never reacts.
		if (SceneManager.CurrentScene.name == string.Empty)
		{
			this.m_Proc.Func = null;
			return;
		}
		// The scene name becomes the UI group that both panels are created in.
		this.m_groupName = SceneManager.CurrentScene.name;
		SSvInventoryPilotChip ssvInventoryPilotChip = new SSvInventoryPilotChip();
		ssvInventoryPilotChip.b_id = pilot_element_id;
		ssvInventoryPilotChip.u_id = uniq_id;
		ssvInventoryPilotChip.is_lock = 0;
		ssvInventoryPilotChip.unit_bid = 0;
		ssvInventoryPilotChip.unit_uid = 0L;
		this.m_uniq_id = uniq_id;
		this.m_pilotElementDetailData = ssvInventoryPilotChip;
		// The icon enters ready mode only when SetIcon succeeds. Here b_id is already known to be
		// non-negative, so that check passes.
		if (this.SetIcon(ssvInventoryPilotChip))
		{
			if (!disable_press)
			{
				this.m_objIconBtn.GetComponent<UIEventListener>().onPress = new UIEventListener.BoolDelegate(this.OnIconPressed);
			}
			this.m_objIconBtn.GetComponent<BoxCollider>().enabled = !disable_press;
			this.m_Proc.Func = new System.Action(this.ExecIconModeReady);
		}
	}

	/// <summary>
	/// Uses a full inventory record that the caller supplies. Unlike the id overload, it always
	/// registers the press handler and leaves the collider as it is.
	/// </summary>
	public void Init(SSvInventoryPilotChip particular_icon_pilot_element, int user_id = -1)
	{
		this.m_user_id = user_id;
		if (particular_icon_pilot_element == null)
		{
			this.SetIconVisible(false);
			this.m_objIconBtn.GetComponent<UIEventListener>().onPress = null;
			return;
		}
		this.SetIconVisible(true);
		if (SceneManager.CurrentScene.name == string.Empty)
		{
			this.m_Proc.Func = null;
			return;
		}
		this.m_groupName = SceneManager.CurrentScene.name;
		this.m_uniq_id = particular_icon_pilot_element.u_id;
		this.m_pilotElementDetailData = particular_icon_pilot_element;
		if (this.SetIcon(particular_icon_pilot_element))
		{
			this.m_objIconBtn.GetComponent<UIEventListener>().onPress = new UIEventListener.BoolDelegate(this.OnIconPressed);
			this.m_Proc.Func = new System.Action(this.ExecIconModeReady);
		}
	}

	/// <summary>
	/// Creates the background panel under the detail parent, wires its back and detail buttons, and
	/// stores back_delegate as the close callback. GotoModeDetail calls this with null, which
	/// clears any earlier close callback.
	/// </summary>
	public void InitPanelBG(System.Action back_delegate = null)
	{
		UIManager.BeginGroup(this.m_groupName);
		GameObject bgPanelObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load("Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_bg_pilot_element.prefab"));
		bgPanelObj.transform.parent = this.GetDetailParentObj().transform;
		UIManager.GetUIObject("panel_unit_card_bg_pilot_element/anc_top_right/panel_btns/btn_back").GetComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.TouchIconCloseWindow_cb);
		this.m_on_detail_close = back_delegate;
		UIManager.GetUIObject("panel_unit_card_bg_pilot_element/anc_top_right/panel_btns/btn_detail").GetComponent<UIEventListener>().onClick += new UIEventListener.VoidDelegate(this.TouchIconShowPilotElementDetail_cb);
		this.m_view_bg_panel = bgPanelObj.GetComponent<IconPilotElementViewBGPanel>();
		UIManager.EndGroup();
	}

	/// <summary>
	/// Opens the window directly, without the tap flag or a server request. on_close is assigned
	/// after GotoModeDetail because InitPanelBG inside it would reset m_on_detail_close to null.
	/// </summary>
	public void OpenDetailWindow(bool disable_right_panel = false, System.Action on_close = null, System.Action<CardLockController.LockStateType> on_lock_state_change = null, SSvCard equipping_unit = null, System.Action<long> reloadAction = null)
	{
		this.m_reload_action = reloadAction;
		this.GotoModeDetail();
		this.UpdateExistPanels(disable_right_panel, equipping_unit);
		this.m_on_detail_close = on_close;
		if (this.m_view_pilot_element_panel != null && this.m_view_pilot_element_panel.m_btn_lock != null)
		{
			this.m_view_pilot_element_panel.m_btn_lock.SetActionLockChg(on_lock_state_change);
		}
	}

	/// <summary>
	/// Has an effect only after the detail panel exists, which is once GotoModeDetail has run. The
	/// callback replaces the detail data, refreshes the panels when the background panel exists,
	/// and then forwards the arguments to action.
	/// </summary>
	public void SetTacTreeCallBack(System.Action<SSvInventoryPilotChip, SSvCard, SSvPilotChipDisp2> action = null)
	{
		if (this.m_view_pilot_element_panel != null)
		{
			this.m_view_pilot_element_panel.SetTacTreeUpdateData(delegate(SSvInventoryPilotChip pilot_element_data_, SSvCard equipping_unit_, SSvPilotChipDisp2 special_pilot_disp_)
			{
				this.m_pilotElementDetailData = pilot_element_data_;
				if (this.m_view_bg_panel != null)
				{
					SSvCard equipping_unit = equipping_unit_;
					this.UpdateExistPanels(false, equipping_unit);
				}
				if (action != null)
				{
					action(pilot_element_data_, equipping_unit_, special_pilot_disp_);
				}
			}
			);
		}
	}

	/// <summary>
	/// Loads the base data and starts the icon texture load with m_on_2d_load_finish, so
	/// SetActionIconLoadFinish must be called before Init for that callback to be used.
	/// </summary>
	public bool SetIcon(SSvInventoryPilotChip pilot_element_data)
	{
		if (pilot_element_data.b_id < 0)
		{
			return false;
		}
		this.m_icon_pilot_element_base_data = DataContext.GetPilotChipBaseData(pilot_element_data.b_id, true);
		UITexture iconTexture = this.m_objIconBtn.GetComponent<UITexture>();
		if (iconTexture != null)
		{
			TextureLoader.SetID(iconTexture, TextureUtil.Path.PILOT_ELEMENT_ICON, pilot_element_data.b_id, this.m_on_2d_load_finish, false);
		}
		return true;
	}

	public bool IsThisIconWindowOpening()
	{
		return this.m_Proc.Func == new System.Action(this.ExecIconModePilotElementDetail);
	}

	/// <summary>
	/// Looks the panel up by a fixed path, so it finds a detail window opened by any instance.
	/// </summary>
	public static bool IsAnyIconWindowOpening()
	{
		GameObject detailPanelObj = UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element");
		return detailPanelObj != null && detailPanelObj.activeSelf;
	}

	public void TouchIconCloseWindow_cb(GameObject go = null)
	{
		if (this.m_Proc.Func == new System.Action(this.ExecIconModePilotElementDetail))
		{
			this.m_icon_close_window_tapped = true;
		}
	}

	public void TouchIconShowPilotElementDetail_cb(GameObject go = null)
	{
		if (this.m_Proc.Func == new System.Action(this.ExecIconModeReady))
		{
			this.m_icon_pilot_element_detail_tapped = true;
		}
	}

	private void ResetTouchStates()
	{
		this.m_icon_pilot_element_detail_tapped = false;
		this.m_icon_close_window_tapped = false;
	}

	/// <summary>
	/// Shows or hides the detail panel found by path, and refreshes its labels when showing it.
	/// </summary>
	private void SetWindowVisibleState(bool is_show_detail_window)
	{
		GameObject detailPanelObj = UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element");
		if (detailPanelObj != null)
		{
			detailPanelObj.SetActive(is_show_detail_window);
			if (is_show_detail_window)
			{
				this.UpdatePilotElementParameters();
			}
		}
	}

	/// <summary>
	/// The name label always comes from the base data. The leader skill name label is set to an
	/// empty string. The skill detail text is filled in only when l_skill_id is positive and the
	/// skill data is found.
	/// </summary>
	private void UpdatePilotElementParameters()
	{
		if (this.m_icon_pilot_element_base_data != null)
		{
			UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/holder_p_bottomleft/null_window_left/txt_name_pilot_element").GetComponent<UILabel>().text = this.m_icon_pilot_element_base_data.pilot_chip_name;
			string leaderSkillName = string.Empty;
			string leaderSkillDetail = string.Empty;
			if (this.m_icon_pilot_element_base_data.l_skill_id > 0)
			{
				SSvSkillLeaderBaseData skillLeaderBaseData = DataContext.GetSkillLeaderBaseData(this.m_icon_pilot_element_base_data.l_skill_id, true);
				if (skillLeaderBaseData != null)
				{
					leaderSkillDetail = skillLeaderBaseData.detail;
				}
			}
			UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/anc_bottom_right/holder_p_bottomright/null_panel_skill_leader/txt_name_leaderskill").GetComponent<UILabel>().text = leaderSkillName;
			UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element/anc_bottom_right/holder_p_bottomright/null_panel_skill_leader/txt_detail_leaderskill").GetComponent<UILabel>().text = leaderSkillDetail;
		}
	}

	/// <summary>
	/// Creates the background panel if it is missing and creates the detail panel once. It slides
	/// the detail panel in from its out position, hides the detail button, resets the character
	/// controller object and switches to detail mode.
	/// </summary>
	private void GotoModeDetail()
	{
		this.ResetTouchStates();
		GameObject bgPanelObj = UIManager.GetUIObject("panel_unit_card_bg_pilot_element");
		if (bgPanelObj == null)
		{
			this.InitPanelBG(null);
		}
		GameObject detailBtnObj = UIManager.GetUIObject("panel_unit_card_bg_pilot_element/anc_top_right/panel_btns/btn_detail");
		GameObject detailPanelObj = UIManager.GetUIObject("panel_detial_parent_pilotchip/panel_unit_card_detail_pilot_element");
		if (detailPanelObj == null)
		{
			UIManager.BeginGroup(this.m_groupName);
			detailPanelObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load("Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_detail_pilot_element.prefab"));
			detailPanelObj.transform.parent = this.GetDetailParentObj().transform;
			this.m_view_pilot_element_panel = detailPanelObj.GetComponent<IconPilotElementViewPilotElementPanel>();
			UIManager.EndGroup();
		}
		if (detailPanelObj != null)
		{
			detailPanelObj.GetComponent<CardDetailPanelPilotElement>().WindowSetPosOut();
			detailPanelObj.GetComponent<CardDetailPanelPilotElement>().WindowIn();
		}
		detailBtnObj.SetActive(false);
		this.TransformPilotElementDetailMode();
		this.m_mode = IconBasePilotElement.WINDOW_MODE.PILOT_ELEMENT_MAIN;
		this.m_Proc.Func = new System.Action(this.ExecIconModePilotElementDetail);
	}

	private ObjectGroupTransformer GetCharaController()
	{
		GameObject charaControllerObj = UIManager.GetUIObject("panel_unit_card_bg_pilot_element/anc_bottom_left/script_characontroller");
		if (charaControllerObj != null)
		{
			return charaControllerObj.GetComponent<ObjectGroupTransformer>();
		}
		return null;
	}

	/// <summary>
	/// Shows the first object of the transformer group and moves it back to its default transform.
	/// </summary>
	private void TransformPilotElementDetailMode()
	{
		ObjectGroupTransformer charaController = this.GetCharaController();
		if (charaController != null)
		{
			charaController.m_objs[0].gameObject.SetActive(true);
			charaController.m_objs[0].TransformToDefault_cb(false);
		}
	}

	private void TransformPilotElementCenterMode()
	{
		ObjectGroupTransformer charaController = this.GetCharaController();
		if (charaController != null)
		{
			charaController.m_objs[0].gameObject.SetActive(true);
			charaController.m_objs[0].TransformToTarget_cb(false);
		}
	}

	/// <summary>
	/// Creates the parent lazily under the 2D UI root. Its window-close delegate runs
	/// m_on_detail_close and then requests a close through the flag, which BacktoModeReady handles
	/// on the next Update.
	/// </summary>
	private GameObject GetDetailParentObj()
	{
		if (this.detailParentObj == null)
		{
			this.detailParentObj = new GameObject("panel_detial_parent_pilotchip");
			this.detailParentObj.transform.parent = UIManager.DefaultUIRoot2D.transform;
			this.detailParentObj.transform.localScale = Vector3.one;
			PilotChangeDetailParent pilotChangeDetailParent = this.detailParentObj.AddComponentOnce<PilotChangeDetailParent>();
			pilotChangeDetailParent.m_OnWindowClose = delegate
			{
				if (this.m_on_detail_close != null)
				{
					this.m_on_detail_close();
				}
				this.TouchIconCloseWindow_cb(null);
			};
		}
		return this.detailParentObj;
	}

	/// <summary>
	/// Unity's overloaded null check treats the destroyed panels as null. The next GotoModeDetail
	/// therefore finds no panel by path and builds fresh ones.
	/// </summary>
	private void BacktoModeReady()
	{
		SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
		this.ResetTouchStates();
		if (this.m_view_pilot_element_panel != null)
		{
			this.m_view_pilot_element_panel.m_btn_lock.gameObject.SetActive(false);
		}
		UnityEngine.Object.Destroy(this.detailParentObj);
		this.detailParentObj = null;
		this.m_mode = IconBasePilotElement.WINDOW_MODE.CLOSE;
		if (this.m_on_detail_close != null)
		{
			this.m_on_detail_close();
		}
		this.m_Proc.Func = new System.Action(this.ExecIconModeReady);
	}

	private void ExecIconModeReady()
	{
		if (this.m_icon_pilot_element_detail_tapped)
		{
			this.GotoModeDetail();
			// Without a positive unique id and user id, the panels show the record set by Init.
			if (this.m_uniq_id <= 0L || this.m_user_id <= 0)
			{
				this.UpdateExistPanels(false, null);
				return;
			}
			// The response replaces m_pilotElementDetailData before the panels are refreshed. See
			// callback_WaitRequestUserCardDetail.
			this.m_UpdateConnector.RequestUserCardDetail(new System.Action<bool>(this.callback_WaitRequestUserCardDetail), this.m_uniq_id, this.m_user_id);
		}
	}

	private void ExecIconModePilotElementDetail()
	{
		if (this.m_icon_close_window_tapped)
		{
			this.BacktoModeReady();
		}
	}

	/// <summary>
	/// On failure, or when no response object exists, the panels keep showing the earlier data.
	/// </summary>
	private void callback_WaitRequestUserCardDetail(bool success)
	{
		if (!success)
		{
			return;
		}
		if (this.m_UpdateConnector.m_resUserCardDetail != null)
		{
			this.m_pilotElementDetailData = this.m_UpdateConnector.m_resUserCardDetail.chip;
			this.UpdateExistPanels(false, null);
			return;
		}
	}

	private void UpdateExistPanels(bool disable_right_panel = false, SSvCard equipping_unit = null)
	{
		if (this.m_pilotElementDetailData != null)
		{
			if (this.m_view_bg_panel != null)
			{
				this.m_view_bg_panel.UpdatePanelnfo(this.m_pilotElementDetailData, disable_right_panel);
			}
			if (this.m_view_pilot_element_panel != null)
			{
				this.m_view_pilot_element_panel.UpdatePanelnfo(this.m_pilotElementDetailData, this.m_user_id == -1, disable_right_panel, equipping_unit, this.m_reload_action);
			}
		}
	}

	/// <summary>
	/// A hidden icon gets a blank texture and an alpha of 0.005. The GameObject itself stays
	/// active.
	/// </summary>
	private void SetIconVisible(bool is_visible)
	{
		UITexture iconTexture = this.m_objIconBtn.GetComponent<UITexture>();
		if (iconTexture != null)
		{
			if (!is_visible)
			{
				iconTexture.mainTexture = (ResourceLoader.Load("Assets/Resources/MenuUI/system/Texture/system_null") as Texture2D);
				iconTexture.alpha = 0.005f;
			}
			else
			{
				iconTexture.alpha = 1f;
			}
		}
	}
}
