using System;

/// <summary>
/// 通信の基本クラス: requests through ServerWebRequestFacade, which sends them one after another;
/// a connector may have several in flight (DefeatEventData asks for its card list and skill bonuses
/// together, DefeatRankingData counts its requests), and each callback gets (success, response) once
/// its request ends.
/// </summary>
public class ConnectBase
{
	private System.Collections.Generic.List<ServerWebRequest> m_requests = new System.Collections.Generic.List<ServerWebRequest>();		// 通信中のリクエスト
	private int m_indicator;				// 通信中インジケータで操作をロックしているリクエストの数 (SystemFunction.ShowIndicator counts them too)

	public bool IsConnecting
	{
		get { return m_requests.Count > 0; }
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
		ServerWebRequest request = null;
		ServerResponseDelegate success = delegate(SERVER_TYPE serverType)
		{
			ServerWebResponse response = ServerWebAccessManager.Instance(serverType).GetResponseData();
			Finish(request, connectCommonError);
			if (dlgt != null)
			{
				dlgt(response != null && response.IsSuccess(), response);
			}
		};
		ServerResponseDelegate failure = delegate(SERVER_TYPE serverType)
		{
			ServerWebResponse response = ServerWebAccessManager.Instance(serverType).GetResponseData();
			Finish(request, connectCommonError);
			if (dlgt != null)
			{
				dlgt(false, response);
			}
		};

		if (connectCommonError)
		{
			m_indicator++;
			SystemFunction.ShowIndicator(true);
		}
		request = ServerWebRequestFacade.Request(success, failure, req, errorMessageHandler, errorMessageHandlerFatal);
		m_requests.Add(request);
		request.m_IsTime = isTime;
		request.m_isRetryFunc = isRetryFunc;
		return true;
	}

	/// <summary>
	/// 通信の中止: no callback runs for the aborted request.
	/// </summary>
	public void Abort()
	{
		foreach (ServerWebRequest request in m_requests.ToArray())
		{
			ServerWebRequestFacade.Abort(request);
		}
		m_requests.Clear();
		for (; m_indicator > 0; m_indicator--)
		{
			SystemFunction.ShowIndicator(false);
		}
	}

	private void Finish(ServerWebRequest request, bool indicator)
	{
		if (!m_requests.Remove(request))
		{
			return;
		}
		if (indicator)
		{
			m_indicator--;
			SystemFunction.ShowIndicator(false);
		}
	}
}
