/*
 * Runs the system options screen as a frame-driven state machine: Start hands Init to m_proc, and
 * Update runs whichever step m_proc.Func currently holds, each step swapping in the next one. The
 * steps load the panel prefab, wait for the option fetch response, fill the view from it and slide
 * the windows in, then idle until the close or my-page action fires. Either action sends the
 * current push settings to the server. On success the windows slide out, and a wait step changes
 * scene once the transformer stops moving. m_view, m_trans_controller and m_response are set by
 * the early steps and read by the later ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SystemOptionsMain : SingletonBase<SystemOptionsMain>
{
	#region Constant

	private const string m_groupName = "system_options";
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/SystemOptions/Prefab/";
	private const string m_prefabFile = "panel_system_options.prefab";
	private const string m_prefabRootName = "panel_system_options/";

	private const string m_ScrRootTransformer = "script_group_transformer";

	#endregion

	#region Variable

	/// <summary>
	/// Holds the current step. Update calls m_proc.Execute every frame, so a step method runs again
	/// each frame until it replaces m_proc.Func, and setting Func to null ends the sequence.
	/// </summary>
	private Procedure m_proc = new Procedure();

	private GameOptionConnector m_UpdateConnector = new GameOptionConnector();
	private ObjectGroupTransformer m_trans_controller;

	/// <summary>
	/// Set true only by SendCompleteConnect. WaitFadeIn polls it and does not advance until it is
	/// raised, even when the fetch produced no response.
	/// </summary>
	private bool m_responseFlag; // 処理中フラグ
	private GameOptionGetResponse m_response;
	private SystemOptionsView m_view;
	/// <summary>
	/// Stored by RequestSetOptions and run by OnResponseOptionSet after a successful set request,
	/// where it chooses which fade-out wait step comes next.
	/// </summary>
	private System.Action m_on_set_req_success;
	private bool twitterAuthenticated;

	/// <summary>
	/// Kept so that ShowBlackListDelConfirmWindow removes entries from the same list the view draws
	/// from.
	/// </summary>
	private List<Tuple<int, SSvCard, string, int, long>> m_blacklist = null;

	#endregion

	#region Super method

	void Start()
	{
		m_proc.Func = Init;
	}

	void Update()
	{
		m_proc.Execute();
	}

	void OnGUI()
	{
	}

	#endregion

	#region Button method

	private void SendMessageBack()
	{
		Heaven.ToolLog.SetLogAction (Heaven.LogActionId.SYSOPTION_MESSAGE_BACK);
		BackAction ();
	}

	/// <summary>
	/// Used by both the close action and SendMessageBack: plays the OK sound, then starts the
	/// save-and-leave request.
	/// </summary>
	private void BackAction()
	{
		SeManager.PlaySE (SECommonDef.BUTTON_OK, false);
		ReqBackScene ();
	}

	private void ReqBackScene()
	{
		// 通信を始める
		RequestSetOptions (
			() => {
				m_proc.Func = WaitFadeOutBackScene;
			}
		);
	}

	private void SendMessageMyPage ()
	{
		// 通信を始める
		RequestSetOptions (
			() => {
				m_proc.Func = WaitFadeOutMyPage;
			}
		);
	}

	#endregion

	#region Callback method

	protected override void OnSingletonAwake()
	{
		twitterAuthenticated = false;
	}

	/// <summary>
	/// Aborts a request still in flight, then clears the UI group that WaitAssetLoad built under
	/// m_groupName.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		if( m_UpdateConnector != null && m_UpdateConnector.IsConnecting )
		{
			m_UpdateConnector.Abort();
		}

		UIManager.ClearGroup( m_groupName );
	}

	private void SendCompleteFadein() {  }

	/// <summary>
	/// An auth_flg of 1 marks Twitter as authorized. A null response leaves twitterAuthenticated at
	/// its awake value of false, but the flag is still raised so WaitFadeIn can move on.
	/// </summary>
	private void SendCompleteConnect()
	{
		m_response = ConnectManager.Response<GameOptionGetResponse>();
		if (m_response != null) {
			twitterAuthenticated = (m_response.auth_flg == 1);
		}

		m_responseFlag = true;
	}

	private void SendCompleteAssetBundle()
	{}

	private void SendCompleteFadeout()
	{ }

	#endregion
	
	#region Private method

	private void Unload()
	{}

	private void SetBtnState(bool state)
	{
	}

	void Init()
	{
		Heaven.ToolLog.SetLogAction(Heaven.LogActionId.SYSOPTION_BEGIN);
		m_proc.Func = WaitAssetLoad;
	}

	/// <summary>
	/// アセットの読み込み待ち
	/// </summary>
	void WaitAssetLoad()
	{
		// Polls each frame until the asset bundle manager is done. The panel is instantiated
		// between BeginGroup and EndGroup so OnSingletonDestroy can clear it by group name.
		if( AssetBundleManager.IsDone )
		{
			UIManager.BeginGroup( m_groupName );

			GameObject main = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load (m_path + m_prefabFile) );
			m_view = main.GetComponent<SystemOptionsView>();

			// The view's close and my-page buttons both lead into RequestSetOptions, so leaving by
			// either path saves the push settings first.
			m_view.closeAction = () =>
			{
				BackAction ();
			};

			m_view.mypageAction = () =>
			{
				SendMessageMyPage ();
			};

			UIManager.EndGroup();

			//　パーツ起動用オブジェクトを取得
			m_trans_controller = UIManager.GetUIObject (m_prefabRootName + m_ScrRootTransformer).GetComponent<ObjectGroupTransformer>();


			SetBtnState (false);

			// 次へ
			m_proc.Func = WaitFadeIn;
		}
	}

	/// <summary>
	/// フェードイン待ち
	/// </summary>
	void WaitFadeIn()
	{
		// Waits for the fetch response. The view is filled only when both the response and the
		// view exist, but the windows slide in and the idle step starts either way.
		if (m_responseFlag)
		{
			SetBtnState (true);

			if (m_response != null && m_view != null)
			{
				m_view.SetTwitterBtn(!twitterAuthenticated);
				m_view.SetChatBtn( OptionContext.enableChat );

				if( m_response.param_array != null )
				{
					foreach( SSvOptionList list in m_response.param_array )
					{
						if (list != null)
						{
							// Each server key maps to one push toggle. Keys not listed here are
							// ignored, and a repeated key sets the same toggle again.
							switch( list.key )
							{
								case "PUSH_AP_FULL_RECOVER" :
										m_view.SetApBtn(list.val);
										break;
								case "PUSH_BP_FULL_RECOVER" :
										m_view.SetBpBtn(list.val);
										break;
								case "PUSH_FRIEND_REQUEST" :
										m_view.SetHelpBtn(list.val);
										break;
								case "PUSH_EN_FULL_RECOVER" :
										m_view.SetEnBtn(list.val);
										break;
								case "PUSH_MP_FULL_RECOVER" :
										m_view.SetMpBtn(list.val);
										break;
								case "PUSH_GEKITAI_RECOVER" :
										m_view.SetDefeatBtn(list.val);
										break;
							}
						}
					}
				}

				// Builds a seven-entry list with ids 1 to 7 and no card, keeps it in m_blacklist,
				// and has the view draw it with the delete dialog as each row's click handler.
				List<Tuple<int, SSvCard, string, int, long>> black_list = new List<Tuple<int, SSvCard, string, int, long>> ();
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (1, null, "サーバー待ちa", 1, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (2, null, "サーバー待ちb", 2, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (3, null, "サーバー待ちc", 3, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (4, null, "サーバー待ちd", 4, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (5, null, "サーバー待ちe", 5, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (6, null, "サーバー待ちf", 6, 0));
				black_list.Add (new Tuple<int, SSvCard, string, int, long> (7, null, "サーバー待ちg", 7, 0));
				m_blacklist = black_list;
				m_view.DrawBlacklist( m_blacklist, ShowBlackListDelConfirmWindow );
			}

			MoveWindowIn(true);
			m_proc.Func = WaitWindowExec;
		}
	}

	/// <summary>
	/// Asks before removing user_id from the blacklist. The red button, labelled from the NO key,
	/// only closes the dialog. The blue YES button closes it, shows a report dialog, removes the
	/// first entry whose Item1 equals user_id, and redraws from the updated list. An id that is not
	/// in the list removes nothing but still triggers a redraw.
	/// </summary>
	void ShowBlackListDelConfirmWindow(int user_id, string user_name)
	{
		string title = Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_CONFIRM_WINDOW_TITLE");

		string description = Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_CONFIRM_WINDOW_MSG");
		// Every [name] placeholder in the localized message is replaced by user_name.
		description = description.Replace ("[name]", user_name);

		string ok_label = Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_CONFIRM_WINDOW_BTN_NO");

		CommonDialog.ShowYesNo(
			title, description,
			ButtonColor.Red, ok_label,
			() => {
				CommonDialog.ClosePeekDialog(false);
			},
			ButtonColor.Blue, Localization.Get("OPTION_CHAT_BLACKLIST_DEL_CONFIRM_WINDOW_BTN_YES"),
			() => {
				CommonDialog.ClosePeekDialog(false);
				CommonDialog.ShowOKDialog(
					Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_REPORT_WINDOW_TITLE"),
					Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_REPORT_WINDOW_MSG"),
					Localization.Get ("OPTION_CHAT_BLACKLIST_DEL_REPORT_WINDOW_BTN_OK"),
					null, () => { CommonDialog.ClosePeekDialog(false); }, null, false);

				if (m_view != null) {
					if (m_blacklist != null) {
						for (int i = 0; i < m_blacklist.Count; i++ ) {
							if (m_blacklist [i] != null && m_blacklist [i].Item1 == user_id) {
								m_blacklist.RemoveAt (i);
								break;
							}
						}
					}

					m_view.DrawBlacklist (m_blacklist, ShowBlackListDelConfirmWindow);
				}
			},
			() => { }
		);
	}

	/// <summary>
	/// Idle step; nothing advances until a button starts RequestSetOptions.
	/// </summary>
	void WaitWindowExec()
	{
	}

	/// <summary>
	/// シーンに戻る処理
	/// </summary>
	void WaitFadeOutBackScene()
	{
		// Scene change fires on the first frame IsAnyObjMoving_cb returns false after
		// MoveWindowOut, and clearing Func stops this check from repeating.
		if( m_trans_controller != null &&
			!m_trans_controller.IsAnyObjMoving_cb() )
		{
			SceneManager.BackScene ();
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// マイページに戻る処理
	/// </summary>
	void WaitFadeOutMyPage()
	{
		// Same as WaitFadeOutBackScene but returns to the my page scene. With a null transformer
		// the condition never passes and this step stays current.
		if( m_trans_controller != null &&
			!m_trans_controller.IsAnyObjMoving_cb() )
		{
			SceneManager.ReturnToScene( SceneManager.SceneList.MyPage, SceneManager.Type.Object, true );
			m_proc.Func = null;
		}
	}

	/// <summary>
	/// Encodes seven push settings as id,value pairs joined by colons, where id is the PUSH_SETTING
	/// enum value and value is the view's 1 or 0. The slow attack entry is always 0. With AP on and
	/// BP off, the string begins with the AP id followed by ",1:", then the BP id followed by ",0".
	/// Requires m_view to be set.
	/// </summary>
	private string MakeOptionParam()
	{
		string result = string.Empty;

		result = ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_AP).ToString() + "," + m_view.isApEnable;
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_BP).ToString() + "," + m_view.isBpEnable;
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_FRIEND).ToString() + "," + m_view.isHelpEnable;
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_SLOW_ATTACK).ToString() + ",0";
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_EN).ToString() + "," + m_view.isEnEnable;
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_MP).ToString() + "," + m_view.isMpEnable;
		result = result + ":" + ((int)SystemOptionsManager.PUSH_SETTING.PUSH_SET_DEFEAT).ToString() + "," + m_view.isDefeatEnable;

		return result;
	}

	/// <summary>
	/// Sends the set request only while neither fade-out wait step is current, so a tap after a
	/// successful save neither sends again nor replaces the pending callback.
	/// </summary>
	private void RequestSetOptions( System.Action on_success )
	{
		bool isEnd = false;
		if (isEnd != true)
		{
			if (m_proc != null &&
				m_proc.Func != WaitFadeOutBackScene &&
				m_proc.Func != WaitFadeOutMyPage)
			{
				m_on_set_req_success = on_success;

				m_UpdateConnector.RequestGameOptionSet (MakeOptionParam (), OnResponseOptionSet);
			}
		}
	}

	void Process() {}

	void Error() {}

	/// <summary>
	/// With is_reset_pos true, the parts first snap to their default positions and then animate to
	/// their targets. False animates them from wherever they currently are.
	/// </summary>
	void MoveWindowIn( bool is_reset_pos )
	{
		if( m_trans_controller != null )
		{
			if( is_reset_pos == true)
			{
				m_trans_controller.SetAllPosToDefault_cb();
			}
			m_trans_controller.TransformAllToTarget_cb();
		}
	}
	/// <summary>
	/// Mirror of MoveWindowIn: an optional snap to target, then an animation back to default. The
	/// fade-out wait steps watch IsAnyObjMoving_cb for this animation to finish.
	/// </summary>
	void MoveWindowOut( bool is_reset_pos )
	{
		if( m_trans_controller != null )
		{
			if( is_reset_pos == true)
			{
				m_trans_controller.SetAllPosToTarget_cb();
			}
			m_trans_controller.TransformAllToDefault_cb();
		}
	}

	#endregion Private method

	#region Other collback method

	/// <summary>
	/// A failed set request does nothing, so the idle step stays current and the buttons can send
	/// again. On success the slide-out starts before the callback switches to a fade-out wait step.
	/// </summary>
	void OnResponseOptionSet( bool success )
	{
		if( success == true )
		{
			MoveWindowOut( false );

			if( m_on_set_req_success != null )
			{
				m_on_set_req_success();
			}
		}
	}
	#endregion Other collback method
}
