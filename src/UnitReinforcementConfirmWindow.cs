/*
 * A yes/no dialog that confirms a reinforcement. It shows the cost and the amount held.
 * SetCostText and SetYesAction let the caller update it after it has opened.
 */
using UnityEngine;
using System;

public class UnitReinforcementConfirmWindow : SimpleYNWindow
{
	public UILabel m_txt_money_cost;
	public UILabel m_txt_money_current;
	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="cost">必要な費用</param>
	/// <param name="current">所持している費用</param>
	/// <param name="on_click_yes">Yesボタンを押したときのイベント</param>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitWindowInfo(String cost, String current, Action on_click_yes = null, Action on_click_no = null)
	{
		m_txt_money_cost.text = cost;
		m_txt_money_current.text = current;

		// In InitWindowInfo a null callback keeps the current handler. SetYesAction below replaces
		// it, even with null.
		if (on_click_yes != null)
		{
			m_OnWindowYes = on_click_yes;
		}

		if (on_click_no != null)
		{
			m_OnWindowClose = on_click_no;
		}
	}

	public void SetCostText(string cost)
	{
		m_txt_money_cost.text = cost;
	}

	public void SetYesAction(Action on_click_yes = null)
	{
		m_OnWindowYes = on_click_yes;
	}
}
