using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base of every server reply. ParseResponse fills the reply from the parsed JSON dictionary one
/// step per MoveNext; a failure is recorded with SetException and read back through exception,
/// never thrown to the caller.
/// </summary>
public class ServerWebResponse
{
	/// <summary>
	/// Values of state that the connection manager reads.
	/// </summary>
	public static class StateType
	{
		public const int ERROR = 1;		// 致命的なエラー
	}

	/// <summary>
	/// Values of state that a result request reads before deciding on a retry.
	/// </summary>
	public static class STATE
	{
		public const int RESULT_ERROR = 2;	// 結果の登録エラー(リトライしない)
	}

	public string		__type;			// レスポンスの種類(リクエスト名から"Response"を除いたもの)

	public int			res;			// 結果コード(0:成功)
	public int			state;			// サーバの状態
	public string		url;			// 強制アップデート時のURL
	public int[]		award;			// 実績
	public string[]		telop;			// テロップ

	public Exception	exception;		// 通信・解析で発生した例外

	public ServerWebResponse()
	{
		__type = string.Empty;
		res = 0;
		state = 0;
		url = string.Empty;
		award = null;
		telop = null;
		exception = null;
	}

	/// <summary>
	/// 例外を記録する
	/// </summary>
	public void SetException(Exception e)
	{
		exception = e;
	}

	/// <summary>
	/// 通信と解析が例外なく終わり、結果コードが0のときtrue
	/// </summary>
	public bool IsSuccess()
	{
		return exception == null && res == 0;
	}

	/// <summary>
	/// レスポンス解析。共通部(res, msg, state, ...)だけを読む。
	/// </summary>
	public virtual IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		StringBuilder stringBuilder = new StringBuilder();
		try
		{
			ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, this, ref stringBuilder);
		}
		catch (Exception e)
		{
			SetException(e);
		}
		yield break;
	}
}
