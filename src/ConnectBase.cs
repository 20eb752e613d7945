using System;

/// <summary>
/// 通信の基本クラス: one request at a time through ServerWebRequestFacade. Request answers false
/// while an earlier request of this connector is still in flight; otherwise the callback gets
/// (success, response) once the request ends.
/// </summary>
public class ConnectBase
{
	private ServerWebRequest m_request;		// 通信中のリクエスト
	private bool m_indicator;				// 通信中インジケータで操作をロックしているか

	public bool IsConnecting
	{
		get { return m_request != null; }
	}

	/// <summary>
	/// リクエストを送る
	/// </summary>
	/// <param name="req">リクエスト</param>
	/// <param name="dlgt">終了時に呼ぶもの(成功したか, レスポンス)</param>
	/// <param name="connectCommonError">通信中の共通処理(操作ロックとインジケータ)を行うか</param>
	/// <param name="errorMessageHandler">エラー時メッセージ用</param>
	/// <param name="errorMessageHandlerFatal">エラー時メッセージ用(リトライあり)</param>
	/// <param name="isTime">1秒おきのリトライの場合true/数秒おきのリトライの場合はfalse</param>
	/// <param name="isRetryFunc">リトライするかどうかの判定</param>
	public bool Request(ServerWebRequestFunctions req, Action<bool, ServerWebResponse> dlgt, bool connectCommonError = true, ServerWebAccessManager.ErrorMessageHandler errorMessageHandler = null, ServerWebAccessManager.ErrorMessageHandler errorMessageHandlerFatal = null, bool isTime = false, ServerWebAccessManager.IsRetryFunc isRetryFunc = null)
	{
		if (IsConnecting)
		{
			return false;
		}

		ServerResponseDelegate success = delegate(SERVER_TYPE serverType)
		{
			ServerWebResponse response = ServerWebAccessManager.Instance(serverType).GetResponseData();
			Finish();
			if (dlgt != null)
			{
				dlgt(response != null && response.IsSuccess(), response);
			}
		};
		ServerResponseDelegate failure = delegate(SERVER_TYPE serverType)
		{
			ServerWebResponse response = ServerWebAccessManager.Instance(serverType).GetResponseData();
			Finish();
			if (dlgt != null)
			{
				dlgt(false, response);
			}
		};

		m_indicator = connectCommonError;
		if (m_indicator)
		{
			SystemFunction.ShowIndicator(true);
		}
		m_request = ServerWebRequestFacade.Request(success, failure, req, errorMessageHandler, errorMessageHandlerFatal);
		m_request.m_IsTime = isTime;
		m_request.m_isRetryFunc = isRetryFunc;
		return true;
	}

	/// <summary>
	/// 通信の中止: no callback runs for the aborted request.
	/// </summary>
	public void Abort()
	{
		if (m_request != null)
		{
			ServerWebRequestFacade.Abort(m_request);
			Finish();
		}
	}

	private void Finish()
	{
		m_request = null;
		if (m_indicator)
		{
			m_indicator = false;
			SystemFunction.ShowIndicator(false);
		}
	}
}
