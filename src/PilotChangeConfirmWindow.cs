/*
 * Shows a yes/no confirmation for changing the pilot chip on a unit, with the current and incoming
 * chips, the gold cost and the user's gold. Only one window exists at a time. CreateConfirmWindow
 * destroys any previous window, loads a fresh one from the prefab into the dialog panel, and wraps
 * the yes and close callbacks so that each logs an action before running the caller's. It then
 * fills in the contents. When the total cost exceeds the user's gold, the yes button is switched
 * off and a warning is shown.
 */
using System;
using UnityEngine;

public class PilotChangeConfirmWindow : SimpleYNWindow
{
	private enum POS_TYPE
	{
		PILOT_TO_ASSIGN,
		CURRENT_PILOT
	}

	private const string m_PilotChangeConfirmWindowPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_pilot_change_confirm_window.prefab";

	/// <summary>
	/// The single live window. GetWindowInstance(true) sets it and ClearWindowInstance clears it.
	/// </summary>
	private static PilotChangeConfirmWindow m_instance = null;

	[SerializeField]
	private GameObject m_parent_equipping_unit = null;

	[SerializeField]
	private IconBaseV2 m_icon_equipping_unit = null;

	[SerializeField]
	private Transform m_parent_pilot_to_assign = null;

	[SerializeField]
	private Transform m_parent_pilot_current = null;

	[SerializeField]
	private UILabel m_txt_cp_cost = null;

	[SerializeField]
	private UILabel m_txt_cp_owned = null;

	[SerializeField]
	private UILabel m_txt_title = null;

	[SerializeField]
	private UILabel m_txt_info = null;

	[SerializeField]
	private UILabel m_txt_warning = null;

	[SerializeField]
	private UILabel m_txt_pilotname_current = null;

	[SerializeField]
	private UILabel m_txt_pilotname_to_assign = null;

	[SerializeField]
	private GameObject m_obj_inst_pilot_element = null;

	/// <summary>
	/// Slot transform for each position. Any other value gives null, which makes InitObj do
	/// nothing.
	/// </summary>
	private Transform GetParentTrans(POS_TYPE tgt_pos)
	{
		switch (tgt_pos)
		{
		case POS_TYPE.PILOT_TO_ASSIGN:
			return m_parent_pilot_to_assign;
		case POS_TYPE.CURRENT_PILOT:
			return m_parent_pilot_current;
		default:
			return null;
		}
	}

	public static PilotChangeConfirmWindow WindowInstance
	{
		get
		{
			return GetWindowInstance();
		}
	}

	/// <summary>
	/// Returns null if the prefab could not be instantiated or lacks this component; in that case
	/// no callbacks are wired.
	/// </summary>
	public static PilotChangeConfirmWindow CreateConfirmWindow(int equipping_pilot_chip, long equipping_pilot_chip_uid, int pilot_element_to_set, long pilot_element_to_set_uid, SSvCard pilot_chip_to_set_equipping_unit, Action on_click_yes = null, Action on_click_no = null)
	{
		ClearWindowInstance();
		GetWindowInstance(true);
		if ((bool)m_instance)
		{
			// Both handlers write a log action before calling the caller's delegate, which may be
			// null.
			m_instance.m_OnWindowYes = delegate
			{
				Heaven.ToolLog.SetLogAction(LogActionDef.PILOTPARTS_EQUIP_DONE);
				if (on_click_yes != null)
				{
					on_click_yes();
				}
			};
			m_instance.m_OnWindowClose = delegate
			{
				Heaven.ToolLog.SetLogAction(LogActionDef.PILOTPARTS_EQUIP_CANCEL);
				if (on_click_no != null)
				{
					on_click_no();
				}
			};
			m_instance.SetWindowPilotElementInfo(equipping_pilot_chip, equipping_pilot_chip_uid, pilot_element_to_set, pilot_element_to_set_uid, pilot_chip_to_set_equipping_unit);
		}
		return m_instance;
	}

	public static void ClearWindowInstance()
	{
		if ((bool)m_instance)
		{
			// Destroys the window immediately so that it is gone before CreateConfirmWindow builds
			// a new one in the same call.
			UnityEngine.Object.DestroyImmediate(m_instance.gameObject);
			m_instance = null;
		}
	}

	/// <summary>
	/// Builds the cost and texts from two optional chips. A positive equipping_pilot_chip adds its
	/// exchange_gold. A positive pilot_element_to_set adds its exchange_gold only when
	/// pilot_chip_to_set_equipping_unit is given. For example, 100 for the first chip plus 50 for
	/// the second shows "100+50" with a total of 150; with 120 gold the cost turns red and yes is
	/// disabled.
	/// </summary>
	public void SetWindowPilotElementInfo(int equipping_pilot_chip, long equipping_pilot_chip_uid, int pilot_element_to_set, long pilot_element_to_set_uid, SSvCard pilot_chip_to_set_equipping_unit)
	{
		// The equipping-unit area is hidden, and nothing here shows it again.
		m_parent_equipping_unit.SetActive(false);
		int totalCost = 0;
		string infoText = string.Empty;
		string yesText = string.Empty;
		m_txt_cp_cost.text = "0";
		m_txt_cp_owned.text = UserInfo.Inst.Gold.ToString();
		if (equipping_pilot_chip > 0)
		{
			SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(equipping_pilot_chip);
			if (pilotChipBaseData != null)
			{
				InitObj(POS_TYPE.CURRENT_PILOT, equipping_pilot_chip, equipping_pilot_chip_uid);
				m_txt_cp_cost.text = pilotChipBaseData.exchange_gold.ToString();
				totalCost += pilotChipBaseData.exchange_gold;
				infoText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_INFO_UNEQUIP");
				yesText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_BTN_YES_UNEQUIP");
			}
		}
		if (pilot_element_to_set > 0)
		{
			SSvPilotChipBaseData pilotChipBaseData2 = DataContext.GetPilotChipBaseData(pilot_element_to_set);
			if (pilotChipBaseData2 != null)
			{
				InitObj(POS_TYPE.PILOT_TO_ASSIGN, pilot_element_to_set, pilot_element_to_set_uid);
				if (pilot_chip_to_set_equipping_unit == null)
				{
					// An empty infoText means no current chip was found, which selects the EQUIP
					// texts instead of EQUIP_AFTER_UNEQUIP.
					if (infoText == string.Empty)
					{
						infoText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_INFO_EQUIP");
						yesText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_BTN_YES_EQUIP");
					}
					else
					{
						infoText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_INFO_EQUIP_AFTER_UNEQUIP");
						yesText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_BTN_YES_EQUIP_AFTER_UNEQUIP");
					}
				}
				else
				{
					totalCost += pilotChipBaseData2.exchange_gold;
					if (infoText == string.Empty)
					{
						// With no current chip, the cost label shows only this chip's price,
						// replacing the initial "0".
						m_txt_cp_cost.text = pilotChipBaseData2.exchange_gold.ToString();
						infoText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_INFO_ROB");
						yesText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_BTN_YES_ROB");
					}
					else
					{
						m_txt_cp_cost.text = m_txt_cp_cost.text + "+" + pilotChipBaseData2.exchange_gold;
						infoText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_INFO_ROB_AFTER_UNEQUIP");
						yesText = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_BTN_YES_ROB_AFTER_UNEQUIP");
					}
				}
			}
		}
		m_txt_title.text = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_TITLE");
		m_txt_info.text = infoText;
		m_txtYes.text = yesText;
		if (totalCost > UserInfo.Inst.Gold)
		{
			// [FF0000] and [-] are NGUI colour markup that show the cost in red.
			m_txt_cp_cost.text = "[FF0000]" + m_txt_cp_cost.text + "[-]";
			m_txt_warning.text = Localization.Get("PILOT_CHANGE_CONFIRM_WINDOW_TXT_WARNING_INSUFFICIENT_GOLD");
			m_BtnYes.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		}
		else
		{
			m_txt_warning.text = string.Empty;
		}
	}

	/// <summary>
	/// Returns the existing window, or null unless create_if_not_exist is set. A created object
	/// that lacks this component is destroyed.
	/// </summary>
	private static PilotChangeConfirmWindow GetWindowInstance(bool create_if_not_exist = false)
	{
		if ((bool)m_instance || !create_if_not_exist)
		{
			return m_instance;
		}
		GameObject windowObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load("Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_pilot_change_confirm_window.prefab"));
		if ((bool)windowObj)
		{
			m_instance = windowObj.GetComponent<PilotChangeConfirmWindow>();
			if ((bool)m_instance)
			{
				return m_instance;
			}
			UnityEngine.Object.DestroyImmediate(windowObj);
		}
		return m_instance;
	}

	/// <summary>
	/// Replaces whatever is in the slot with a new copy of the pilot element prefab at zero local
	/// position and unit scale. It then initialises the copy's icon, mutes the icon button's click
	/// sound, and writes the chip's name to the matching label, or an empty string if there is no
	/// base data. It returns early if the prefab, the slot or the new copy is missing.
	/// </summary>
	private void InitObj(POS_TYPE tgt_pos, int pilot_element_id, long pilot_element_to_set_uid)
	{
		if (!m_obj_inst_pilot_element)
		{
			return;
		}
		Transform parentTrans = GetParentTrans(tgt_pos);
		if (!parentTrans)
		{
			return;
		}
		parentTrans.DeleteChildsIfExist();
		GameObject pilotElementObj = UnityEngine.Object.Instantiate(m_obj_inst_pilot_element);
		if (!pilotElementObj)
		{
			return;
		}
		pilotElementObj.transform.parent = parentTrans;
		pilotElementObj.transform.localPosition = Vector3.zero;
		pilotElementObj.transform.localScale = Vector3.one;
		pilotElementObj.name = "pilot_element_" + pilot_element_id;
		IconBasePilotElement pilotElementIcon = pilotElementObj.GetComponent<IconBasePilotElement>();
		if ((bool)pilotElementIcon)
		{
			pilotElementIcon.Init(pilot_element_id, pilot_element_to_set_uid);
			if ((bool)pilotElementIcon.m_objIconBtn)
			{
				EventSound.EventSound eventSound = pilotElementIcon.m_objIconBtn.GetComponent<EventSound.EventSound>();
				if ((bool)eventSound)
				{
					eventSound.enabled = false;
				}
			}
		}
		SSvPilotChipBaseData pilotChipBaseData = DataContext.GetPilotChipBaseData(pilot_element_id);
		string pilotName = ((pilotChipBaseData != null) ? pilotChipBaseData.pilot_chip_name : string.Empty);
		switch (tgt_pos)
		{
		case POS_TYPE.CURRENT_PILOT:
			m_txt_pilotname_current.text = pilotName;
			break;
		case POS_TYPE.PILOT_TO_ASSIGN:
			m_txt_pilotname_to_assign.text = pilotName;
			break;
		}
	}
}
