/*
 * Shows a reward dialog listing helpers and the friend coins they earned, reusing one static
 * instance. ShowOKDialog creates the prefab only when no instance exists, fills every label, and
 * hooks the OK button to OnClosed. OnClosed runs the stored callback and then hands the dialog to
 * UIManager for removal. OnDestroy clears the instance, so the next call builds a new dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginHelperWindow : MonoBehaviour
{
	/// <summary>
	/// Shared by all calls; reset to null in OnDestroy.
	/// </summary>
	private static LoginHelperWindow m_instance = null;

	private Action m_onClose;

	public UILabel m_title;
	
	public UILabel m_subtitle;
	
	public List<UILabel> m_helper_names;
	
	public UILabel m_count;

	public UILabel m_count_label;

	public UILabel m_count_mark;

	public UILabel m_friend_coin;

	public UILabel m_friend_coin_label;

	public UILabel m_friend_coin_mark;

	public UILabel m_friend_coin_owned_old;

	public UILabel m_friend_coin_owned_new;

	public UIEventListener m_btn_ok;

	private void Awake()
	{
		StaticManager.Push(this.gameObject);
	}

	private void OnDestroy()
	{
		StaticManager.Pop(this.gameObject);
		m_instance = null;
	}

	public static LoginHelperWindow ShowOKDialog(List<string> helper, int count, int friend_coin, Action onClosed = null)
	{
		// With no helpers the dialog is skipped, but the callback still runs at once so the
		// caller's flow continues.
		if (count < 1)
		{
			if (onClosed != null)
			{
				onClosed();
			}
			return null;
		}
		if (m_instance == null)
		{
			GameObject obj = UIManager.InstantiateDialog("Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_helper_reward.prefab");
			m_instance = obj.GetComponent<LoginHelperWindow>();
		}
		if (m_instance != null)
		{
			// タイトルテキスト設定
			m_instance.m_title.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_TITLE");

			// サブタイトルテキスト設定
			m_instance.m_subtitle.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_SUBTITLE");

			// 助っ人人数テキスト設定
			m_instance.m_count_label.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_COUNT");
			m_instance.m_count_mark.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_COUNT_MARK");

			// フレンドコンテニュー変動値テキスト設定
			m_instance.m_friend_coin_label.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_FRIEND_COIN");
			m_instance.m_friend_coin_mark.text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_FRIEND_COIN_MARK");

			m_instance.m_count.text = count.ToString();

			m_instance.m_friend_coin.text = friend_coin.ToString();
			// The earlier balance is derived from the current one, e.g. Dp 50 and friend_coin 10
			// show 40 then 50.
			m_instance.m_friend_coin_owned_old.text = (UserInfo.Inst.Dp - friend_coin).ToString();
			m_instance.m_friend_coin_owned_new.text = UserInfo.Inst.Dp.ToString();

			// 助っ人名テキスト設定
			int cnt = 0;
			for (int i = 0; i < helper.Count; ++i)
			{
				// Fills at most as many slots as there are labels and as count allows; empty names
				// get the default text.
				if (cnt < m_instance.m_helper_names.Count && cnt < count)
				{
					if (helper[i].Length > 0)
					{
						m_instance.m_helper_names[cnt].text = helper[i];
					}
					else
					{
						m_instance.m_helper_names[cnt].text = Localization.Get("LOGIN_MYPAGE_MSG_HELPER_NAME_DEFAULT");
					}
					cnt++;
				}
			}

			// 表示できなかった分があれば最後に と他X名　を表記する
			if (helper.Count > m_instance.m_helper_names.Count)
			{
				m_instance.m_helper_names[m_instance.m_helper_names.Count - 1].text = Localization.Get("LOGIN_MYPAGE_MSG_HELP_REWARD_AND_SO_ON");
			}

			// OKボタン設定
			m_instance.m_onClose = onClosed;
			m_instance.m_btn_ok.onClick += m_instance.OnClosed;
		}
		else
		{
			// 確認ダイアログ呼び出しに失敗
		}

		return m_instance;
	}

	private void SendMessageBack()
	{
		OnClosed(null);
	}

	private void OnClosed(GameObject window_obj = null)
	{
		if (m_onClose != null)
		{
			m_onClose();
		}

		if (m_instance != null)
		{
			UIManager.RemoveUIObject(m_instance.gameObject);
		}
	}
}
