/*
 * Formats asset-bundle download records into fixed-width text lines and passes them to Log.
 * LogDownloadData walks every entry in ABD.Data, and LogLoadComplete reports one load result; both
 * share downloadDataToString. Both public reporters carry a Conditional attribute, so calls to
 * them compile away unless DEBUG_DOWNLOAD_DATA_LOG is defined.
 */
using DataStruct;
using System;
using System.Diagnostics;
using System.Text;

namespace AssetBundleLog
{
	public static class DownloadLogRecord
	{
		private const string logPath = "AssetBundleLog";

		private static string filename;

		/// <summary>
		/// The name is a timestamp with ten-thousandths of a second plus ".txt", for example
		/// "202001021530451234.txt", so each run gets a distinct name.
		/// </summary>
		static DownloadLogRecord()
		{
			DownloadLogRecord.filename = string.Empty;
			DownloadLogRecord.filename = DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".txt";
		}

		public static void Log(string str)
		{
			// Log returns early when the name is empty.
			if (DownloadLogRecord.filename == string.Empty)
			{
				return;
			}
			string value = string.Format("[{0}]", DateTime.Now.ToString("HH:mm:ss:ffff"));
		}

		[Conditional("DEBUG_DOWNLOAD_DATA_LOG")]
		public static void LogDownloadData()
		{
			DownloadLogRecord.Log("ALL DownloadList.");
			StringBuilder stringBuilder = new StringBuilder();
			// The blank first line starts the table of entries on its own line.
			stringBuilder.AppendLine();
			foreach (DownloadData current in ABD.Data)
			{
				stringBuilder.AppendLine(DownloadLogRecord.downloadDataToString(current));
			}
			DownloadLogRecord.Log(stringBuilder.ToString());
		}

		[Conditional("DEBUG_DOWNLOAD_DATA_LOG")]
		public static void LogLoadComplete(DownloadData data, bool success)
		{
			StringBuilder stringBuilder = new StringBuilder("[AssetBundleLoadRoutine]Load ");
			if (success)
			{
				stringBuilder.Append("success data=");
			}
			else
			{
				stringBuilder.Append("error data=");
			}
			stringBuilder.Append(DownloadLogRecord.downloadDataToString(data));
			DownloadLogRecord.Log(stringBuilder.ToString());
		}

		private static string downloadDataToString(DownloadData data)
		{
			string value = "null";
			if (data.asset != null)
			{
				value = "loaded";
			}
			// File is right-aligned in 40 columns, state in 20 and the asset marker in 8; asset
			// shows "loaded" or "null", and dlgt shows "ON" or "null".
			return string.Format("{0,40}|{1,20}|asset={2,8}|imm={3}|ref={4}|dlgt={5}", new object[]
			{
				data.file,
				data.state,
				value,
				data.immediate,
				data.refcount,
				(data.dlgt == null) ? "null" : "ON"
			});
		}
	}
}
