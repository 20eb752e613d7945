/*
 * A yes/no dialog that shows the name of one reinforcement bonus. The label and both handlers are
 * set only for a positive id that has master data; otherwise the window keeps its prefab state.
 */
using UnityEngine;
using System;

public class UnitReinforcementBonusConfirmWindow : SimpleYNWindow
{
	public UILabel m_txt_bonus_name;

	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="bonus_id">強化ボーナスID</param>
	/// <param name="on_click_yes">Yesボタンを押したときのイベント</param>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitWindowInfo(int bonus_id, Action on_click_yes = null, Action on_click_no = null)
	{
		if (bonus_id > 0)
		{
			SSvRemodelBonusBaseData bonus_data = DataContext.GetRemodelBonusBaseData(bonus_id);
			if (bonus_data != null)
			{
				m_txt_bonus_name.text = bonus_data.name;

				// Wrapped in a delegate so a null on_click_yes still gives a Yes handler that does
				// nothing.
				m_OnWindowYes = delegate()
				{
					if (on_click_yes != null)
					{
						on_click_yes();
					}
				};

				if (on_click_no != null)
				{
					m_OnWindowClose = on_click_no;
				}
			}
		}
	}
}
