/*
 * Sends the two pilot change requests through Request and keeps their parsed responses for callers
 * to read. Each Request method stores its callback only if Request returned true. The matching
 * Callback method saves the typed response on success. It then calls the stored callback once with
 * the success flag and clears it, so each callback fires for a single reply.
 */
using System;
using UnityEngine;

public class PilotChangeConnector : ConnectBase {

	// コールバック
	System.Action<bool> m_dlgGameUnitSetPilotChipExec = null;
	System.Action<bool> m_dlgGamePilotChipChangeCheck = null;

	// 取得データ
	public GameUnitSetPilotChipExecResponse m_resGameUnitSetPilotChipExec = null;
	public GamePilotChipChangeCheckResponse m_resGamePilotChipChangeCheck = null;

	// リクエスト
	public bool RequestGameUnitSetPilotChipExec(long unit_uid, long p_chip_uid, int slot, System.Action<bool> dlgt)
	{
		// unit_uid becomes the request's uniq_id. The callback replaces an earlier one only when
		// Request accepts the call.
		bool f = Request(GameUnitSetPilotChipExecRequest.Create(unit_uid, p_chip_uid, slot), CallbackGameUnitSetPilotChipExec);
		if(f)
		{
			m_dlgGameUnitSetPilotChipExec = dlgt;
		}
		return f;
	}

	public bool RequestGamePilotChipChangeCheck(int unit_bid, System.Action<bool> dlgt)
	{
		bool f = Request(GamePilotChipChangeCheckRequest.Create(unit_bid), CallbackGamePilotChipChangeCheck);
		if(f)
		{
			m_dlgGamePilotChipChangeCheck = dlgt;
		}
		return f;
	}


	// レスポンス
	void CallbackGameUnitSetPilotChipExec(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GameUnitSetPilotChipExecResponse;
			if(res != null)
			{
				m_resGameUnitSetPilotChipExec = res;

				// The server's gold value replaces the local currency total rather than being
				// added to it.
				UserInfo.Inst.Gold = res.gold;
			}
		}
		 
		// The callback runs even on failure or when the response has another type. In those cases
		// the previously stored response is left in place.
		if(m_dlgGameUnitSetPilotChipExec != null)
		{
			m_dlgGameUnitSetPilotChipExec(success);
			m_dlgGameUnitSetPilotChipExec = null;
		}
	}

	void CallbackGamePilotChipChangeCheck(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GamePilotChipChangeCheckResponse;
			if (res != null)
			{
				m_resGamePilotChipChangeCheck = res;
			}
		}
		if (m_dlgGamePilotChipChangeCheck != null)
		{
			m_dlgGamePilotChipChangeCheck(success);
			m_dlgGamePilotChipChangeCheck = null;
		}
	}

}
