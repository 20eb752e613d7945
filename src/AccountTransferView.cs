/*
 * Runs a modal panel that moves an account onto this device from an entered ID and password.
 * Pressing OK checks both fields and disables input on the panel. It then sends a check request,
 * and the transfer request is sent only when that check reports success. The transfer's result
 * re-enables input and is passed to ConnectResultAction along with the panel's GameObject. The
 * panel does not destroy itself after a transfer; only the cancel button destroys it. Awake and
 * OnDestroy pair a StaticManager Push/Pop with a CommonDialog.SwitchExec call, so both run over
 * the panel's Unity lifetime.
 */
using UnityEngine;

public class AccountTransferView : MonoBehaviour
{
	private class AccountTransferConnector : ConnectBase
	{
		/// <summary>
		/// Turns the check response into one bool for dlg. It gives false when the request fails or
		/// a cross-platform move is disabled, and true for an account not flagged as another
		/// platform's. For a flagged account it gives the player's button choice. If the request
		/// succeeds but the response is not a CommonCheckAccountTransferResponse, dlg is not
		/// called.
		/// </summary>
		public bool RequestCheckTransferAccount(string account, string uuid, int lang, string password, System.Action<bool> dlg)
		{
			LoginUtil.LoginInfo loginInfo = new LoginUtil.LoginInfo(account, uuid, lang);
			string password_digest = LoginUtil.GetPasswordDigest(password);
			return Request(CommonCheckAccountTransferRequest.Create(loginInfo.account, loginInfo.secure_id, loginInfo.uuid, password_digest, loginInfo.platform_id), delegate(bool success, ServerWebResponse res)
			{
				if (success)
				{
					if (res is CommonCheckAccountTransferResponse commonCheckAccountTransferResponse)
					{
						// A nonzero flag_other_platform sends the flow through a dialog. If
						// flag_cross_platform_disabled is also nonzero, that dialog has only an OK
						// button and always reports false.
						if (commonCheckAccountTransferResponse.flag_other_platform != 0)
						{
							if (commonCheckAccountTransferResponse.flag_cross_platform_disabled != 0)
							{
								CommonDialog.ShowOKDialog(null, Localization.Get("ACCOUNT_TRANSFER_ERROR_PLATFORM_DISABLED_NO"), Localization.Get("ACCOUNT_TRANSFER_ERROR_PLATFORM_BUTTON"), null, delegate
								{
									CommonDialog.ClosePeekDialog(false);
									if (dlg != null)
									{
										dlg(obj: false);
									}
								});
								return;
							}
							// Both button handlers write btnSuccess, and the third delegate reads
							// it when it passes the value to dlg. It stays false unless the second
							// button's handler has run.
							bool btnSuccess = false;
							CommonDialog.ShowYesNoDialog(null, Localization.Get("ACCOUNT_TRANSFER_ERROR_PLATFORM_DISABLED_YES"), Localization.Get("ACCOUNT_TRANSFER_ERROR_PLATFORM_BUTTON_NO"), Localization.Get("ACCOUNT_TRANSFER_ERROR_PLATFORM_BUTTON_OK"), delegate
							{
								btnSuccess = false;
								CommonDialog.ClosePeekDialog(false);
							}, delegate
							{
								btnSuccess = true;
								CommonDialog.ClosePeekDialog(false);
							}, delegate
							{
								if (dlg != null)
								{
									dlg(btnSuccess);
								}
							});
						}
						else if (dlg != null)
						{
							dlg(obj: true);
						}
					}
				}
				else if (dlg != null)
				{
					dlg(obj: false);
				}
			}, connectCommonError: true);
		}

		/// <summary>
		/// On success this stores the UUID and account it was given in SaveContext before dlg runs,
		/// so the caller already sees the new login data.
		/// </summary>
		public bool RequestAccountTransfer(string account, string password, string uuid, int lang, System.Action<bool> dlg)
		{
			LoginUtil.LoginInfo loginInfo = new LoginUtil.LoginInfo(account, uuid, lang);
			string password_digest = LoginUtil.GetPasswordDigest(password);
			return Request(CommonAccountTransferRequest.Create(loginInfo.account, loginInfo.secure_id, loginInfo.uuid, password_digest, loginInfo.platform_id, loginInfo.store_id), delegate(bool success, ServerWebResponse response)
			{
				if (success)
				{
					SaveContext.UUID = uuid;
					SaveContext.loginAccount = account;
					// The birthday is written only when year, month and day are all nonzero;
					// otherwise the saved value is left as it was.
					if (response is CommonAccountTransferResponse commonAccountTransferResponse && commonAccountTransferResponse.year != 0 && commonAccountTransferResponse.month != 0 && commonAccountTransferResponse.day != 0)
					{
						// For example, year 1999, month 3 and day 7 give "1999.03.07".
						SaveContext.StrBirthday = commonAccountTransferResponse.year.ToString("0000") + "." + commonAccountTransferResponse.month.ToString("00") + "." + commonAccountTransferResponse.day.ToString("00");
					}
				}
				if (dlg != null)
				{
					dlg(success);
				}
			}, connectCommonError: true);
		}
	}

	private const string Group = "AccountTransfer";

	public UIEventListener okBtn;

	public UIEventListener cancelBtn;

	[SerializeField]
	private UIInput idInput;

	[SerializeField]
	private UIInput passwordInput;

	public System.Action<bool, GameObject> ConnectResultAction;

	private AccountTransferConnector connecter;

	private void Awake()
	{
		// Paired with StaticManager.Pop and the closing SwitchExec call in OnDestroy.
		StaticManager.Push(base.gameObject);
		CommonDialog.SwitchExec(isClose: false, isLock: true);
	}

	private void Start()
	{
		connecter = new AccountTransferConnector();
		okBtn.onClick = delegate
		{
			// The ID is checked before the password, so an empty ID shows only the ID error even
			// when both fields are empty.
			if (idInput.value.IsNullOrEmpty())
			{
				CommonDialog.ShowOKDialog(null, Localization.Get("ACCOUNT_TRANSFER_ERROR_MESSAGE_ID"), Localization.Get("ACCOUNT_TRANSFER_ERROR_BUTTON"));
			}
			else if (passwordInput.value.IsNullOrEmpty())
			{
				CommonDialog.ShowOKDialog(null, Localization.Get("ACCOUNT_TRANSFER_ERROR_MESSAGE_PASSWORD"), Localization.Get("ACCOUNT_TRANSFER_ERROR_BUTTON"));
			}
			else
			{
				string UUID = SaveContext.UUID;
				// Falls back to the bundle's UUID when none is saved. The same value is captured
				// for both the check and the transfer request.
				if (string.IsNullOrEmpty(UUID))
				{
					UUID = BundleInfo.GetUUID();
				}
				// Defined first but run only from the check's success callback, so a rejected
				// check never sends the transfer.
				System.Action execTranfer = delegate
				{
					connecter.RequestAccountTransfer(idInput.value, passwordInput.value, UUID, SaveContext.language, delegate(bool success)
					{
						SystemFunction.EnableEvents(base.gameObject);
						if (ConnectResultAction != null)
						{
							ConnectResultAction(success, base.gameObject);
						}
					});
				};
				// Re-enabled on the check's failure path, or after the transfer result arrives and
				// before ConnectResultAction runs.
				SystemFunction.DisableEvents(base.gameObject, true);
				connecter.RequestCheckTransferAccount(idInput.value, UUID, SaveContext.language, passwordInput.value, delegate(bool success)
				{
					if (success)
					{
						if (execTranfer != null)
						{
							execTranfer();
						}
					}
					else
					{
						SystemFunction.EnableEvents(base.gameObject);
					}
				});
			}
		};
		cancelBtn.onClick = delegate
		{
			SendMessageBack();
		};
	}

	private void OnDestroy()
	{
		StaticManager.Pop(base.gameObject);
		CommonDialog.SwitchExec(isClose: true, isLock: true);
	}

	/// <summary>
	/// Builds the panel inside the "AccountTransfer" UI group. The callback is attached right after
	/// instantiation and is read only later, from the transfer's result.
	/// </summary>
	public static void Open(System.Action<bool, GameObject> connectResultAction)
	{
		UIManager.BeginGroup("AccountTransfer");
		AccountTransferView component = UIManager.InstantiatePanel("Assets/Design/MenuUI/LoginFlow/Title/Prefab/panel_appli_starting_id.prefab").GetComponent<AccountTransferView>();
		component.ConnectResultAction = connectResultAction;
		UIManager.EndGroup();
	}

	private void SendMessageBack()
	{
		// Destroying the object runs OnDestroy, which pops the panel and calls SwitchExec with
		// isClose true.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
