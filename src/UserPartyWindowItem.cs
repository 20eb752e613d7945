/*
 * Drives one column of the party-editing window: a unit slot (main unit plus support card) or a
 * captain slot (ship and captain portrait). The caller sets the slot type first, then feeds cards
 * through UpdateColumnUnit, UpdateColumnShip, UpdateColumnSupport or UpdateColumn (helper or
 * special guest). Each of these clears and refills labels, textures and a 3D render texture, and
 * stores click actions. A single button, m_btn, is rebound whenever the visible info plate
 * changes. Full unit data arrives asynchronously through m_UpdateConnector, polled from Update
 * through m_proc. Team caches, helper caches, window mode and the cost-over ratio are shared
 * through the UserPartyWindowCaller singleton.
 */
#define RECORD_ACTION_LOG
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UserPartyWindowItem : MonoBehaviour
{
	public SpriteUnitRoleIcon m_sprRole;

	public GameObject m_objRoleBase;

	public UILabel m_txtName;

	public UILabel m_txtShipActionName;

	public UISprite m_sprLeaderSkill;

	public UITexture m_texRobot;

	public UITexture m_texShip;

	public GameObject m_nullTexShip;

	public UITexture m_texBG;

	public UITexture m_texPilot;

	public IconBaseMixedUnit m_texIconMain;

	public IconBaseMixedUnit m_texIconSupport;

	public UIEventListener m_btnMainCard;

	public UIEventListener m_btnSubCard;

	public GameObject m_unitEmpty;

	public UILabel m_txt_unitEmpty;

	public GameObject m_supportEmpty;

	public GameObject m_supportCostOver;

	/// <summary>
	/// Markers shown only while the team is over cost (ratio below 1) and a main card is present;
	/// UpdateCostOverDraw toggles them.
	/// </summary>
	public List<GameObject> m_paramCostOver;

	/// <summary>
	/// Info plates for a unit slot, cycled by curUnitPanelIndex; the button bindings in
	/// ShowNextInfoPlate and RenewInfoPlate handle indices 0 to 4.
	/// </summary>
	public List<GameObject> m_infoPanelUnit;

	/// <summary>
	/// Info plates for a captain slot, cycled by curShipPanelIndex.
	/// </summary>
	public List<GameObject> m_infoPanelShip;

	public UITexture m_texUP1Rarity;

	public UILabel m_txtUP1LvCurrent;

	public UILabel m_txtUP1LvMax;

	public UILabel m_txtUP1TotalStrength;

	public UILabel m_txtUP1Cost;

	public UILabel m_txtUP2LvCurrent;

	public UILabel m_txtUP2LvMax;

	/// <summary>
	/// One sprite per limit-break step; SetUnitColumns fills sprite i when card.limit is greater
	/// than i.
	/// </summary>
	public List<UISprite> m_sprUP2LimitBreak;

	public UILabel m_txtUP2HP;

	public UILabel m_txtUP2ATK;

	public UILabel m_txtUP2DEF;

	public UILabel m_txtUP2AGI;

	public UILabel m_txtUP3NameSkillFinish;

	public UISprite m_sprUP3CostSkillFinish;

	public UILabel m_txtUP3CostSkillFinish;

	public UILabel m_txtUP3LevelSkillFinish;

	public GameObject m_objUP3LevelSkillFinishMax;

	public UILabel m_txtUP4NameMind;

	public UISprite m_sprUP5Parts1;

	public UILabel m_txtUP5Parts1;

	public UISprite m_sprUP5Parts2;

	public UILabel m_txtUP5Parts2;

	public UISprite m_sprUP5Parts3;

	public UILabel m_txtUP5Parts3;

	public UITexture m_texSP1Rarity;

	public UILabel m_txtSP1LvCurrent;

	public UILabel m_txtSP1LvMax;

	public UILabel m_txtSP1HP;

	public UILabel m_txtSP1Recovery;

	public UILabel m_txtSP1Cost;

	public UIEventListener m_btn;

	public UILabel m_txtBtn;

	/// <summary>
	/// Hidden in Awake and by ClearUnitColumns; SetUnitColumns shows it when the unit base data
	/// reports the specific ability.
	/// </summary>
	[SerializeField]
	private GameObject specificIcon;

	public UIDragScrollView m_dragScrollView;

	/// <summary>
	/// Card in the main slot, or null when the slot is empty. Many checks in this class (button
	/// enablement, cost-over markers, model unloads) key off whether this is null.
	/// </summary>
	private SSvCard m_main_slot;

	/// <summary>
	/// Created lazily by CreateModelControl on the first ShowUnitModel, and destroyed through
	/// ClearModelControl.
	/// </summary>
	public UserPartyWindowModelController m_model_ctrl;

	/// <summary>
	/// Run by m_btn when a detail plate is showing; set per card kind in SetUnitColumns or
	/// SetShipColumns and nulled by the clear methods.
	/// </summary>
	private Action m_actionDetail;

	/// <summary>
	/// Run by m_btn on the finisher plate (index 2); bound in SetUnitColumnDetails.
	/// </summary>
	private Action m_actionSkill;

	/// <summary>
	/// Run by m_btn on the mind plate (index 3); bound in SetUnitColumnDetails.
	/// </summary>
	private Action m_actionMind;

	/// <summary>
	/// Run by m_btn on the parts plate (index 4); bound in SetUnitColumnDetails only when unit base
	/// data exists.
	/// </summary>
	private Action m_actionParts;

	private int curUnitPanelIndex;

	private int curShipPanelIndex;

	/// <summary>
	/// Support card paired with the main unit; only used when the slot type is unit.
	/// </summary>
	private SSvCard m_sub_slot;

	/// <summary>
	/// Slot kind this column displays; -1 means no usable kind. SetSlotType never stores the
	/// support type here.
	/// </summary>
	private int m_slot_card_type = -1;

	/// <summary>
	/// Friend entry whose unit fills this column; set only by UpdateColumn when both its ids are
	/// positive.
	/// </summary>
	private SSvFriendList m_helper;

	private bool m_isHelper;

	private bool m_isSpGuest;

	/// <summary>
	/// One connector serves the user-card, helper-unit and helper-support requests. Each request is
	/// sent only while it is idle, and every callback rechecks the returned uid.
	/// </summary>
	private UserCardDetailConnector m_UpdateConnector = new UserCardDetailConnector();

	private Action m_actionSubCard_EditMode;

	private Action m_actionSubCard_ViewMode;

	public SSvCard MainSlotCard => m_main_slot;

	public long m_main_slot_uid
	{
		get
		{
			if (m_main_slot != null)
			{
				return m_main_slot.uniq_id;
			}
			return -1L;
		}
	}

	/// <summary>
	/// Reads the unit from the caller's current-team cache, but only for a unit slot holding a unit
	/// card while the caller exists; otherwise null. The setter writes back under the slot-type,
	/// caller and card-type checks, without the null check on m_main_slot.
	/// </summary>
	private SSvUnit m_cacheUnit
	{
		get
		{
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && UserPartyWindowCaller.IsInstanceExist() && m_main_slot != null && m_main_slot.type == GameDef.CARD_TYPE_UNIT)
			{
				return UserPartyWindowCaller.GetInstance().GetCurrentTeamCachedUnit(m_main_slot);
			}
			return null;
		}
		set
		{
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && UserPartyWindowCaller.IsInstanceExist() && m_main_slot.type == GameDef.CARD_TYPE_UNIT)
			{
				UserPartyWindowCaller.GetInstance().SetCurrentTeamCachedUnit(value);
			}
		}
	}

	/// <summary>
	/// Same value as m_main_slot_uid: the card's uniq_id, or -1 when the slot is empty.
	/// </summary>
	public long uniqId => (m_main_slot != null) ? m_main_slot.uniq_id : (-1);

	public bool IsConnecting
	{
		get
		{
			if (m_UpdateConnector != null)
			{
				return m_UpdateConnector.IsConnecting;
			}
			return false;
		}
	}

	/// <summary>
	/// True only for the player's own card, i.e. neither a helper nor a special guest. It decides
	/// the button caption and what the skill and parts windows are opened with.
	/// </summary>
	private bool m_isUserCard
	{
		get
		{
			if (!m_isHelper)
			{
				return !m_isSpGuest;
			}
			return false;
		}
	}

	/// <summary>
	/// Keeps the ability icon hidden until a unit card decides its state.
	/// </summary>
	private void Awake()
	{
		specificIcon.SetActive(value: false);
	}

	private void Start()
	{
	}

	/// <summary>
	/// Advances the two polled procedures once per frame. m_proc waits for the connector to become
	/// idle before sending requests, and m_anim_checker waits for the robot appear animation to
	/// end.
	/// </summary>
	private void Update()
	{
		if (m_proc != null)
		{
			m_proc.Execute();
		}
		if (m_anim_checker != null)
		{
			m_anim_checker.Execute();
		}
	}

	/// <summary>
	/// Aborts any in-flight request so its callback does not touch this item after destruction,
	/// then drops both polled steps and the 3D base.
	/// </summary>
	private void OnDestroy()
	{
		if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting)
		{
			m_UpdateConnector.Abort();
		}
		m_proc.Func = null;
		m_anim_checker.Func = null;
		ClearModelControl();
	}

	/// <summary>
	/// Both the support type and -1 are stored as -1, and the widgets are left untouched. For other
	/// types the field is set before the clears, because ClearSupportColumns reads it to decide
	/// whether to show the empty-support marker.
	/// </summary>
	public void SetSlotType(int card_type)
	{
		if (card_type != GameDef.CARD_TYPE_SUPPORT && card_type != -1)
		{
			m_slot_card_type = card_type;
			// The role badge and the support button exist only for unit slots.
			m_objRoleBase.SetActive(m_slot_card_type == GameDef.CARD_TYPE_UNIT);
			m_btnSubCard.gameObject.SetActive(m_slot_card_type == GameDef.CARD_TYPE_UNIT);
			ClearUnitColumns();
			ClearShipColumns();
			ClearSupportColumns();
		}
		else
		{
			m_slot_card_type = -1;
		}
	}

	public void SetSlotName(string name)
	{
		m_txtName.text = name;
	}

	/// <summary>
	/// Main-card taps work only in edit mode after model downloads finish. They pass main_btn the
	/// integer ObjectParameterMemorizer holds for this game object.
	/// </summary>
	public void SetBtnAction(Action<int> main_btn, Action<int> sub_btn = null)
	{
		if (m_btnMainCard != null)
		{
			if (main_btn != null)
			{
				m_btnMainCard.onClick = delegate
				{
					if (base.gameObject != null && UserPartyWindowCaller.GetInstance().WindowMode == UserPartyWindowPanel.USER_PARTY_WIN_MODE.EDIT_MODE && UserPartyWindowModelController.IsDownloadLoadFinished())
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.TEAMEDIT_TAP_SLOT_UNIT);
						SeManager.PlaySE(SECommonDef.BUTTON_OK);
						main_btn(ObjectParameterMemorizer.GetMemo(base.gameObject));
					}
				};
			}
			else
			{
				m_btnMainCard.onClick = null;
			}
		}
		// Without a support button nothing more is bound.
		if (!(m_btnSubCard != null))
		{
			return;
		}
		if (sub_btn != null)
		{
			// Stored separately so the sub-button handler below can choose between the edit-mode
			// and view-mode actions at tap time.
			m_actionSubCard_EditMode = delegate
			{
				if (base.gameObject != null && UserPartyWindowCaller.GetInstance().WindowMode == UserPartyWindowPanel.USER_PARTY_WIN_MODE.EDIT_MODE)
				{
					sub_btn(ObjectParameterMemorizer.GetMemo(base.gameObject));
				}
			};
		}
		else
		{
			m_actionSubCard_EditMode = null;
		}
		// Assigned even when sub_btn is null, so the tap still logs, plays the sound and reaches
		// the view-mode action.
		m_btnSubCard.onClick = delegate
		{
			if (UserPartyWindowModelController.IsDownloadLoadFinished())
			{
				Heaven.ToolLog.SetLogAction(LogActionDef.TEAMEDIT_TAP_SLOT_SUPPORT);
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				if (UserPartyWindowCaller.GetInstance().WindowMode == UserPartyWindowPanel.USER_PARTY_WIN_MODE.EDIT_MODE)
				{
					if (m_actionSubCard_EditMode != null)
					{
						m_actionSubCard_EditMode();
					}
				}
				else if (UserPartyWindowCaller.GetInstance().WindowMode == UserPartyWindowPanel.USER_PARTY_WIN_MODE.VIEW_MODE && m_actionSubCard_ViewMode != null)
				{
					m_actionSubCard_ViewMode();
				}
			}
		};
	}

	/// <summary>
	/// Each collider is enabled only when its slot holds a card.
	/// </summary>
	public void SetActiveBtnCollider(bool is_active)
	{
		if (m_btnMainCard != null)
		{
			m_btnMainCard.GetComponent<BoxCollider>().enabled = (is_active && m_main_slot != null);
		}
		if (m_btnSubCard != null)
		{
			m_btnSubCard.GetComponent<BoxCollider>().enabled = (is_active && m_sub_slot != null);
		}
		// For a special guest, m_btn is also disabled when the next plate would wrap to 0. With
		// five unit plates, curUnitPanelIndex 4 gives next 0, so the button turns off.
		if (m_isSpGuest && is_active)
		{
			int nextPlateNumber = GetNextPlateNumber(curUnitPanelIndex, m_infoPanelUnit.Count - 1);
			if (nextPlateNumber == 0)
			{
				is_active = false;
			}
		}
		m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(is_active && m_main_slot != null);
	}

	public void SetScrollView(UIScrollView view)
	{
		m_dragScrollView.scrollView = view;
		if (m_btnMainCard != null)
		{
			m_btnMainCard.GetComponent<UIDragScrollView>().scrollView = view;
		}
	}

	/// <summary>
	/// Always clears first. A null card also asks the caller to drop the team unit at this column's
	/// memorized index. A new card is drawn only when both the slot and the card are unit type. The
	/// cost-over display is refreshed last so it sees the new m_main_slot.
	/// </summary>
	public void UpdateColumnUnit(SSvCard card, string custom_pilot_image, int disp_type)
	{
		if (card == null)
		{
			ClearUnitColumns();
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && base.gameObject != null && UserPartyWindowCaller.IsInstanceExist())
			{
				UserPartyWindowCaller.GetInstance().ClearCurrentTeamUnit(ObjectParameterMemorizer.GetMemo(base.gameObject));
			}
		}
		else
		{
			ClearUnitColumns();
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && card.type == GameDef.CARD_TYPE_UNIT)
			{
				SetUnitColumns(card, false, false, null, custom_pilot_image, disp_type);
			}
		}
		UpdateCostOverDraw();
	}

	/// <summary>
	/// Hides the robot and ship textures and unloads the model for the main card's base id, but
	/// keeps it when that base id belongs to the cached helper unit. m_main_slot itself is kept.
	/// </summary>
	public void ForceClearColumnModel()
	{
		if (!(m_model_ctrl != null) || m_main_slot == null || m_main_slot.bid <= 0)
		{
			return;
		}
		m_texRobot.mainTexture = null;
		CancelRobotAppearAnimation();
		m_texRobot.gameObject.SetActive(value: false);
		m_texShip.mainTexture = null;
		CancelShipAppearAnimation();
		m_nullTexShip.SetActive(value: false);
		SSvUnit helperUnit = UserPartyWindowCaller.GetInstance().GetHelperUnit();
		if (helperUnit != null && m_main_slot.bid == helperUnit.bid)
		{
			return;
		}
		// Runs only for a positive base id; the guard at the top returns early otherwise.
		m_model_ctrl.UnloadUnitModel(m_main_slot.bid);
	}

	/// <summary>
	/// Same clear-then-fill flow as UpdateColumnUnit for captain cards. The detail button state is
	/// recomputed at the end because it depends on the new card.
	/// </summary>
	public void UpdateColumnShip(SSvCard card)
	{
		if (card == null)
		{
			ClearShipColumns();
			if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN && UserPartyWindowCaller.IsInstanceExist())
			{
				UserPartyWindowCaller.GetInstance().ClearCurrentTeamShip();
			}
		}
		else
		{
			ClearShipColumns();
			if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN && card.type == GameDef.CARD_TYPE_CAPTAIN)
			{
				SetShipColumns(card);
			}
		}
		UpdateCostOverDraw();
		SetShipDetailBtnActive();
	}

	/// <summary>
	/// Unlike the unit and ship paths, a non-null card is not preceded by a clear, so a card of the
	/// wrong type leaves the previous support display in place.
	/// </summary>
	public void UpdateColumnSupport(SSvCard card)
	{
		if (card == null)
		{
			ClearSupportColumns();
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && base.gameObject != null && UserPartyWindowCaller.IsInstanceExist())
			{
				UserPartyWindowCaller.GetInstance().ClearCurrentTeamSupport(ObjectParameterMemorizer.GetMemo(base.gameObject));
			}
		}
		else if (m_slot_card_type == GameDef.CARD_TYPE_UNIT && card.type == GameDef.CARD_TYPE_SUPPORT)
		{
			SetSupportColumns(card);
		}
		UpdateCostOverDraw();
	}

	/// <summary>
	/// A helper takes precedence over a special guest. A helper needs positive user_id and l_uid;
	/// otherwise the column stays cleared and m_helper stays null. The helper path only starts an
	/// asynchronous request, while the guest path fills the column at once.
	/// </summary>
	public void UpdateColumn(SSvFriendList helper, SSvUnit spGuest)
	{
		m_helper = null;
		ClearUnitColumns();
		ClearSupportColumns();
		if (helper != null)
		{
			if (helper.user_id > 0 && helper.l_uid > 0)
			{
				m_helper = helper;
				if (m_texIconMain.IconScript != null)
				{
					IconBaseV2 iconBase = m_texIconMain.IconScript.GetComponent<IconBaseV2>();
					if (iconBase != null)
					{
						// Turns the special-guest badge off on the main icon for a helper.
						iconBase.SetEnableSPGuestUI(is_enable: false);
					}
				}
				// Called once here; when the connector is busy it sends nothing and queues no
				// polled retry.
				RequestHelperUnitIfConnectFinished();
			}
		}
		else if (spGuest != null)
		{
			m_main_slot = DataContext.ForceConvertToCard(spGuest);
			// The guest is cached as the helper unit with no support, so ForceClearColumnModel
			// keeps its model loaded.
			UserPartyWindowCaller.GetInstance().CacheHelperUnit(spGuest);
			UserPartyWindowCaller.GetInstance().CacheHelperSupport(null);
			string custom_pilot_image = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(spGuest);
			int pilotMImageTypeForSkin = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin(spGuest);
			SetUnitColumns(m_main_slot, false, true, spGuest, custom_pilot_image, pilotMImageTypeForSkin);
			// Runs after SetUnitColumns because that call sets m_isSpGuest. SetUnitColumnDetails
			// reads that flag to show the guest's parameters without cost-over scaling.
			SetUnitColumnDetails(spGuest);
			if (m_texIconMain.IconScript != null)
			{
				IconBaseV2 iconBase = m_texIconMain.IconScript.GetComponent<IconBaseV2>();
				if (iconBase != null)
				{
					iconBase.SetEnableSPGuestUI(is_enable: true);
					iconBase.Init(spGuest);
				}
			}
		}
	}

	/// <summary>
	/// Redraws the details from the caller's cached unit; does nothing when no cached unit is
	/// available.
	/// </summary>
	public void UpdatePartsEquipDraw()
	{
		SSvUnit cacheUnit = m_cacheUnit;
		if (cacheUnit != null)
		{
			SetUnitColumnDetails(cacheUnit);
		}
	}

	/// <summary>
	/// Shows plate 0 for the current slot kind and binds m_btn to the detail action.
	/// curUnitPanelIndex and curShipPanelIndex are left as they are. For any other slot kind, both
	/// plate sets are hidden and the caption becomes "-", but the click handler is left unchanged.
	/// </summary>
	public void ShowFirstInfoPlate()
	{
		if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
		{
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			ChangeInfoPlate(ref m_infoPanelUnit, 0);
			m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
			m_btn.GetComponent<BoxCollider>().enabled = true;
			m_btn.onClick = delegate
			{
				if (m_actionDetail != null)
				{
					Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
					m_actionDetail();
				}
			};
		}
		else if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN)
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			ChangeInfoPlate(ref m_infoPanelShip, 0);
			m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
			m_btn.GetComponent<BoxCollider>().enabled = true;
			m_btn.onClick = delegate
			{
				if (m_actionDetail != null)
				{
					Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
					m_actionDetail();
				}
			};
		}
		else
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			m_txtBtn.text = "-";
		}
	}

	/// <summary>
	/// Advances the plate index with wraparound, shows that plate and rebinds m_btn. For unit
	/// slots, plates 0 and 1 open details, 2 the finisher, 3 the mind and 4 the parts. For captain
	/// slots, plates above 1 open the ship action window.
	/// </summary>
	public void ShowNextInfoPlate()
	{
		if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
		{
			// With five plates the maximum is 4, so index 4 wraps to 0.
			curUnitPanelIndex = GetNextPlateNumber(curUnitPanelIndex, m_infoPanelUnit.Count - 1);
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			ChangeInfoPlate(ref m_infoPanelUnit, curUnitPanelIndex);
			// Helpers and special guests get a view caption instead of a change caption, matching
			// the read-only mode passed to the skill and parts windows.
			string changeBtnCaption = (!m_isUserCard) ? Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_VIEW") : Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_CHANGE");
			switch (curUnitPanelIndex)
			{
			case 0:
				m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionDetail != null)
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
						m_actionDetail();
					}
				};
				break;
			case 1:
				m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionDetail != null)
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
						m_actionDetail();
					}
				};
				break;
			case 2:
				m_txtBtn.text = changeBtnCaption;
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionSkill != null)
					{
						m_actionSkill();
					}
				};
				break;
			case 3:
				m_txtBtn.text = changeBtnCaption;
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionMind != null)
					{
						m_actionMind();
					}
				};
				break;
			case 4:
				m_txtBtn.text = changeBtnCaption;
				// The parts button is hidden for a special guest, an empty slot, or a card for
				// which IsCrossOmegaBase returns true.
				m_btn.gameObject.SetActive(!m_isSpGuest && m_main_slot != null && !m_main_slot.IsCrossOmegaBase());
				m_btn.onClick = delegate
				{
					if (m_actionParts != null)
					{
						m_actionParts();
					}
				};
				break;
			}
		}
		else if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN)
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			curShipPanelIndex = GetNextPlateNumber(curShipPanelIndex, m_infoPanelShip.Count - 1);
			ChangeInfoPlate(ref m_infoPanelShip, curShipPanelIndex);
			m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
			m_btn.onClick = delegate
			{
				// The captain index is read when the button is tapped, not when the handler is
				// bound.
				if (curShipPanelIndex > 1 && m_main_slot != null)
				{
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					CardDetailWindowShipAction.CreateWindow().NormalOpen(DataContext.GetCaptainBaseData(m_main_slot.bid));
				}
				else if (m_actionDetail != null)
				{
					Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
					m_actionDetail();
				}
			};
			// Plates above 1 may need the button disabled, depending on the captain's action data.
			SetShipDetailBtnActive();
		}
		else
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			m_txtBtn.text = "-";
		}
	}

	/// <summary>
	/// Redraws the current plate and rebinds m_btn exactly as ShowNextInfoPlate does, without
	/// advancing the index. Use it after the card or its data changed.
	/// </summary>
	public void RenewInfoPlate()
	{
		if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
		{
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			ChangeInfoPlate(ref m_infoPanelUnit, curUnitPanelIndex);
			string changeBtnCaption = (!m_isUserCard) ? Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_VIEW") : Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_CHANGE");
			switch (curUnitPanelIndex)
			{
			case 0:
				m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionDetail != null)
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
						m_actionDetail();
					}
				};
				break;
			case 1:
				m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionDetail != null)
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
						m_actionDetail();
					}
				};
				break;
			case 2:
				m_txtBtn.text = changeBtnCaption;
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionSkill != null)
					{
						m_actionSkill();
					}
				};
				break;
			case 3:
				m_txtBtn.text = changeBtnCaption;
				m_btn.gameObject.SetActive(value: true);
				m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(m_main_slot != null);
				m_btn.onClick = delegate
				{
					if (m_actionMind != null)
					{
						m_actionMind();
					}
				};
				break;
			case 4:
				m_txtBtn.text = changeBtnCaption;
				m_btn.gameObject.SetActive(!m_isSpGuest && m_main_slot != null && !m_main_slot.IsCrossOmegaBase());
				m_btn.onClick = delegate
				{
					if (m_actionParts != null)
					{
						m_actionParts();
					}
				};
				break;
			}
		}
		else if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN)
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			ChangeInfoPlate(ref m_infoPanelShip, curShipPanelIndex);
			m_txtBtn.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_BTN_DETAIL");
			m_btn.onClick = delegate
			{
				if (curShipPanelIndex > 1 && m_main_slot != null)
				{
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					CardDetailWindowShipAction.CreateWindow().NormalOpen(DataContext.GetCaptainBaseData(m_main_slot.bid));
				}
				else if (m_actionDetail != null)
				{
					Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
					m_actionDetail();
				}
			};
			SetShipDetailBtnActive();
		}
		else
		{
			ChangeInfoPlate(ref m_infoPanelUnit, -1);
			ChangeInfoPlate(ref m_infoPanelShip, -1);
			m_txtBtn.text = "-";
		}
	}

	/// <summary>
	/// Captain plates 0 and 1 always enable the button. Higher plates enable it only when the
	/// captain base data exists and IsAction() is true, so an empty slot disables it.
	/// </summary>
	private void SetShipDetailBtnActive()
	{
		if (m_slot_card_type != GameDef.CARD_TYPE_CAPTAIN)
		{
			return;
		}
		bool btnEnabled = true;
		if (curShipPanelIndex > 1)
		{
			SSvCaptainBaseData captainBaseData = null;
			if (m_main_slot != null)
			{
				captainBaseData = DataContext.GetCaptainBaseData(m_main_slot.bid);
			}
			btnEnabled = (captainBaseData != null && captainBaseData.IsAction());
		}
		m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(btnEnabled);
	}

	public void ClearModelControl()
	{
		if (m_model_ctrl != null)
		{
			m_model_ctrl.Destory3DBase();
		}
	}

	/// <summary>
	/// Expects m_main_slot to be set. Captains get 2D portrait and ship images, units get the 3D
	/// model path, and other card types draw nothing.
	/// </summary>
	public void ShowModelIfBaseExist(string custom_pilot_image, int disp_type)
	{
		if (m_main_slot.type == GameDef.CARD_TYPE_CAPTAIN)
		{
			ShowShip2D();
		}
		else if (m_main_slot.type == GameDef.CARD_TYPE_UNIT)
		{
			ShowUnitModel(custom_pilot_image, disp_type);
		}
	}

	/// <summary>
	/// Only the view and edit modes change anything. In edit mode both colliders are enabled even
	/// for empty slots, which SetActiveBtnCollider would not do.
	/// </summary>
	public void UpdateOnChangeMode()
	{
		switch (UserPartyWindowCaller.GetInstance().WindowMode)
		{
		case UserPartyWindowPanel.USER_PARTY_WIN_MODE.VIEW_MODE:
			m_txt_unitEmpty.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_TXT_UNIT_EMPTY_VIEWMODE");
			m_btnMainCard.GetComponent<BoxCollider>().enabled = false;
			m_btnSubCard.GetComponent<BoxCollider>().enabled = false;
			break;
		case UserPartyWindowPanel.USER_PARTY_WIN_MODE.EDIT_MODE:
			m_txt_unitEmpty.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_TXT_UNIT_EMPTY_EDITMODE");
			m_btnMainCard.GetComponent<BoxCollider>().enabled = true;
			m_btnSubCard.GetComponent<BoxCollider>().enabled = true;
			break;
		}
	}

	/// <summary>
	/// A ratio below 1 means the team is over cost. The cost-over markers are then shown and the
	/// displayed parameters are scaled and coloured. For example, a ratio of 0.8 turns HP 1000 into
	/// "[ff0000]800". At 1 or above, the markers are hidden and the raw values are restored with
	/// ToString, bypassing the scaling.
	/// </summary>
	public void UpdateCostOverDraw()
	{
		float costOverRatio = UserPartyWindowCaller.GetCostOverRatio();
		if (costOverRatio < 1f)
		{
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
			{
				// The empty-support placeholder is swapped for the cost-over marker only when no
				// support card is set.
				if (m_sub_slot == null)
				{
					m_supportEmpty.SetActive(value: false);
				}
				m_supportCostOver.SetActive(m_main_slot != null);
			}
			if (m_paramCostOver != null)
			{
				foreach (GameObject item in m_paramCostOver)
				{
					if (item != null)
					{
						item.SetActive(m_main_slot != null);
					}
				}
			}
			if (m_main_slot != null)
			{
				switch (m_main_slot.type)
				{
				case GameDef.CARD_TYPE_UNIT:
				{
					// Unit parameters come from the caller's cached unit; if there is none, the
					// labels keep their previous text.
					SSvUnit cacheUnit = m_cacheUnit;
					if (cacheUnit != null)
					{
						StructDefExtentions.BasicParam basicParam = cacheUnit.GetBasicParam();
						m_txtUP1TotalStrength.text = GetCostOverParamString(basicParam.GetTotalPower(), costOverRatio);
						m_txtUP2HP.text = GetCostOverParamString(basicParam.Hp, costOverRatio);
						m_txtUP2ATK.text = GetCostOverParamString(basicParam.Atk, costOverRatio);
						m_txtUP2DEF.text = GetCostOverParamString(basicParam.Def, costOverRatio);
						m_txtUP2AGI.text = GetCostOverParamString(basicParam.Agi, costOverRatio);
					}
					break;
				}
				case GameDef.CARD_TYPE_CAPTAIN:
					// Captain HP and recovery come straight from the card, not from a cache.
					m_txtSP1HP.text = GetCostOverParamString(m_main_slot.hp, costOverRatio);
					m_txtSP1Recovery.text = GetCostOverParamString(m_main_slot.rec, costOverRatio);
					break;
				}
			}
		}
		else
		{
			if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
			{
				if (m_sub_slot == null)
				{
					m_supportEmpty.SetActive(value: true);
				}
				m_supportCostOver.SetActive(value: false);
			}
			if (m_paramCostOver != null)
			{
				foreach (GameObject item in m_paramCostOver)
				{
					if (item != null)
					{
						item.SetActive(value: false);
					}
				}
			}
			if (m_main_slot != null)
			{
				switch (m_main_slot.type)
				{
				case GameDef.CARD_TYPE_UNIT:
				{
					SSvUnit cacheUnit = m_cacheUnit;
					if (cacheUnit != null)
					{
						StructDefExtentions.BasicParam basicParam = cacheUnit.GetBasicParam();
						m_txtUP1TotalStrength.text = basicParam.GetTotalPower().ToString();
						m_txtUP2HP.text = basicParam.Hp.ToString();
						m_txtUP2ATK.text = basicParam.Atk.ToString();
						m_txtUP2DEF.text = basicParam.Def.ToString();
						m_txtUP2AGI.text = basicParam.Agi.ToString();
					}
					break;
				}
				case GameDef.CARD_TYPE_CAPTAIN:
					m_txtSP1HP.text = m_main_slot.hp.ToString();
					m_txtSP1Recovery.text = m_main_slot.rec.ToString();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Replaces both the team cache and the main card with unitData, reloads the pilot image with
	/// its skin, then redraws the details and cost. The cache write runs while m_main_slot still
	/// holds the previous card, so the setter's type check sees that card.
	/// </summary>
	public void UpdateMainCardEquipInfo(SSvUnit unitData)
	{
		m_cacheUnit = unitData;
		m_main_slot = DataContext.ForceConvertToCard(unitData);
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(m_main_slot.bid);
		if (unitBaseData != null)
		{
			string custom_pilot_image = PilotChangePilotCustomModelData.GetPilotMImageForSkin(unitData);
			int disp_type = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin(unitData);
			TextureLoader.SetBasename(m_texPilot, TextureUtil.Path.PILOT_M, custom_pilot_image, delegate
			{
				SetResizePilotTexture(m_texPilot, disp_type);
			});
		}
		SetUnitColumnDetails(unitData);
		UpdateCostOverDraw();
	}

	/// <summary>
	/// Chooses between two framings. Display types 1 and 3, or a texture at most 355 wide, use a
	/// 0.4 parent scale with a 670x522 crop and a 300 bottom cut. Everything else uses a 0.2 scale
	/// with a 1340x1045 crop and no cut. A texture taller than the crop height plus its bottom cut
	/// gets a crop height of 670 or 1340, and 670 x 0.4 and 1340 x 0.2 both give 268.
	/// </summary>
	private void SetResizePilotTexture(UITexture tex, int disp_type)
	{
		if (disp_type == 1 || disp_type == 3 || (tex != null && tex.mainTexture.width <= 355))
		{
			tex.transform.parent.localScale = new Vector3(0.4f, 0.4f, 1f);
			ResizeCharaTexture(670, 522, 300);
		}
		else
		{
			tex.transform.parent.localScale = new Vector3(0.2f, 0.2f, 1f);
			ResizeCharaTexture(1340, 1045, 0);
		}
		tex.gameObject.SetActive(value: true);
		tex.transform.GetComponent<UIWidget>().MarkAsChanged();
	}

	/// <summary>
	/// Scales by the ratio and truncates through the int cast. Below 1 it adds a red colour tag:
	/// 1234 at 0.75 gives 925.5, shown as "[ff0000]925". At 1 or above the value is shown plain.
	/// </summary>
	private string GetCostOverParamString(int normalValue, float costOverRate)
	{
		if (costOverRate < 1f)
		{
			return "[ff0000]" + (int)((float)normalValue * costOverRate);
		}
		return ((int)((float)normalValue * costOverRate)).ToString();
	}

	/// <summary>
	/// The button is shown as active only when asked and a main card exists.
	/// </summary>
	private void SetBtnActive(bool isActive)
	{
		if (m_btn != null)
		{
			m_btn.GetComponent<NGUIWidgetSwitch>().SetActive(isActive && m_main_slot != null);
		}
	}

	/// <summary>
	/// Resets every unit widget and all helper and guest flags, and nulls the main card. The unit
	/// model is unloaded only when no unit in the focused party still uses the same base id (count
	/// below 1), so a model shared by another column stays loaded.
	/// </summary>
	private void ClearUnitColumns()
	{
		m_helper = null;
		m_isHelper = false;
		m_isSpGuest = false;
		if (m_model_ctrl != null && m_main_slot != null && m_main_slot.bid > 0 && UserPartyWindowCaller.GetInstance().GetCurrentFocusPartyUnitBaseIdCount(m_main_slot.bid) < 1)
		{
			m_model_ctrl.UnloadUnitModel(m_main_slot.bid);
		}
		m_main_slot = null;
		specificIcon.SetActive(value: false);
		SetBtnActive(isActive: false);
		m_texRobot.mainTexture = null;
		CancelRobotAppearAnimation();
		m_texRobot.gameObject.SetActive(value: false);
		m_texShip.mainTexture = null;
		CancelShipAppearAnimation();
		m_nullTexShip.SetActive(value: false);
		m_unitEmpty.gameObject.SetActive(value: true);
		m_sprRole.SetRole(-1);
		m_sprLeaderSkill.gameObject.SetActive(value: false);
		m_texBG.mainTexture = UserPartyWindowCaller.GetInstance().GetRobotBgTex(-1);
		m_texPilot.mainTexture = null;
		m_texPilot.gameObject.SetActive(value: false);
		m_texUP1Rarity.mainTexture = null;
		m_txtUP1LvCurrent.text = string.Empty;
		m_txtUP1LvMax.text = string.Empty;
		m_txtUP1TotalStrength.text = string.Empty;
		m_txtUP1Cost.text = string.Empty;
		m_txtUP2LvCurrent.text = string.Empty;
		m_txtUP2LvMax.text = string.Empty;
		// Every limit-break sprite returns to the empty frame and is hidden until SetUnitColumns
		// decides how many to show.
		foreach (UISprite item in m_sprUP2LimitBreak)
		{
			item.spriteName = "team_organization_icon_limit_break_frame";
			item.gameObject.SetActive(value: false);
		}
		m_txtUP2HP.text = string.Empty;
		m_txtUP2ATK.text = string.Empty;
		m_txtUP2DEF.text = string.Empty;
		m_txtUP2AGI.text = string.Empty;
		m_txtUP3NameSkillFinish.text = string.Empty;
		m_sprUP3CostSkillFinish.gameObject.SetActive(value: false);
		m_txtUP3CostSkillFinish.text = string.Empty;
		m_txtUP3LevelSkillFinish.text = string.Empty;
		m_objUP3LevelSkillFinishMax.SetActive(value: false);
		m_txtUP4NameMind.text = string.Empty;
		m_sprUP5Parts1.gameObject.SetActive(value: false);
		m_txtUP5Parts1.text = string.Empty;
		m_sprUP5Parts2.gameObject.SetActive(value: false);
		m_txtUP5Parts2.text = string.Empty;
		m_sprUP5Parts3.gameObject.SetActive(value: false);
		m_txtUP5Parts3.text = string.Empty;
		// An all -1 and 0 Init puts the main icon into its empty state.
		m_texIconMain.Init(-1, -1, 0L, 0, 0);
		m_actionDetail = null;
	}

	/// <summary>
	/// Resets the captain widgets and nulls the main card. Unlike the unit path, the ship model is
	/// unloaded unconditionally, and the action name falls back to the localized "none" text.
	/// </summary>
	private void ClearShipColumns()
	{
		m_helper = null;
		m_main_slot = null;
		SetBtnActive(isActive: false);
		m_texRobot.mainTexture = null;
		CancelRobotAppearAnimation();
		m_texRobot.gameObject.SetActive(value: false);
		m_texShip.mainTexture = null;
		CancelShipAppearAnimation();
		m_nullTexShip.SetActive(value: false);
		if (m_model_ctrl != null)
		{
			m_model_ctrl.UnloadShipModel();
		}
		m_unitEmpty.gameObject.SetActive(value: true);
		m_sprRole.SetRole(-1);
		m_sprLeaderSkill.gameObject.SetActive(value: false);
		m_texBG.mainTexture = UserPartyWindowCaller.GetInstance().GetRobotBgTex(-1);
		m_texPilot.mainTexture = null;
		m_texPilot.gameObject.SetActive(value: false);
		m_texSP1Rarity.mainTexture = null;
		m_txtSP1LvCurrent.text = string.Empty;
		m_txtSP1LvMax.text = string.Empty;
		m_txtSP1HP.text = string.Empty;
		m_txtSP1Recovery.text = string.Empty;
		m_txtSP1Cost.text = string.Empty;
		m_txtShipActionName.text = Localization.Get("CARD_DETAIL_SHIP_ACTION_NONE");
		m_texIconMain.Init(-1, -1, 0L, 0, 0);
		m_actionDetail = null;
	}

	/// <summary>
	/// The empty-support marker is shown for unit slots, hidden for captain slots and untouched for
	/// other kinds. The view-mode support action is dropped along with the card.
	/// </summary>
	private void ClearSupportColumns()
	{
		m_sub_slot = null;
		if (m_slot_card_type == GameDef.CARD_TYPE_UNIT)
		{
			m_supportEmpty.gameObject.SetActive(value: true);
		}
		else if (m_slot_card_type == GameDef.CARD_TYPE_CAPTAIN)
		{
			m_supportEmpty.gameObject.SetActive(value: false);
		}
		m_texIconSupport.Init(-1, -1, 0L, 0, 0);
		m_actionSubCard_ViewMode = null;
	}

	/// <summary>
	/// The card and flags are stored first because m_isUserCard and later calls read them. If no
	/// unit base data is found, only these fields change and the widgets stay cleared. Otherwise
	/// the icon owner and the detail action are chosen per card kind, and the model is requested
	/// last.
	/// </summary>
	private void SetUnitColumns(SSvCard card, bool is_helper = false, bool is_spguest = false, SSvUnit spUnit = null, string custom_pilot_image = null, int disp_type = 1)
	{
		m_main_slot = card;
		m_isHelper = is_helper;
		m_isSpGuest = is_spguest;
		SetBtnActive(isActive: true);
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(card.bid);
		if (unitBaseData != null)
		{
			m_unitEmpty.gameObject.SetActive(value: false);
			m_sprRole.SetRole(unitBaseData.role);
			m_texBG.mainTexture = UserPartyWindowCaller.GetInstance().GetRobotBgTex(unitBaseData.rarity);
			TextureLoader.SetID(m_texUP1Rarity, TextureUtil.Path.RARE_ICON, card.GetRarity());
			specificIcon.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificType));
			string lvText = card.lv.ToString();
			string maxLvText = card.GetMaxLv().ToString();
			// A special guest's level and maximum level are both hidden as "??".
			if (m_isSpGuest)
			{
				lvText = (maxLvText = "??");
			}
			// Plates 1 and 2 show the same level text.
			m_txtUP2LvCurrent.text = (m_txtUP1LvCurrent.text = lvText);
			m_txtUP2LvMax.text = (m_txtUP1LvMax.text = maxLvText);
			m_txtUP1Cost.text = card.GetCost().ToString();
			bool canLimitBreak = card.IsUnitLimitBreakOK();
			for (int i = 0; i < m_sprUP2LimitBreak.Count; i++)
			{
				// With limit 2 and four sprites, sprites 0 and 1 are filled and 2 and 3 show the
				// empty frame; all are hidden when limit break is not allowed.
				m_sprUP2LimitBreak[i].spriteName = ((card.limit <= i) ? "team_organization_icon_limit_break_frame" : "team_organization_icon_limit_break");
				m_sprUP2LimitBreak[i].gameObject.SetActive(canLimitBreak);
			}
			if (m_isUserCard)
			{
				// The final argument is 1 when any of bns1, bns2 or bns3 is positive, otherwise 0.
				m_texIconMain.Init(card.bid, -1, card.uniq_id, card.limit, (card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0) ? 1 : 0);
				m_actionDetail = delegate
				{
					if (UserPartyWindowModelController.IsDownloadLoadFinished())
					{
						SeManager.PlaySE(SECommonDef.BUTTON_OK);
						CardDetailManager.ShowCardDetail(0, card.uniq_id);
					}
				};
				// Only the player's own card queues a full-detail request, which runs on a later
				// frame once the connector is idle.
				m_proc.Func = RequestInfoIfConnectFinished;
			}
			else if (is_helper)
			{
				// Helper icons and detail windows pass the helper's user id so they look up
				// another player's card.
				m_texIconMain.Init(card.bid, m_helper.user_id, card.uniq_id, card.limit, (card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0) ? 1 : 0);
				m_actionDetail = delegate
				{
					if (UserPartyWindowModelController.IsDownloadLoadFinished())
					{
						SeManager.PlaySE(SECommonDef.BUTTON_OK);
						CardDetailManager.ShowCardDetail(0, card.uniq_id, m_helper.user_id);
					}
				};
			}
			else if (is_spguest)
			{
				m_texIconMain.Init(card.bid, -1, card.uniq_id, card.limit, (card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0) ? 1 : 0);
				m_actionDetail = delegate
				{
					if (UserPartyWindowModelController.IsDownloadLoadFinished())
					{
						SeManager.PlaySE(SECommonDef.BUTTON_OK);
						CardDetailManager.ShowCardDetailUnit(spUnit, is_max_param: false, null, null, isGuest: true);
					}
				};
			}
			ShowModelIfBaseExist(custom_pilot_image, disp_type);
		}
	}

	/// <summary>
	/// Fills the parameters, finisher, mind and parts, and binds the skill, mind and parts actions.
	/// Helpers and special guests are forced to ratio 1, so they never show cost-over reductions.
	/// The closures capture unit_data, so a choice made in a window is written back into that same
	/// object.
	/// </summary>
	private void SetUnitColumnDetails(SSvUnit unit_data)
	{
		if (unit_data != null)
		{
			float costOverRatio = UserPartyWindowCaller.GetCostOverRatio();
			if (m_isSpGuest || m_isHelper)
			{
				costOverRatio = 1f;
			}
			StructDefExtentions.BasicParam basicParam = unit_data.GetBasicParam();
			m_txtUP1TotalStrength.text = GetCostOverParamString(basicParam.GetTotalPower(), costOverRatio);
			m_txtUP2HP.text = GetCostOverParamString(basicParam.Hp, costOverRatio);
			m_txtUP2ATK.text = GetCostOverParamString(basicParam.Atk, costOverRatio);
			m_txtUP2DEF.text = GetCostOverParamString(basicParam.Def, costOverRatio);
			m_txtUP2AGI.text = GetCostOverParamString(basicParam.Agi, costOverRatio);
			SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(unit_data.p_chip_bid);
			// The leader-skill badge is only switched on here; ClearUnitColumns and
			// ClearShipColumns are what hide it.
			if (pilotChipBaseData != null && pilotChipBaseData.l_skill_id > 0)
			{
				m_sprLeaderSkill.gameObject.SetActive(value: true);
			}
		}
		SSvUnitBaseData unit_base = DataContext.GetUnitBaseData(unit_data.bid);
		UpdateFinisher(unit_data, unit_data.btl_finish);
		// An empty sprite name from the role lookup hides the finisher cost icon.
		string manaCostSpriteNameByRole = StructDefExtentions.GetManaCostSpriteNameByRole(unit_base);
		if (manaCostSpriteNameByRole != string.Empty)
		{
			m_sprUP3CostSkillFinish.spriteName = manaCostSpriteNameByRole;
			m_sprUP3CostSkillFinish.gameObject.SetActive(value: true);
		}
		else
		{
			m_sprUP3CostSkillFinish.gameObject.SetActive(value: false);
		}
		m_actionSkill = delegate
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			// When a finisher is picked, its id is stored in unit_data.btl_finish and the plate is
			// redrawn with it.
			CardDetailWindowPanelSkill.CreateWindow().OpenFinisher(m_isUserCard, unit_data, isMix: false, delegate(int skill_id, int skillLv)
			{
				unit_data.btl_finish = skill_id;
				UpdateFinisher(unit_data, skill_id);
			});
		};
		UpdateMind(unit_data, unit_data.btl_mind);
		m_actionMind = delegate
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			// When a mind is picked, its id is stored in unit_data.btl_mind and the plate is
			// redrawn with it.
			CardDetailWindowPanelSkill.CreateWindow().OpenMind(m_isUserCard, unit_data, isMix: false, delegate(int skill_id, int skillLv)
			{
				unit_data.btl_mind = skill_id;
				UpdateMind(unit_data, skill_id);
			});
		};
		UpdateParts(m_txtUP5Parts1, unit_data.p1_uid, unit_data.p1_bid, ref m_sprUP5Parts1);
		UpdateParts(m_txtUP5Parts2, unit_data.p2_uid, unit_data.p2_bid, ref m_sprUP5Parts2);
		UpdateParts(m_txtUP5Parts3, unit_data.p3_uid, unit_data.p3_bid, ref m_sprUP5Parts3);
		// The parts action needs the unit base data for its slot count, so without it the previous
		// parts action stays bound.
		if (unit_base != null)
		{
			m_actionParts = delegate
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				// Captures the parts equipped at tap time as three (bid, uid) pairs, in slot
				// order.
				CardSelectPartsListWin.PartsInfo[] part_uids = new CardSelectPartsListWin.PartsInfo[3]
				{
					new CardSelectPartsListWin.PartsInfo(unit_data.p1_bid, unit_data.p1_uid),
					new CardSelectPartsListWin.PartsInfo(unit_data.p2_bid, unit_data.p2_uid),
					new CardSelectPartsListWin.PartsInfo(unit_data.p3_bid, unit_data.p3_uid)
				};
				CardSelectChangePartsWin.Open(unit_data.uid, part_uids, unit_base.slot, delegate(CardSelectPartsListWin.PartsInfo[] changedInfos)
				{
					// Changed parts are written into the caller's cached unit, when there is one,
					// before the parameters are redrawn. The caller is notified even when the
					// cache is null.
					SSvUnit cacheUnit = m_cacheUnit;
					if (cacheUnit != null)
					{
						cacheUnit.p1_bid = changedInfos[0].bid;
						cacheUnit.p2_bid = changedInfos[1].bid;
						cacheUnit.p3_bid = changedInfos[2].bid;
						cacheUnit.p1_uid = changedInfos[0].uid;
						cacheUnit.p2_uid = changedInfos[1].uid;
						cacheUnit.p3_uid = changedInfos[2].uid;
						m_cacheUnit = cacheUnit;
						UpdateCostOverDraw();
					}
					UpdateParts(m_txtUP5Parts1, changedInfos[0].uid, changedInfos[0].bid, ref m_sprUP5Parts1);
					UpdateParts(m_txtUP5Parts2, changedInfos[1].uid, changedInfos[1].bid, ref m_sprUP5Parts2);
					UpdateParts(m_txtUP5Parts3, changedInfos[2].uid, changedInfos[2].bid, ref m_sprUP5Parts3);
					UserPartyWindowCaller.GetInstance().UpdatePartsEquipInfo(cacheUnit);
				}, m_isUserCard);
			};
		}
	}

	/// <summary>
	/// Leaves the finisher widgets unchanged for a non-positive id or missing base data. When the
	/// unit has skl_omega above 0 and omega data exists, that data replaces the normal finisher and
	/// the texts turn yellow. At or above the maximum level the level label shows a MAX badge,
	/// which becomes an OMEGA badge for the omega variant.
	/// </summary>
	private void UpdateFinisher(SSvUnit unitData, int finisherId)
	{
		if (finisherId <= 0 || unitData == null)
		{
			return;
		}
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(unitData.bid);
		if (unitBaseData == null)
		{
			return;
		}
		bool isOmega = false;
		SSvSkillFinisherBaseData skillFinisherBaseData = DataContext.GetSkillFinisherBaseData(finisherId);
		if (unitData.skl_omega > 0)
		{
			SSvSkillFinisherBaseData skillFinisherOmegaBaseData = DataContext.GetSkillFinisherOmegaBaseData(finisherId);
			if (skillFinisherOmegaBaseData != null)
			{
				skillFinisherBaseData = skillFinisherOmegaBaseData;
				isOmega = true;
			}
		}
		m_txtUP3NameSkillFinish.text = TranslateName(skillFinisherBaseData.name, 7);
		m_sprUP3CostSkillFinish.gameObject.SetActive(value: true);
		m_txtUP3CostSkillFinish.text = skillFinisherBaseData.cost.ToString();
		UILabel finishMaxLabel = m_objUP3LevelSkillFinishMax.GetComponent<UILabel>();
		// The level is looked up with the id of the chosen data, so the omega data's own id is
		// used when it applies.
		int finishLv = unitData.GetFinishLv(unitBaseData, skillFinisherBaseData.id, isMix: false);
		if (finishLv >= GameDef.FINISHER_SKILL_MAX_LEVEL)
		{
			finishMaxLabel.text = Localization.Get("CARD_DETAIL_MAX");
			m_objUP3LevelSkillFinishMax.SetActive(value: true);
			m_txtUP3LevelSkillFinish.text = Localization.Get("CARD_DETAIL_LEVEL");
			if (isOmega)
			{
				finishMaxLabel.text = Localization.Get("CARD_DETAIL_OMEGA");
			}
		}
		else
		{
			m_objUP3LevelSkillFinishMax.SetActive(value: false);
			m_txtUP3LevelSkillFinish.text = Localization.Get("CARD_DETAIL_LEVEL") + " " + finishLv;
		}
		m_txtUP3CostSkillFinish.color = (m_txtUP3LevelSkillFinish.color = (m_txtUP3NameSkillFinish.color = ((!isOmega) ? Color.white : Color.yellow)));
	}

	/// <summary>
	/// Shows an empty name when the id is not positive or the data is missing. Only at exactly the
	/// maximum level is the name replaced by the matching omega mind's name, and that replacement
	/// is not shortened by TranslateName.
	/// </summary>
	private void UpdateMind(SSvUnit unitData, int mindId)
	{
		string mindName = string.Empty;
		if (mindId > 0 && unitData != null)
		{
			SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(unitData.bid);
			if (unitBaseData != null)
			{
				SSvSkillMindBaseData skillMindBaseData = DataContext.GetSkillMindBaseData(mindId);
				if (skillMindBaseData != null)
				{
					mindName = TranslateName(skillMindBaseData.name, 7);
					int mindLv = unitData.GetMindLv(unitBaseData, skillMindBaseData.id, isMix: false);
					if (mindLv == GameDef.MIND_SKILL_MAX_LEVEL)
					{
						bool type = unitData.IsMindIdPilot(mindId);
						SSvSkillMindBaseData targetOmegaMindBase = StructDefExtentions.GetTargetOmegaMindBase(unitData, mindId, type);
						if (targetOmegaMindBase != null)
						{
							mindName = targetOmegaMindBase.name;
						}
					}
				}
			}
		}
		m_txtUP4NameMind.text = mindName;
	}

	private void UpdateParts(UILabel name, long uid, int bid, ref UISprite icon)
	{
		// A part counts as unequipped unless both bid and uid are positive. This branch hides the
		// icon.
		if (bid <= 0 || uid <= 0)
		{
			name.text = Localization.Get("USER_PARTY_WINDOW_COLUMN_TXT_PARTS_UNEQUIP");
			icon.gameObject.SetActive(value: false);
		}
		else
		{
			// If no parts base data is found for a positive bid, the label and icon keep whatever
			// they showed before.
			SSvPartsBaseData powerUpBaseData = DataContext.GetPowerUpBaseData(bid);
			if (powerUpBaseData != null)
			{
				name.text = TranslateName(powerUpBaseData.name, 8);
				icon.spriteName = powerUpBaseData.GetPartsIconName();
				icon.gameObject.SetActive(value: true);
			}
		}
	}

	/// <summary>
	/// Shortens to at most max_length characters, the ellipsis included. With a limit of 7,
	/// "ABCDEFGHIJ" becomes "ABCDEF…" (6 + 1). Limits below 1 are raised to 1.
	/// </summary>
	private string TranslateName(string name, int max_length)
	{
		if (max_length < 1)
		{
			max_length = 1;
		}
		string result = name;
		if (name.Length > max_length)
		{
			result = name.Substring(0, max_length - 1) + "…";
		}
		return result;
	}

	/// <summary>
	/// Stores the card and fills the captain plate. The ship action name is updated only when its
	/// finisher entry exists; otherwise it keeps the "none" text set by ClearShipColumns. The
	/// detail action goes through the icon's own detail handler.
	/// </summary>
	private void SetShipColumns(SSvCard card)
	{
		m_main_slot = card;
		SetBtnActive(isActive: true);
		m_sprRole.SetRole(-1);
		m_sprLeaderSkill.gameObject.SetActive(value: false);
		SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(card.bid);
		if (captainBaseData != null)
		{
			m_unitEmpty.gameObject.SetActive(value: false);
			m_texBG.mainTexture = UserPartyWindowCaller.GetInstance().GetRobotBgTex(captainBaseData.rarity);
			if (DataContext.skill_finisher_captain.ContainsKey(captainBaseData.f_skl_id))
			{
				m_txtShipActionName.text = TranslateName(DataContext.skill_finisher_captain[captainBaseData.f_skl_id].name, 7);
			}
		}
		TextureLoader.SetID(m_texSP1Rarity, TextureUtil.Path.RARE_ICON, card.GetRarity());
		m_txtSP1LvCurrent.text = card.lv.ToString();
		// The captain's maximum level label is always 10, whatever the card holds.
		m_txtSP1LvMax.text = 10.ToString();
		float costOverRatio = UserPartyWindowCaller.GetCostOverRatio();
		m_txtSP1HP.text = GetCostOverParamString(m_main_slot.hp, costOverRatio);
		m_txtSP1Recovery.text = GetCostOverParamString(m_main_slot.rec, costOverRatio);
		m_txtSP1Cost.text = card.GetCost().ToString();
		m_texIconMain.Init(card.bid, -1, card.uniq_id, card.limit, 0);
		m_actionDetail = delegate
		{
			if (UserPartyWindowModelController.IsDownloadLoadFinished())
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				m_texIconMain.TouchIconShowDetail_cb(null);
			}
		};
		ShowModelIfBaseExist(null, 1);
	}

	/// <summary>
	/// A support card shown while a helper is set is tagged with the helper's user id so its icon
	/// resolves to that player's card.
	/// </summary>
	private void SetSupportColumns(SSvCard card)
	{
		m_sub_slot = card;
		m_supportEmpty.gameObject.SetActive(value: false);
		if (m_helper == null)
		{
			m_texIconSupport.Init(card.bid, -1, card.uniq_id, card.limit, 0);
		}
		else
		{
			m_texIconSupport.Init(card.bid, m_helper.user_id, card.uniq_id, card.limit, 0);
		}
	}

	/// <summary>
	/// Hides every plate except the chosen one, then shows that one last, so at most one plate is
	/// active. An index of -1 or one out of range hides them all. Null entries are skipped.
	/// </summary>
	private void ChangeInfoPlate(ref List<GameObject> info_plates, int visible_plate_no)
	{
		GameObject visiblePlate = null;
		if (info_plates == null)
		{
			return;
		}
		for (int i = 0; i < info_plates.Count; i++)
		{
			if (!(info_plates[i] == null))
			{
				if (i == visible_plate_no)
				{
					visiblePlate = info_plates[i];
				}
				else
				{
					info_plates[i].SetActive(value: false);
				}
			}
		}
		if (visiblePlate != null)
		{
			visiblePlate.SetActive(value: true);
		}
	}

	/// <summary>
	/// Steps back with wraparound: cur 0 with max 4 gives 4.
	/// </summary>
	private int GetBeforePlateNumber(int cur, int max)
	{
		if (--cur < 0)
		{
			cur = max;
		}
		return cur;
	}

	/// <summary>
	/// Steps forward with wraparound: cur 4 with max 4 gives 0, and cur 1 gives 2.
	/// </summary>
	private int GetNextPlateNumber(int cur, int max)
	{
		if (++cur > max)
		{
			cur = 0;
		}
		return cur;
	}

	/// <summary>
	/// Creates the 3D base only once; later calls reuse it until ClearModelControl destroys it.
	/// </summary>
	private void CreateModelControl()
	{
		if (m_model_ctrl == null)
		{
			m_model_ctrl = UserPartyWindowModelController.Create3DBase();
			m_model_ctrl.gameObject.name = "battle_formation_3d_model_control";
		}
	}

	/// <summary>
	/// Loads the captain portrait into the pilot texture and the ship image, both asynchronously.
	/// Each resize and show step runs in its load callback, after the texture size is known. The
	/// ship's position tween is switched off once it appears.
	/// </summary>
	private void ShowShip2D()
	{
		SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(m_main_slot.bid);
		if (captainBaseData != null)
		{
			TextureLoader.SetBasename(m_texPilot, TextureUtil.Path.CAPTAIN_M, captainBaseData.img_c, delegate
			{
				ResizeCharaTexture(670, 522, 300);
				m_texPilot.gameObject.SetActive(value: true);
			});
			TextureLoader.SetID(m_texShip, TextureUtil.Path.SHIP_V, captainBaseData.id, delegate
			{
				ResizeShipTexture(210, 210);
				m_nullTexShip.SetActive(value: true);
				m_nullTexShip.GetComponent<TweenPosition>().enabled = false;
			});
		}
	}

	/// <summary>
	/// The pilot image is chosen in order: custom skin image, then a non-empty pilot-chip image,
	/// then the unit's base image. The robot model is buffered asynchronously. When it is ready,
	/// its render texture is sized to the widget and the appear-animation watcher starts.
	/// </summary>
	private void ShowUnitModel(string custom_pilot_image, int disp_type)
	{
		CreateModelControl();
		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(m_main_slot.bid);
		if (unitBase == null)
		{
			return;
		}
		string pilotImage = unitBase.img_p;
		if (m_main_slot.p_chip_bid > 0)
		{
			SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(m_main_slot.p_chip_bid);
			if (pilotChipBaseData != null && pilotChipBaseData.image != string.Empty)
			{
				pilotImage = pilotChipBaseData.image;
			}
		}
		if (!string.IsNullOrEmpty(custom_pilot_image))
		{
			pilotImage = custom_pilot_image;
		}
		TextureLoader.SetBasename(m_texPilot, TextureUtil.Path.PILOT_M, pilotImage, delegate
		{
			SetResizePilotTexture(m_texPilot, disp_type);
		});
		m_model_ctrl.RequestBufferUnitModel(unitBase, delegate
		{
			m_texRobot.mainTexture = m_model_ctrl.GetUnitRenderTexture(unitBase.id, m_texRobot.width, m_texRobot.height);
			m_texRobot.gameObject.SetActive(value: true);
			m_texRobot.transform.GetComponent<UIWidget>().MarkAsChanged();
			m_anim_checker.Func = CheckRobotAnim;
		});
	}

	/// <summary>
	/// Runs each frame through m_anim_checker. Polling stops when the texture is gone, inactive,
	/// has no Animation, or its animation has finished. On finish the scale is reset to one and
	/// both widgets are marked changed so NGUI redraws them.
	/// </summary>
	private void CheckRobotAnim()
	{
		if (m_texRobot == null)
		{
			StopCheckRobotAnim();
		}
		else if (!m_texRobot.gameObject.activeSelf)
		{
			StopCheckRobotAnim();
		}
		else
		{
			Animation robotAnim = m_texRobot.GetComponent<Animation>();
			if (robotAnim != null)
			{
				if (!robotAnim.isPlaying)
				{
					m_texRobot.transform.localScale = Vector3.one;
					StopCheckRobotAnim();
					m_texRobot.transform.GetComponent<UIWidget>().MarkAsChanged();
					m_texPilot.transform.GetComponent<UIWidget>().MarkAsChanged();
				}
			}
			else
			{
				StopCheckRobotAnim();
			}
		}
	}

	private void StopCheckRobotAnim()
	{
		if (m_anim_checker != null)
		{
			m_anim_checker.Func = null;
		}
	}

	private void ResizeCharaTexture(int max_height, int max_width, int bottom_cut)
	{
		// Non-positive limits, a negative cut or a missing or zero-sized texture leave the widget
		// as it was.
		if (max_height > 0 && max_width > 0 && bottom_cut >= 0)
		{
			max_height += bottom_cut;
			float leftTrim = 0f;
			float rightTrim = 0f;
			float bottomTrim = 0f;
			float topTrim = 0f;
			if (m_texPilot.mainTexture != null && m_texPilot.mainTexture.height > 0 && m_texPilot.mainTexture.width > 0)
			{
				// Crops the pilot texture to fit the frame by UV instead of scaling it. max_height
				// has already had bottom_cut added to it. topTrim is the fraction trimmed off the top
				// and bottomTrim is the fraction cut from the bottom. rightTrim is the fraction trimmed from
				// the right, and leftTrim stays 0. For example, with a 600x1000 texture
				// and arguments (670, 522, 300): max_height becomes 970, topTrim = 30/1000 = 0.03,
				// bottomTrim = 300/1000 = 0.3, rightTrim = 78/600 = 0.13. The widget ends up 522x670 and
				// shows that cropped region.
				topTrim = ((m_texPilot.mainTexture.height <= max_height) ? 0f : ((float)(m_texPilot.mainTexture.height - max_height) / (float)m_texPilot.mainTexture.height));
				topTrim = Mathf.Clamp(topTrim, 0f, 1f);
				bottomTrim = ((m_texPilot.mainTexture.height <= bottom_cut) ? 1f : ((float)bottom_cut / (float)m_texPilot.mainTexture.height));
				// The bottom cut is capped at 1 - topTrim, so the top and bottom trims together never
				// exceed the whole height. When the texture is no taller than bottom_cut, bottomTrim
				// starts at 1 and is then limited by this cap.
				bottomTrim = Mathf.Clamp(bottomTrim, 0f, 1f - topTrim);
				rightTrim = ((m_texPilot.mainTexture.width <= max_width) ? 0f : ((float)(m_texPilot.mainTexture.width - max_width) / (float)m_texPilot.mainTexture.width));
				rightTrim = Mathf.Clamp(rightTrim, 0f, 1f);
				m_texPilot.transform.localPosition = Vector3.zero;
				m_texPilot.SetRect(0f, 0f, (float)m_texPilot.mainTexture.width * (1f - leftTrim - rightTrim), (float)m_texPilot.mainTexture.height * (1f - bottomTrim - topTrim));
				m_texPilot.uvRect = new Rect(leftTrim, bottomTrim, 1f - leftTrim - rightTrim, 1f - bottomTrim - topTrim);
				m_texPilot.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Only shrinks. A texture already within the limits keeps scale 1, and with a zero limit or an
	/// empty texture both scales stay 1.
	/// </summary>
	private void ResizeShipTexture(int max_height, int max_width)
	{
		float scaleY = 1f;
		float scaleX = 1f;
		if (max_height > 0 && max_width > 0 && m_texShip.mainTexture.height > 0 && m_texShip.mainTexture.width > 0)
		{
			if (m_texShip.mainTexture.height > max_height)
			{
				scaleY = (float)max_height / (float)m_texShip.mainTexture.height;
			}
			if (m_texShip.mainTexture.width > max_width)
			{
				scaleX = (float)max_width / (float)m_texShip.mainTexture.width;
			}
			// Both axes take the smaller ratio, so the ship keeps its aspect ratio. For example, a
			// 420x300 texture with a 210x210 limit gives scaleY 0.5 and scaleX 0.7, and both become
			// 0.5. A texture already inside the limit keeps a scale of 1.
			if (scaleX > scaleY)
			{
				scaleX = scaleY;
			}
			else
			{
				scaleY = scaleX;
			}
		}
		// The widget is first set to the texture's native size; the uniform shrink is then applied
		// through the transform scale.
		m_texShip.MakePixelPerfect();
		m_texShip.transform.localScale = new Vector3(scaleX, scaleY, 1f);
	}

	private void CancelRobotAppearAnimation()
	{
		CancelAppearAnimation(ref m_texRobot);
	}

	private void CancelShipAppearAnimation()
	{
		CancelAppearAnimation(ref m_texShip);
	}

	/// <summary>
	/// Stops a running appear animation and resets the scale to one, so a half-played animation
	/// cannot leave the texture shrunk when it is cleared or reused.
	/// </summary>
	private void CancelAppearAnimation(ref UITexture tex)
	{
		if (tex != null)
		{
			Animation appearAnim = tex.GetComponent<Animation>();
			if (appearAnim != null && appearAnim.isPlaying)
			{
				appearAnim.Stop();
			}
			if (tex.transform != null)
			{
				tex.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Step polled every frame by Update. Each request step clears it once it has sent its request,
	/// or when there is nothing to send.
	/// </summary>
	private Procedure m_proc = new Procedure();

	private Procedure m_anim_checker = new Procedure();

	/// <summary>
	/// Retried each frame while the connector is busy. Once idle, it requests the current main
	/// card's details and stops polling. With no connector or an empty slot it simply stops.
	/// </summary>
	private void RequestInfoIfConnectFinished()
	{
		if (m_UpdateConnector != null && uniqId > 0)
		{
			if (!m_UpdateConnector.IsConnecting)
			{
				m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestUserUnitDetail, uniqId, -1);
				m_proc.Func = null;
			}
		}
		else
		{
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// uniqId is read when the response arrives, so a reply for a card that has since left this
	/// slot, or for another request on the shared connector, is ignored. A matching reply replaces
	/// the team cache and redraws the details.
	/// </summary>
	private void callback_WaitRequestUserUnitDetail(bool success)
	{
		if (success)
		{
			if (m_UpdateConnector.m_resUserCardDetail != null)
			{
				if (uniqId == m_UpdateConnector.m_resUserCardDetail.unit.uid)
				{
					m_cacheUnit = m_UpdateConnector.m_resUserCardDetail.unit;
					SetUnitColumnDetails(m_UpdateConnector.m_resUserCardDetail.unit);
				}
			}
		}
	}

	/// <summary>
	/// Same wait-then-send pattern for the helper's unit, tagged with the helper's user id.
	/// </summary>
	private void RequestHelperUnitIfConnectFinished()
	{
		if (m_UpdateConnector != null && m_helper.l_uid > 0)
		{
			if (!m_UpdateConnector.IsConnecting)
			{
				m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestHelperUnitDetail, m_helper.l_uid, m_helper.user_id);
				m_proc.Func = null;
			}
		}
		else
		{
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// A matching reply becomes the main card and is drawn as a helper. The unit is cached as the
	/// helper unit with no support yet. If the helper has a support card, its request is queued on
	/// m_proc, so it waits until the connector is idle again.
	/// </summary>
	private void callback_WaitRequestHelperUnitDetail(bool success)
	{
		if (success)
		{
			if (m_UpdateConnector.m_resUserCardDetail != null)
			{
				if (m_helper.l_uid == m_UpdateConnector.m_resUserCardDetail.unit.uid)
				{
					m_main_slot = DataContext.ForceConvertToCard(m_UpdateConnector.m_resUserCardDetail.unit);
					SSvUnit unit = m_UpdateConnector.m_resUserCardDetail.unit;
					string custom_pilot_image = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(unit);
					int pilotMImageTypeForSkin = PilotChangePilotCustomModelData.GetPilotMImageTypeForSkin(unit);
					SetUnitColumns(m_main_slot, true, false, null, custom_pilot_image, pilotMImageTypeForSkin);
					SetUnitColumnDetails(m_UpdateConnector.m_resUserCardDetail.unit);
					UserPartyWindowCaller.GetInstance().CacheHelperUnit(m_UpdateConnector.m_resUserCardDetail.unit);
					UserPartyWindowCaller.GetInstance().CacheHelperSupport(null);
					if (m_helper.sup_uid > 0)
					{
						m_proc.Func = RequestHelperSupportIfConnectFinished;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same wait-then-send pattern for the helper's support card.
	/// </summary>
	private void RequestHelperSupportIfConnectFinished()
	{
		if (m_UpdateConnector != null && m_helper.sup_uid > 0)
		{
			if (!m_UpdateConnector.IsConnecting)
			{
				m_UpdateConnector.RequestUserCardDetail(callback_WaitRequestHelperSupportDetail, m_helper.sup_uid, m_helper.user_id);
				m_proc.Func = null;
			}
		}
		else
		{
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// A reply whose support uid matches becomes the support slot and is cached as a one-element
	/// helper support array. UpdateOnChangeMode then reapplies the current mode's collider state to
	/// the buttons.
	/// </summary>
	private void callback_WaitRequestHelperSupportDetail(bool success)
	{
		if (success)
		{
			if (m_UpdateConnector.m_resUserCardDetail != null && m_helper.sup_uid == m_UpdateConnector.m_resUserCardDetail.sup.uid)
			{
				m_sub_slot = DataContext.ForceConvertToCard(m_UpdateConnector.m_resUserCardDetail.sup);
				UserPartyWindowCaller.GetInstance().CacheHelperSupport(new SSvSupport[1]
				{
					m_UpdateConnector.m_resUserCardDetail.sup
				});
				SetSupportColumns(m_sub_slot);
				UpdateOnChangeMode();
			}
		}
	}
}
