using System;

/// <summary>
/// タイトル画面の通信: registers a new account for this device, then logs the account in and
/// takes over what the login reply says (server time, the player's id, tutorial step, login
/// stamp, notices, offers).
/// </summary>
public class LoginConnector : ConnectBase
{
	public string UUID { get; private set; }		// 登録したUUID
	public string AccountID { get; private set; }	// 登録で発行されたアカウントID

	/// <summary>
	/// アカウント登録: on success UUID and AccountID hold the new account; a failure goes to
	/// errHandler (callback(false) follows).
	/// </summary>
	public bool RequestRegisterAccount(string uuid, Action<bool> callback, ServerWebAccessManager.ErrorMessageHandler errHandler)
	{
		LoginUtil.LoginInfo info = new LoginUtil.LoginInfo(string.Empty, uuid, SaveContext.language);
		return this.Request(GameRegistAccountRequest.Create(uuid, info.platform_id, string.Empty, BundleInfo.GetBankDeviceID(), string.Empty, 0L), delegate(bool success, ServerWebResponse response)
		{
			GameRegistAccountResponse res = response as GameRegistAccountResponse;
			if (success && res != null)
			{
				UUID = uuid;
				AccountID = res.account_id;
			}
			if (callback != null)
			{
				callback(success && res != null);
			}
		}, true, errHandler);
	}

	/// <summary>
	/// ログイン
	/// </summary>
	public bool RequestLogin(string account, int lang, Action<bool> callback)
	{
		LoginUtil.LoginInfo info = new LoginUtil.LoginInfo(account, SaveContext.UUID, lang);
		return this.Request(GameLoginRequest.Create(info.account, info.secure_id, ServerDef.simServerCheckCode, info.uuid, lang, info.platform_id, info.store_id, 0, DataContext.svDataVer ?? string.Empty, DataContext.clDataVer ?? string.Empty, BundleInfo.GetBankDeviceID(), string.Empty, string.Empty, string.Empty, 0), delegate(bool success, ServerWebResponse response)
		{
			GameLoginResponse res = response as GameLoginResponse;
			if (success && res != null)
			{
				if (res.server_tm > 0)
				{
					TimeManager.ServerTime = res.server_tm;
				}
				NetworkContext.rebootTime = res.reboot_tm;
				PlayerContext.userID = res.user_id;
				Tutorial.TutorialManager.SetMainStep(res.tutorial_seq);
				// The awake flag counts only when the stamp has awake days, as for the login stamp
				// request.
				bool isAwakeStamp = true;
				if (res.stamp != null && res.stamp.awake_stamp_day > 0)
				{
					isAwakeStamp = res.is_awake > 0;
				}
				LoginContext.UpdateLoginData(res.is_stamp < 1, isAwakeStamp, res.stamp, res.help);
				// Notice banners are pushed only on the first login of the day, as for the login
				// stamp request.
				if (LoginContext.m_login_count_today <= 1)
				{
					TopNoticeBanner.PushNoticeIds(res.popup_list);
				}
				MyPageDataModel.AddPopupStore(res.offer_ids);
				LocalPushManager.GameLogin(res.param_array);
			}
			if (callback != null)
			{
				callback(success && res != null);
			}
		}, true);
	}
}
