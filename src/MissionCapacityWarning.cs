/*
 * Opens a capacity warning dialog for units or parts from a shared prefab. Open picks the message
 * and creates the dialog through CommonDialog, with every button using the BUTTON_OK sound. It
 * then repositions the buttons and fills in the title and count for the chosen type.
 */
using UnityEngine;
using System;

public class MissionCapacityWarning : CommonDialog
{
	#region Constants

	private const string Group = "mission_capacity_warning";
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/LimitExtension/Prefab/panel_card_capacity_warning.prefab";

	#endregion
	
	#region UI Parts

	[SerializeField] private UILabel title;
	[SerializeField] private UILabel cardNum;

	#endregion
	
	#region Properties

	public string Title { set { this.title.text = value; } }

	#endregion
	
	public static MissionCapacityWarning Open( BUTTON_TYPE btnType
										, Action sellBtnAction, Action extensionAction, Action syntheticBtnAction = null)
	{
		string title = (btnType == BUTTON_TYPE.UNIT) ? Localization.Get("QUEST_SELECT_CARD_CAPACITY_WARNING_WIN_MESSAGE") : Localization.Get("QUEST_SELECT_PARTS_CAPACITY_WARNING_WIN_MESSAGE");

		// Actions follow the same order as their button label keys: centre for sell, right for
		// extension, left for synthetic.
		MissionCapacityWarning win = CommonDialog.ShowOKDialogBase(
					  WinPrefabPath
					, null
					, title
					, Localization.Get("QUEST_SELECT_CAPACITY_WARNING_WIN_BUTTON_CENTER")
					, sellBtnAction
					, Localization.Get("QUEST_SELECT_CAPACITY_WARNING_WIN_BUTTON_RIGHT")
					, extensionAction
					, Localization.Get("QUEST_SELECT_CAPACITY_WARNING_WIN_BUTTON_LEFT")
					, syntheticBtnAction
					, null
					, null
					, new CommonDialogSE{
						left = SECommonDef.BUTTON_OK
						, center = SECommonDef.BUTTON_OK
						, right = SECommonDef.BUTTON_OK
					}
					, false
					, true
					).GetComponent<MissionCapacityWarning>();

		switch(btnType)
		{
		// Units keep all three buttons in one row, 266 apart, and show the current card count
		// against the maximum, for example "120/200".
		case BUTTON_TYPE.UNIT:
			win.m_buttonLeftEvent.transform.localPosition	= new Vector3(-266, -152, 0);
			win.m_buttonCenterEvent.transform.localPosition = new Vector3(0, -152, 0);
			win.m_buttonRightEvent.transform.localPosition	= new Vector3(266, -152, 0);
			win.Title = Localization.Get("QUEST_SELECT_CARD_CAPACITY_WARNING_WIN_TITLE");
			win.cardNum.text = string.Format("{0}/{1}", UserInfo.Inst.CardNum, UserInfo.Inst.CardMax);
			break;

		// Parts hide the left button and place the other two 300 apart around the centre.
		case BUTTON_TYPE.PARTS:
			win.m_buttonLeftEvent.gameObject.SetActive(false);
			win.m_buttonCenterEvent.transform.localPosition = new Vector3(-150, -152, 0);
			win.m_buttonRightEvent.transform.localPosition = new Vector3(150, -152, 0);
			win.Title = Localization.Get("QUEST_SELECT_PARTS_CAPACITY_WARNING_WIN_TITLE");
			win.cardNum.text = string.Format("{0}/{1}", UserInfo.Inst.PartsNum, UserInfo.Inst.PartsMax);
			break;
		}

		// For both types, the right button is switched off when CardMax equals 3000.
		win.m_buttonRightEvent.GetComponent<NGUIWidgetSwitch>().SetActive(UserInfo.Inst.CardMax != 3000, false);

		return win;
	}

	public enum BUTTON_TYPE
	{
		UNIT,
		PARTS
	}
}
