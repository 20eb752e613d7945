/*
 * Helper for logging server API traffic. It fixes a per-run subdirectory name from the time the
 * class is first used, and builds a timestamped request or response file name for each API.
 */
using System;
using System.Diagnostics;

// サーバーAPI通信ログ記録クラス
public static class ServerLogRecord
{
	// ログルートパス
	private const string logRootPath = "ServerLog";			// アプリケーションのデータパスからの相対パスで指定する

	// ログ用のサブディレクトリパス
	private static string logSubPath = string.Empty;

	// static初期化
	static ServerLogRecord()
	{
		// Runs once, before the first use of the class, so every log call in one run shares this
		// subdirectory timestamp.
		logSubPath = DateTime.Now.ToString("yyyyMMddHHmmss");
	}

	// リクエスト記録
	public static void LogRequest(string plain, string encoded, string apiName)
	{
		// 平文はない

		// 暗号文記録
		string encodedFi = string.Format("{0}_req{1}.txt", DateTime.Now.ToString("yyyyMMddHHmmssffff"), apiName);
	}

	// レスポンス記録
	public  static void LogResponse(string str, string apiName)
	{
		//平文応答読み込み
		string plainResFilename = string.Format("{0}_res{1}.txt", DateTime.Now.ToString("yyyyMMddHHmmssffff"), apiName);;
	}

	// 記録する
	[Conditional("DEBUG_SERVER_LOG_RECORD")]
	static void logRecord(string str, string filename)
	{
		// Reached only in builds that define DEBUG_SERVER_LOG_RECORD, because the Conditional
		// attribute removes the calls otherwise.
		if(filename != string.Empty)
		{
		}
	}
}
