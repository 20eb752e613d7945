/*
 * A yes/no dialog that asks before resetting the reinforcement bonus. It shows the cost and the
 * amount held. When a reset is not possible, it turns the cost red and disables the Yes button and
 * greys it out.
 */
using UnityEngine;
using System;

public class UnitReinforceFullBonusResetConfirmWindow : SimpleYNWindow
{
	public UILabel m_txt_money_cost;
	public UILabel m_txt_money_current;
	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="cost">必要な費用</param>
	/// <param name="current">所持している費用</param>
	/// <param name="isResetPossible">リセット可能か</param>
	/// <param name="on_click_yes">Yesボタンを押したときのイベント</param>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitWindowInfo(String cost, String current, bool isResetPossible, Action on_click_yes = null, Action on_click_no = null)
	{
		m_txt_money_cost.text = cost;
		m_txt_money_current.text = current;

		// A null callback leaves the handler the window already had instead of clearing it.
		if (on_click_yes != null)
		{
			m_OnWindowYes = on_click_yes;
		}

		if (on_click_no != null)
		{
			m_OnWindowClose = on_click_no;
		}

		if (!isResetPossible)
		{
			// The cost keeps its original text, wrapped in NGUI red colour markup.
			m_txt_money_cost.text = "[FF0000]" + cost + "[-]";
			// Both the collider and the UIButton are turned off, so the button neither gets
			// touches nor changes its look on hover or press.
			m_BtnYes.gameObject.GetComponent<BoxCollider>().enabled = false;
			m_BtnYes.gameObject.GetComponent<UIButton>().enabled    = false;
			
			m_BtnYes.gameObject.GetComponent<UISprite>().color = Color.gray;
			// Expects children named "spr_btn_green_frame" and "txt_btn_green" under the Yes
			// button.
			m_BtnYes.transform.Find("spr_btn_green_frame").GetComponent<UISprite>().color = Color.gray;
			m_BtnYes.transform.Find("txt_btn_green").GetComponent<UILabel>().color = Color.gray;
		}
	}

	public void SetCostText(string cost)
	{
		m_txt_money_cost.text = cost;
	}

	/// <summary>
	/// Unlike InitWindowInfo, this replaces the handler even with null, which clears it.
	/// </summary>
	public void SetYesAction(Action on_click_yes = null)
	{
		m_OnWindowYes = on_click_yes;
	}
}
