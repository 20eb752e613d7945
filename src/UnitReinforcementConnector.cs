/*
 * Sends four reinforcement-related server requests, each following the same pattern. The Request
 * method builds the request and sends it with its own callback. The caller's delegate is stored
 * only if the send is accepted. When the reply comes, the callback stores the typed response on
 * success and then calls the stored delegate once with the success flag. Callers read the public
 * response field from inside that delegate.
 */
using System;

public class UnitReinforcementConnector : ConnectBase
{
	#region 強化

	private Action<bool>					      m_dlgGameUnitRemodelExec;			// 強化応答ハンドラ
	/// <summary>
	/// Replaced only on success with a response of the right type. After a failure it still holds
	/// the last good response, so check the success flag before reading it.
	/// </summary>
	public GameUnitRemodelExecResponse			  m_resGameUnitRemodelExec;			// 強化応答情報

	public bool RequestGameUnitRemodelExec(Action<bool> dlgt, Int64 uniq_id, int hp_enforce_lv, int atk_enforce_lv, int def_enforce_lv, int agi_enforce_lv)
	{
		var req         = GameUnitRemodelExecRequest.Create( uniq_id, hp_enforce_lv, atk_enforce_lv , def_enforce_lv, agi_enforce_lv);
		bool result     = Request(req, CallbackGameUnitRemodelExec, true);
		// If Request returns false, the delegate is not stored and the caller gets no callback.
		// The caller must handle the false result itself.
		if (result)	m_dlgGameUnitRemodelExec = dlgt;
		return result;
	}

	private void CallbackGameUnitRemodelExec(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// The response is cast with "as", so a reply of another type is treated like no data,
			// while success is still reported as true.
			GameUnitRemodelExecResponse result = response as GameUnitRemodelExecResponse;

			if ( result != null)
			{
				m_resGameUnitRemodelExec = result;
			}
		}

		if (m_dlgGameUnitRemodelExec != null)
		{
			m_dlgGameUnitRemodelExec(success);
			// Cleared after the call so the delegate runs only once per accepted request.
			m_dlgGameUnitRemodelExec = null;
		}
	}

	#endregion

	#region リマスタ

	private Action<bool>					    m_dlgGameUserCardDetailRemodel;	      // リマスタ詳細応答ハンドラ

	public GameUserCardDetailRemodelResponse    m_resGameUserCardDetailRemodel;       // リマスタ詳細応答情報


	public bool RequestGameUserCardDetailRemodel(Int64 uniq_id, Action<bool> dlgt)
	{
		var req         = GameUserCardDetailRemodelRequest.Create( uniq_id);
		bool result     = Request(req, CallbackGameUserCardDetailRemodel, true);
		// Same pattern as the reinforcement request: the delegate is kept only if the send was
		// accepted.
		if (result)	m_dlgGameUserCardDetailRemodel = dlgt;
		return result;
	}

	private void CallbackGameUserCardDetailRemodel(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameUserCardDetailRemodelResponse result = response as GameUserCardDetailRemodelResponse;

			if ( result != null)
			{
				// On failure this keeps the previous card's detail, so read it only after a true
				// success flag.
				m_resGameUserCardDetailRemodel = result;
			}
		}

		if (m_dlgGameUserCardDetailRemodel != null)
		{
			m_dlgGameUserCardDetailRemodel(success);
			m_dlgGameUserCardDetailRemodel = null;
		}
	}

	#endregion

	#region 強化リセット

	private Action<bool>					    m_dlgGameUnitRemodelBonusReset;	      // 強化リセット応答ハンドラ

	public GameUnitRemodelBonusResetResponse    m_resGameUnitRemodelBonusReset;       // 強化リセット応答情報


	public bool RequestGameUnitRemodelBonusReset(Int64 uniq_id, Action<bool> dlgt)
	{
		var req         = GameUnitRemodelBonusResetRequest.Create( uniq_id);
		bool result     = Request(req, CallbackGameUnitRemodelBonusReset, true);
		// The handler is kept only if the send was accepted.
		if (result)	m_dlgGameUnitRemodelBonusReset = dlgt;
		return result;
	}

	private void CallbackGameUnitRemodelBonusReset(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameUnitRemodelBonusResetResponse result = response as GameUnitRemodelBonusResetResponse;

			if ( result != null)
			{
				// Stored before the delegate runs, so the delegate can read the reset result.
				m_resGameUnitRemodelBonusReset = result;
			}
		}

		if (m_dlgGameUnitRemodelBonusReset != null)
		{
			m_dlgGameUnitRemodelBonusReset(success);
			m_dlgGameUnitRemodelBonusReset = null;
		}
	}

	#endregion

	#region ボーナス選択

	private Action<bool>					    m_dlgGameUnitRemodelBonusChoose;	      // ボーナス選択応答ハンドラ

	public GameUnitRemodelBonusChooseResponse    m_resGameUnitRemodelBonusChoose;       // ボーナス選択応答情報


	public bool RequestGameUnitRemodelBonusChoose(Int64 uniq_id, int bonus_id, Action<bool> dlgt)
	{
		var req         = GameUnitRemodelBonusChooseRequest.Create( uniq_id, bonus_id);
		bool result     = Request(req, CallbackGameUnitRemodelBonusChoose, true);
		// The bonus id is sent together with the card's unique id; the handler is kept only if the
		// send was accepted.
		if (result)	m_dlgGameUnitRemodelBonusChoose = dlgt;
		return result;
	}

	private void CallbackGameUnitRemodelBonusChoose(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameUnitRemodelBonusChooseResponse result = response as GameUnitRemodelBonusChooseResponse;

			if ( result != null)
			{
				m_resGameUnitRemodelBonusChoose = result;
			}
		}

		// The delegate runs whether or not the request succeeded, and receives the success flag.
		if (m_dlgGameUnitRemodelBonusChoose != null)
		{
			m_dlgGameUnitRemodelBonusChoose(success);
			m_dlgGameUnitRemodelBonusChoose = null;
		}
	}

	#endregion
}
