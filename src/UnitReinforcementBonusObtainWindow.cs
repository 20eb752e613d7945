/*
 * An OK window announcing a bonus that was obtained, or a bonus reset when InitResetWindowInfo is
 * used. That method leaves the label as the prefab defines it.
 */
using UnityEngine;
using System;

public class UnitReinforcementBonusObtainWindow : SimpleOKWindow
{
	public UILabel m_txt_bonus_name;

	protected override void Start()
	{
		base.Start();
		// Lets the window close when its button is pressed.
		this.isClosePermission = true;
	}

	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="bonus_name">獲得したボーナス名</param>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitWindowInfo(String bonus_name, Action on_click_no = null)
	{
		m_txt_bonus_name.text = bonus_name;

		// A null callback keeps the window's existing close handler.
		if (on_click_no != null)
		{
			m_OnWindowClose = on_click_no;
		}
	}

	/// <summary>
	/// ウィンドウ情報の構築
	/// </summary>
	/// <param name="on_click_no">Noボタンを押したときのイベント</param>
	public void InitResetWindowInfo(Action on_click_no = null)
	{
		if (on_click_no != null)
		{
			m_OnWindowClose = on_click_no;
		}
	}
}
