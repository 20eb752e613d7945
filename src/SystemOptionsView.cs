/*
 * Displays the system options panel and binds its controls to stored settings. Start builds the
 * menu bar from the close and my-page actions that SystemOptionsMain sets. It also wires the
 * Twitter button and binds the story, cut-in, chat and frame-rate controls, so each change writes
 * OptionContext and saves at once. The push toggles are filled later by SystemOptionsMain through
 * the Set*Btn methods, and read back through the is*Enable properties when it builds the set
 * request. DrawBlacklist rebuilds the blacklist scroll list from a tuple list and restores the
 * scroll position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemOptionsView : MonoBehaviour
{
	#region Serialize field

	[SerializeField] private Transform topMenuParent = null;
	[SerializeField] private Transform bottomMenuParent = null;

	[SerializeField] NGUIScrollPanel m_scroll_chat_blacklist = null;

	[SerializeField] private UIEventListener m_twitterBtn = null;
	[SerializeField] private UILabel twitterLabel = null;
	[SerializeField] private UIToggle fpsHigh = null;
	[SerializeField] private UIToggle fpsLow = null;

	[SerializeField] private ToggleSwitchView m_toggle_switch_view_quest_play_stroy = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_captain_cutin = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_omegaskill_movie_cutin = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_battleshipskill_movie_cutin = null;

	[SerializeField] private ToggleSwitchView m_toggle_switch_push_ap = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_push_bp = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_push_en = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_push_mp = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_push_help = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_chat = null;
	[SerializeField] private ToggleSwitchView m_toggle_switch_push_defeat_menu = null;

	#endregion
	#region Public field

	/// <summary>
	/// Assigned by SystemOptionsMain right after instantiating the prefab, before this Start passes
	/// them to the menu bar. Reassigning them after Start does not change the delegates the menu
	/// bar already received.
	/// </summary>
	public System.Action closeAction;
	public System.Action mypageAction;

	/// <summary>
	/// Fetched in Start whether or not the Twitter button is hidden. SetTwitterBtn relies on it, so
	/// SetTwitterBtn must be called after Start.
	/// </summary>
	private NGUIWidgetSwitch twitterEnableSwitch;

	#endregion

	#region Constant

	private const string leftWinName = "panel_system_options/script_group_transformer/null_postisions/anc_right/holder_p_right/null_left_window/";
	private const string rightWinName = "panel_system_options/script_group_transformer/null_postisions/anc_right/holder_p_right/null_right_window/";
	private const string leftButtonName = "/null_switch_button/btn_spr_a/txt_left";
	private const string rightButtonName = "/null_switch_button/btn_spr_b/txt_right";

	#endregion
	#region Super method

	void Start()
	{
		MenuBarManager.CreateMenuBar(
			topMenuParent, bottomMenuParent,
			Localization.Get( "SYSTEM_OPTION_TITLE" ),
			Localization.Get( "TOP_BAR_SUB_MESSAGE_SYSTEMOPTIONS" ),
			closeAction, mypageAction, Heaven.LogActionId.SYSTEM_OPTION
		);

		// When Twitter is sealed, the button is hidden and no click handler is attached.
		if( SystemContext.TWITTER_SEALED == false )
		{
			m_twitterBtn.onClick = ( obj ) =>
			{
				Heaven.ToolLog.SetLogAction( Heaven.LogActionId.SYSTEM_OPTION_TWITTER );
				// TwitterResult receives the outcome and updates the button state and label.
				TwitterAuthorization.AuthorizationStart( TwitterResult );
			};
		}
		else
		{
			m_twitterBtn.gameObject.SetActive( false );
		}

		twitterEnableSwitch = m_twitterBtn.GetComponent<NGUIWidgetSwitch>();

		// クエスト・ストーリー再生設定
		m_toggle_switch_view_quest_play_stroy.StateForce = OptionContext.isStoryPlay;
		// The toggle is first forced to the stored value. Every later change is then written to
		// OptionContext and saved immediately, and the next local toggles follow the same pattern.
		m_toggle_switch_view_quest_play_stroy.onChangeState += ( bool state ) =>
		{
			OptionContext.isStoryPlay = state;
			SystemFunction.Save ();
		};

		// キャプテン発動演出
		m_toggle_switch_captain_cutin.StateForce = OptionContext.enableCaptainCutin;
		m_toggle_switch_captain_cutin.onChangeState += ( bool state ) =>
		{
			OptionContext.enableCaptainCutin = state;
			SystemFunction.Save ();
		};

		// オメガスキル演出
		m_toggle_switch_omegaskill_movie_cutin.StateForce = OptionContext.enableOmegaSkillMovieCutin;
		m_toggle_switch_omegaskill_movie_cutin.onChangeState += ( bool state ) =>
		{
			OptionContext.enableOmegaSkillMovieCutin = state;
			SystemFunction.Save ();
		};

		// 攻撃スキル演出
		m_toggle_switch_battleshipskill_movie_cutin.StateForce = OptionContext.enableBattleShipSkillMovieCutin;
		m_toggle_switch_battleshipskill_movie_cutin.onChangeState += ( bool state ) =>
		{
			OptionContext.enableBattleShipSkillMovieCutin = state;
			SystemFunction.Save ();
		};

		// チャット
		m_toggle_switch_chat.StateForce = OptionContext.enableChat;
		m_toggle_switch_chat.onChangeState += ( bool state ) =>
		{
			OptionContext.enableChat = state;
			SystemFunction.Save ();
		};

		// FPS
		fpsHigh.value = OptionContext.HighFps;
		// The two toggles act as a pair, showing the stored frame rate as one choice.
		fpsLow.value = !OptionContext.HighFps;

		// Each handler acts only when its own toggle is now on, so a toggle being switched off
		// changes nothing. High sets 60 fps, low sets 30, and the choice is saved.
		EventDelegate.Add( fpsHigh.onChange, delegate()
			{
				if( fpsHigh.value == true )
				{
					OptionContext.HighFps = true;
					Application.targetFrameRate = 60;
					SystemFunction.Save();
				}
			}
		);

		EventDelegate.Add( fpsLow.onChange, delegate()
			{
				if( fpsLow.value == true )
				{
					OptionContext.HighFps = false;
					Application.targetFrameRate = 30;
					SystemFunction.Save();
				}
			}
		);
	}

	#endregion

	/// <summary>
	/// Returns 1 when the AP push toggle is on, and 0 when it is off or not assigned. The other
	/// is*Enable properties follow the same rule and supply the 0/1 values that MakeOptionParam
	/// sends.
	/// </summary>
	public int isApEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_ap != null ) 
			{ 
				return m_toggle_switch_push_ap.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isBpEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_bp != null ) 
			{ 
				return m_toggle_switch_push_bp.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isEnEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_en != null ) 
			{ 
				return m_toggle_switch_push_en.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isMpEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_mp != null ) 
			{ 
				return m_toggle_switch_push_mp.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isHelpEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_help != null ) 
			{ 
				return m_toggle_switch_push_help.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isChatEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_chat != null ) 
			{ 
				return m_toggle_switch_chat.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	public int isDefeatEnable
	{ 
		get 
		{ 
			if( m_toggle_switch_push_defeat_menu != null ) 
			{ 
				return m_toggle_switch_push_defeat_menu.State ? 1 : 0;
			} 
			return 0; 
		}
	}

	/// <summary>
	/// Sets the AP push toggle from the server value, where any non-zero value means on, then
	/// attaches a handler. Turning the toggle off calls OptionOff before UpdateOption; turning it
	/// on calls only UpdateOption. SetBpBtn, SetEnBtn, SetMpBtn and SetDefeatBtn do the same for
	/// their own keys.
	/// </summary>
	public void SetApBtn(int isEnable)
	{
		if( m_toggle_switch_push_ap != null )
		{
			m_toggle_switch_push_ap.StateForce = ( isEnable != 0 );
			m_toggle_switch_push_ap.onChangeState += ( bool state ) =>
	        {
				if( state == false )
				{
					LocalPushManager.OptionOff( LocalPushManager.PUSH_KEY.PUSH_AP_FULL_RECOVER );
				}

				LocalPushManager.UpdateOption( LocalPushManager.PUSH_KEY.PUSH_AP_FULL_RECOVER, state );
	        };
		}
	}

	public void SetBpBtn(int isEnable)
	{
		if( m_toggle_switch_push_bp != null )
		{
			m_toggle_switch_push_bp.StateForce = ( isEnable != 0 );
			m_toggle_switch_push_bp.onChangeState += ( bool state ) =>
	        {
				if( state == false )
				{
					LocalPushManager.OptionOff( LocalPushManager.PUSH_KEY.PUSH_BP_FULL_RECOVER );
				}

				LocalPushManager.UpdateOption( LocalPushManager.PUSH_KEY.PUSH_BP_FULL_RECOVER, state );
	        };
		}
	}

	public void SetEnBtn(int isEnable)
	{
		if( m_toggle_switch_push_en != null )
		{
			m_toggle_switch_push_en.StateForce = ( isEnable != 0 );
			m_toggle_switch_push_en.onChangeState += ( bool state ) =>
	        {
				if( state == false )
				{
					LocalPushManager.OptionOff( LocalPushManager.PUSH_KEY.PUSH_EN_FULL_RECOVER );
				}

				LocalPushManager.UpdateOption( LocalPushManager.PUSH_KEY.PUSH_EN_FULL_RECOVER, state );
	        };
		}
	}

	public void SetMpBtn(int isEnable)
	{
		if( m_toggle_switch_push_mp != null )
		{
			m_toggle_switch_push_mp.StateForce = ( isEnable != 0 );
			m_toggle_switch_push_mp.onChangeState += ( bool state ) =>
	        {
				if( state == false )
				{
					LocalPushManager.OptionOff( LocalPushManager.PUSH_KEY.PUSH_MP_FULL_RECOVER );
				}

				LocalPushManager.UpdateOption( LocalPushManager.PUSH_KEY.PUSH_MP_FULL_RECOVER, state );
	        };
		}
	}

	/// <summary>
	/// Only sets the state; unlike the other push setters, it attaches no local push handler.
	/// </summary>
	public void SetHelpBtn(int isEnable)
	{
		if( m_toggle_switch_push_help != null )
		{
			m_toggle_switch_push_help.StateForce = ( isEnable != 0 );
		}
	}

	/// <summary>
	/// Takes a bool fed from OptionContext.enableChat rather than from the server option list.
	/// </summary>
	public void SetChatBtn( bool isEnable )
	{
		if( m_toggle_switch_chat != null )
		{
			m_toggle_switch_chat.StateForce = isEnable;
		}
	}

	public void SetDefeatBtn(int isEnable)
	{
		if( m_toggle_switch_push_defeat_menu != null )
		{
			m_toggle_switch_push_defeat_menu.StateForce = ( isEnable != 0 );
			m_toggle_switch_push_defeat_menu.onChangeState += ( bool state ) =>
	        {
				if( state == false )
				{
					LocalPushManager.OptionOff( LocalPushManager.PUSH_KEY.PUSH_GEKITAI_RECOVER );
				}

				LocalPushManager.UpdateOption( LocalPushManager.PUSH_KEY.PUSH_GEKITAI_RECOVER, state );
	        };
		}
	}

	/// <summary>
	/// Saves the current scroll position and clears the items. For a non-empty list, the scroll
	/// panel then loads Count rows, calls ReplaceDelegate with the row index in next so it draws
	/// black_list[next], and finally scrolls back to the saved position. A null or empty list
	/// leaves the panel cleared, with no scroll restore.
	/// </summary>
	public void DrawBlacklist(List<Tuple<int, SSvCard, string, int, long>> black_list, System.Action<int, string> on_click )
	{
		if( m_scroll_chat_blacklist != null )
		{
			Vector3 scroll_posi = m_scroll_chat_blacklist.GetScrollPosi();

			m_scroll_chat_blacklist.ClearItem();

			if (black_list != null && black_list.Count > 0)
			{
				m_scroll_chat_blacklist.ReplaceDelegate = ( int prev, int next, GameObject go ) =>
				{
					ChatBlacklistItemView view = go.GetComponent<ChatBlacklistItemView>();
					if (view != null)
					{
						view.Draw(black_list[next].Item1, black_list[next].Item2, black_list[next].Item3, black_list[next].Item4, black_list[next].Item5, on_click);
					}
				};

				m_scroll_chat_blacklist.StartLoad(black_list.Count);

				m_scroll_chat_blacklist.MoveRelative(scroll_posi);
			}
		}
	}

	/// <summary>
	/// True makes the button active and shows the not-authenticated label. False deactivates it and
	/// shows the authenticated label.
	/// </summary>
	public void SetTwitterBtn(bool isEnable)
	{
		twitterEnableSwitch.SetActive(isEnable, false);

		if (isEnable)
		{
			twitterLabel.text = Localization.Get("TWITTER_NO_AUTHENTICATION");
		}
		else
		{
			twitterLabel.text = Localization.Get("TWITTER_AUTHENTICATION");
		}
	}

	/// <summary>
	/// A successful authorization disables the button; a failed one leaves it enabled.
	/// </summary>
	private void TwitterResult( bool succes )
	{
		SetTwitterBtn( !succes );
	}
}
