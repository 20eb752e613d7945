/*
 * Sends three gacha server requests (top, exec, list) through base.Request, each paired with a
 * private callback. Each callback stores the typed response in its public field and then invokes
 * the caller's delegate once with the success flag. The top callback also copies the purchased and
 * free CP amounts into UserInfo.Inst. Each request kind keeps one pending delegate, so a second
 * accepted request of the same kind replaces the first one's delegate.
 */
using System;

public class GachaConnector : ConnectBase
{
	private Action<bool> m_dlgGameGachaTop;
	public GameGachaResponse m_resGameGachaTop;

	private Action<bool> m_dlgGameGachaExec;
	public GameGachaExecResponse m_resGameGachaExec;

	private Action<bool> m_dlgGameGachaList;
	public GameGachaListResponse m_resGameGachaList;

	public bool RequestGameGachaTop(int category, Action<bool> dlgt)
	{
		// The delegate is stored only when base.Request accepts the request. When it returns
		// false, the caller gets false and dlgt is never called by this class.
		bool flag = base.Request(GameGachaRequest.Create(category), new Action<bool, ServerWebResponse>(this.CallbackGameGachaTop), true);
		if (flag)
		{
			this.m_dlgGameGachaTop = dlgt;
		}
		return flag;
	}

	private void CallbackGameGachaTop(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameGachaResponse gameGachaResponse = response as GameGachaResponse;
			if (gameGachaResponse != null)
			{
				// cp is the total and cp_buy is its purchased share, so free CP is the remainder.
				// For cp 150 and cp_buy 40, CpAccounting becomes 40 and CPFree becomes 110.
				UserInfo.Inst.CpAccounting = gameGachaResponse.cp_buy;
				UserInfo.Inst.CPFree = gameGachaResponse.cp - gameGachaResponse.cp_buy;
				this.m_resGameGachaTop = gameGachaResponse;
			}
		}
		// On failure, or when the response is not a GameGachaResponse, m_resGameGachaTop keeps its
		// previous value and the delegate still receives the flag.
		if (this.m_dlgGameGachaTop != null)
		{
			Action<bool> dlgGameGachaTop = this.m_dlgGameGachaTop;
			// The field is cleared before the call, so the delegate runs once. A new request
			// started inside it can then store its own delegate without being wiped.
			this.m_dlgGameGachaTop = null;
			dlgGameGachaTop(success);
		}
	}

	public bool RequestGameGachaExec(int gasha_id, int cost_type, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
	{
		InAppPurchaseControlHeavenApp.PurchaseConfig purchaseConfig = InAppPurchaseControlHeavenApp.GetPurchaseConfig();
		// Unlike the other two requests, this one passes errmsgHandler on to base.Request.
		bool flag = base.Request(GameGachaExecRequest.Create(gasha_id, cost_type), new Action<bool, ServerWebResponse>(this.CallbackGameGachaExec), true, errmsgHandler);
		if (flag)
		{
			this.m_dlgGameGachaExec = dlgt;
		}
		return flag;
	}

	private void CallbackGameGachaExec(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameGachaExecResponse gameGachaExecResponse = response as GameGachaExecResponse;
			if (gameGachaExecResponse != null)
			{
				this.m_resGameGachaExec = gameGachaExecResponse;
			}
		}
		if (this.m_dlgGameGachaExec != null)
		{
			Action<bool> dlgGameGachaExec = this.m_dlgGameGachaExec;
			this.m_dlgGameGachaExec = null;
			dlgGameGachaExec(success);
		}
	}

	public bool RequestGameGachaList(int gasha_id, Action<bool> dlgt)
	{
		bool flag = base.Request(GameGachaListRequest.Create(gasha_id), new Action<bool, ServerWebResponse>(this.CallbackGameGachaList), true);
		if (flag)
		{
			this.m_dlgGameGachaList = dlgt;
		}
		return flag;
	}

	private void CallbackGameGachaList(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameGachaListResponse gameGachaListResponse = response as GameGachaListResponse;
			if (gameGachaListResponse != null)
			{
				this.m_resGameGachaList = gameGachaListResponse;
			}
		}
		if (this.m_dlgGameGachaList != null)
		{
			Action<bool> dlgGameGachaList = this.m_dlgGameGachaList;
			this.m_dlgGameGachaList = null;
			dlgGameGachaList(success);
		}
	}
}
