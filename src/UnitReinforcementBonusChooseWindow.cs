/*
 * An OK window that lists the candidate bonuses for a reinforced card. InitWindowInfo clears
 * earlier state and fills in the unit's icon, names and level. It keeps the callbacks and the
 * bonus list only when the unit's base data is found. It then shows one button per bonus and hides
 * the rest. Pressing a bonus opens the confirmation dialog in the reinforcement UI group and then
 * closes this window. Confirming there reports the bonus id through the choose callback.
 * Cancelling runs the reopen callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UnitReinforcementBonusChooseWindow : SimpleOKWindow
{
	public IconBaseV2       m_icon_unit;
	public List<UIEventListener> m_btn_bonus_item;
	public List<UILabel> m_txt_bonus_name;
	public UILabel			m_txt_name_unit;
	public UILabel			m_txt_name_pilot;
	public UILabel			m_txt_name_weapon;
	public UILabel			m_txt_lv;

	private Action m_action_open_choose_window;
	private Action<int> m_action_choose_req;
	private List<int> m_bonus_list;

	const string							m_groupName = "unit_reinforcement";
	const string							m_WindowConfirmBonusFile = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_bonus_confirmation.prefab";

	protected override void Start()
	{
		base.Start();
		// Allows this window to be closed, which OpenConfirmBonusWindow relies on when it calls
		// OnClosePressed.
		this.isClosePermission = true;
	}

	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="current_card">強化対象のカード</param>
	/// <param name="bonus_list">強化ボーナス候補</param>
	/// <param name="action_open_choose_window">選択ウィンドウを開き直すときのイベント</param>
	/// <param name="action_choose_req">ボーナスが決定されたときのイベント</param>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitWindowInfo(SSvCard current_card, List<int> bonus_list, Action action_open_choose_window = null, Action<int> action_choose_req = null, Action on_click_no = null)
	{
		// Cleared first so callbacks and bonuses from an earlier call cannot carry over when the
		// card or its base data is missing.
		m_bonus_list = null;
		m_action_open_choose_window = null;
		m_action_choose_req = null;

		//ユニット情報
		if (current_card != null)
		{
			// カードからユニットの情報取ります
			if (current_card.bid > 0)
			{
				SSvUnitBaseData  unit_data= DataContext.GetUnitBaseData(current_card.bid);
				if (unit_data != null)
				{
					m_icon_unit.Init(current_card.bid, -1, current_card.uniq_id, current_card.limit , 0, false, current_card.p_chip_bid ,-1, false, 0, 0, false, null);

					m_txt_name_unit.text = unit_data.m_name;

					m_txt_name_pilot.text = unit_data.p_name;

					m_txt_name_weapon.text = unit_data.w_name;

					m_txt_lv.text = current_card.lv.ToString();

					if (action_open_choose_window != null)
					{
						m_action_open_choose_window = action_open_choose_window;
					}

					if (action_choose_req != null)
					{
						m_action_choose_req = action_choose_req;
					}

					if (on_click_no != null)
					{
						m_OnWindowClose = on_click_no;
					}

					m_bonus_list = bonus_list;
				}
			}

			// The list stays null unless the base data was found. In that case the buttons are
			// left as an earlier call set them.
			if (m_bonus_list != null && 
				m_bonus_list.Count > 0)
			{			
				GameObject target = null;

				// Goes through the buttons, not the bonuses, so bonuses past the button count are
				// not shown. For example, with 3 buttons and 2 bonuses, buttons 0 and 1 show names
				// and button 2 is hidden with no handler. m_txt_bonus_name needs at least as many
				// entries as there are buttons.
				for (int i=0; i < m_btn_bonus_item.Count; i++)
				{
					if (i < m_bonus_list.Count)
					{
						m_btn_bonus_item[i].gameObject.SetActive(true);

						SSvRemodelBonusBaseData bonus_data = DataContext.GetRemodelBonusBaseData(m_bonus_list[i]);
						if (bonus_data != null)
						{
							m_txt_bonus_name[i].text = bonus_data.name;
						}
						else
						{
							m_txt_bonus_name[i].text = String.Empty;
						}

						target = m_btn_bonus_item[i].gameObject;
						// Stores the slot index on the button object. The handler reads it back
						// from the clicked button instead of capturing the loop variable i, which
						// would hold the final loop value by the time of the click.
						ObjectParameterMemorizer.SetMemo(ref target, i);

						m_btn_bonus_item[i].onClick = delegate(GameObject btn)
						{
							// Reads m_bonus_list when the button is clicked, not when it is set
							// up.
							OpenConfirmBonusWindow(m_bonus_list[ObjectParameterMemorizer.GetMemo(btn)]);
						};
					}
					else
					{
						m_txt_bonus_name[i].text = String.Empty;
						m_btn_bonus_item[i].gameObject.SetActive(false);
						m_btn_bonus_item[i].onClick = null;
					}
				}
			}
		}
	}

	private void OpenConfirmBonusWindow(int bonus_id)
	{
		// Opening the dialog between BeginGroup and EndGroup puts it in the reinforcement group.
		UIManager.BeginGroup(m_groupName);

		//ボーナス確認ウィンドウのオープン
		GameObject popup = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_WindowConfirmBonusFile));
		if (popup != null)
		{
			UnitReinforcementBonusConfirmWindow window = popup.GetComponent<UnitReinforcementBonusConfirmWindow>();
			if (window != null)
			{
				// Yes passes this bonus id to the choose callback. No runs the reopen callback, so
				// the player can come back to this list.
				window.InitWindowInfo( bonus_id, delegate()
				{
					// 決定が押されたら強化対象、ボーナス候補双方に通知
					if (m_action_choose_req != null)
					{
						m_action_choose_req(bonus_id);
					}
				}, m_action_open_choose_window);
			}
		}
		
		UIManager.EndGroup();

		// This window closes right after the dialog opens, so only the dialog stays on screen.
		OnClosePressed( null );	
	}
}
