/*
 * Runs the password-setting panel for account transfer: Start builds the top and bottom menu bars,
 * slides the window in, shows the login account and wires the copy and OK buttons. OK validates
 * the two password fields and, if they pass, sends the request through the nested
 * CreateIDConnector, whose callback reports success so the fields can be cleared, a result popup
 * shown and missions notified. ChangeSceneWarning puts a yes/no prompt in front of leaving while
 * either field has text; the my-page menu callback and outside callers use it. OnNameInputChange
 * toggles the OK button's switch as the fields change.
 */
using System;
using UnityEngine;

/// <summary>
/// データ引き継ぎパスワード
/// </summary>
public class CreateInheritIDView : ObjectGroupTransformerBaseView
{
	//! パスワードの最小／最大文字数
	const int MinPasswordDigits = 6;
	/// <summary>
	/// Both limits are inclusive: 6 and 12 characters pass, while 5 or 13 show the digits error.
	/// </summary>
	const int MaxPasswordDigits = 12;

	//! 閉じた時のアクション
  public Action closeAction;
  //! 作成した時のアクション
	public Action createIDAction;


	//! 上部のメニューの親がコレ
	[SerializeField]
	private Transform topMenuParent;

	//! 下部のメニューの親がコレ
	[SerializeField]
	private Transform bottomMenuParent;



	//! アカウントのフィールド
	[SerializeField]
	private UILabel account;
	//! パスワードのフィールド
	[SerializeField]
	private UIInput password, passwordOnMore;

	//! OKボタン
	[SerializeField]
	private UIEventListener okBtn;
	//! コピーボタン
  [SerializeField]
	private UIEventListener copyBtn;
	//! 通信処理
  private CreateIDConnector connector = new CreateIDConnector();

	// ====================================
	void Start () 
	{

		// UIをセットアップ
		MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent, 
			Localization.Get("INHERIT_ID_TITLE"),
			Localization.Get("TOP_BAR_SUB_MESSAGE_CREATE_INHERIT"),
			delegate {
				// Back from the menu bar only runs closeAction, so whoever sets it decides whether
				// the unsaved-input warning appears.
				if (closeAction != null)
				{
					closeAction();
				}
        },delegate {
          // The my-page callback always goes through ChangeSceneWarning before returning to my
          // page.
          ChangeSceneWarning(delegate
          {
            SceneManager.ReturnToScene (SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
          });
        },
				43
		);

		// スライド開始
		MoveWindowIn(true);

		// Appending an empty string turns loginAccount into text; the copy button uses the same
		// expression, so the copied value matches the label.
		account.text = SaveContext.loginAccount + "";

		copyBtn.onClick = delegate(GameObject go) {
			Heaven.ToolLog.SetLogAction(LogActionDef.INHERIT_ID_COPY_ID);
			Clipboard.SetTextToClipboard(SaveContext.loginAccount + "");
		};

		okBtn.onClick = delegate(GameObject go) {
			Heaven.ToolLog.SetLogAction(LogActionDef.INHERIT_ID_SET_PASSWORD);
			// Checks run in order and stop at the first failure: empty, then length range, then
			// match with the second field; for example "abc12" fails the length check before the
			// fields are compared.
			if (string.IsNullOrEmpty(password.value))
			{
				CommonDialog.ShowOKDialog
				(
					caption:null,
					message:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_EMPTY_ERROR"),
					labelCenter:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_ERROR_OK")
				);
				return;
			}

			if (password.value.Length < MinPasswordDigits ||
			    password.value.Length > MaxPasswordDigits)
			{
	            CommonDialog.ShowOKDialog
				(
					caption: null,
					message:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_DIGITS_ERROR"),
					labelCenter:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_ERROR_OK")
				);
				return;
			}

			if (!password.value.Equals(passwordOnMore.value))
			{
	            CommonDialog.ShowOKDialog
				(
					caption: null,
					message:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_AYA_ERROR"),
					labelCenter:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_ERROR_OK")
				);
				return;
			}

			// リクエスト作るよ
			connector.RequestCreateID(SaveContext.loginAccount, SaveContext.UUID, password.value, delegate(bool success)
			{
			  // Only success is handled here; on failure the entered passwords stay in the fields.
			  if (success)
			  {
				// With both fields emptied, a later ChangeSceneWarning no longer prompts.
				password.value = string.Empty;
			    passwordOnMore.value = string.Empty;
                CommonDialog.ShowOKDialogBase
                (
                  path: "Assets/Design/MenuUI/MenuFlow/Option/CreateInheritID/Prefab/panel_pop_inherit_id.prefab",
                  caption: null,
                  message: Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_SUCCESS_MESSAGE"),
                  labelCenter:Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_SUCCESS_BUTTON_OK"),
				  onClosed: null
                );

			      // パスワード設定時にミッションへ通知
			      MissionDataManager.Inst.VariousMission(MissionDataManager.VariousMissionType.SET_PASSWORD);

			  }
			});
		};

		// パスワードのテキスト情報が変化した時にイベントを発動するよ
		EventDelegate.Add(this.password.onChange, this.OnNameInputChange);
		// Both fields share one handler because the OK button's state depends on either of them
		// having text.
		EventDelegate.Add(this.passwordOnMore.onChange, this.OnNameInputChange);
	}

	public void ChangeSceneWarning(Action action)
	{
		if (password.value.Length > 0 || passwordOnMore.value.Length > 0)
		{
			CommonDialog.ShowYesNoDialog(
				null, 
				Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_CHANGE_SCENE_WARNING"),
				Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_CHANGE_SCENE_BUTTON_NO"),
				Localization.Get("ACCOUNT_CREATE_PASSWORD_INPUT_CHANGE_SCENE_BUTTON_OK"), 
				null, 
				delegate()
				{
					// The callback passed last runs the caller's action and then closes the
					// topmost dialog via ClosePeekDialog.
					if(action != null)
					{
						action();
					}
					CommonDialog.ClosePeekDialog();
				}
			);			
		}
		else
		{
			if(action != null)
			{
				action();
			}
		}
	}


	//! OK ボタンをタップ可能にするよ
	void OnNameInputChange()
	{
		if (this.okBtn != null)
		{
			NGUIWidgetSwitch nGUIWidgetSwitch = this.okBtn.GetComponent<NGUIWidgetSwitch>();
			if (nGUIWidgetSwitch != null)
			{
				// One character in either field is enough to turn the switch on; length and match
				// are checked only when OK is pressed.
				nGUIWidgetSwitch.SetActive(password.value.Length > 0 || passwordOnMore.value.Length > 0);
			}
		}
	}

	//=========================================================================
	// #通信処理
	public class CreateIDConnector : ConnectBase
	{
		public bool RequestCreateID(string account, string uuid, string password, Action<bool> dlg)
		{
			LoginUtil.LoginInfo fromLoginInfo = new LoginUtil.LoginInfo(
				account,
				uuid,
				SaveContext.language
			);

			// Only this digest goes into the request; the typed password itself is not passed on.
			string passwordEnc = LoginUtil.GetPasswordDigest(
				password
			);


			// Returns Request's result; the outcome comes later through the callback, which
			// forwards only the success flag and ignores the response.
			return Request(CommonAccountTransferPasswordRegistRequest.Create(
            fromLoginInfo.account, 
            fromLoginInfo.secure_id, 
            fromLoginInfo.uuid, 
            passwordEnc)
          ,
      delegate (bool success, ServerWebResponse response)
			{
				if (dlg != null)
				{
					dlg(success);
				}
      });
		}

	}

}
