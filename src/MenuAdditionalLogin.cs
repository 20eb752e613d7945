/*
 * Sends a login-stamp request and feeds the response into LoginContext, the top notice banner and
 * the popup store. m_is_connecting refuses a second request until the response callback clears it.
 */
using System;

public class MenuAdditionalLogin : SingletonBase<MenuAdditionalLogin>
{
	private bool m_is_connecting;

	private Action m_on_finish;

	private LoginConnector m_loginConnector = new LoginConnector();

	private ConnectBase connecter = new ConnectBase();

	private void Start()
	{
	}

	private void Update()
	{
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
		if (m_loginConnector != null && m_loginConnector.IsConnecting)
		{
			m_loginConnector.Abort();
		}
	}

	public bool RequestLogin(Action on_finish = null, bool isDisableStampDone = false)
	{
		// Returns false without sending while an earlier request is still pending.
		if (m_is_connecting)
		{
			return false;
		}
		m_on_finish = on_finish;
		connecter.Request(GameLoginStampRequest.Create(), delegate(bool success, ServerWebResponse response)
		{
			if (success)
			{
				// on_finish runs before the response is applied, so it cannot rely on the updated
				// LoginContext.
				if (on_finish != null)
				{
					on_finish();
				}
				if (response is GameLoginStampResponse gameLoginStampResponse)
				{
					// isAwakeStamp stays true unless the stamp exists with a positive
					// awake_stamp_day; in that case it is true only when is_awake is above zero.
					bool isAwakeStamp = true;
					if (gameLoginStampResponse.stamp != null && gameLoginStampResponse.stamp.awake_stamp_day > 0)
					{
						isAwakeStamp = gameLoginStampResponse.is_awake > 0;
					}
					// The first argument is true when is_stamp is below 1.
					LoginContext.UpdateLoginData(gameLoginStampResponse.is_stamp < 1, isAwakeStamp, gameLoginStampResponse.stamp, gameLoginStampResponse.help);
					if (isDisableStampDone)
					{
						LoginContext.DisableStampDone();
					}
					// Notice IDs are pushed only while the day's login count is at most 1.
					if (LoginContext.m_login_count_today <= 1)
					{
						TopNoticeBanner.PushNoticeIds(gameLoginStampResponse.popup_list);
					}
					MyPageDataModel.AddPopupStore(gameLoginStampResponse.offer_ids);
				}
			}
			// Cleared on success and on failure alike, so RequestLogin can be called again after a
			// failed request.
			m_is_connecting = false;
		});
		m_is_connecting = true;
		return true;
	}

	private void callback_WaitRequestLogin(bool success)
	{
		if (success)
		{
			if (m_on_finish != null)
			{
				m_on_finish();
			}
		}
		m_is_connecting = false;
	}
}
