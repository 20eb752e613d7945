using System;
using System.Globalization;
using UnityEngine;
using DevCap.CSShare;

namespace DevCap
{
	/// <summary>
	/// This game's settings for the capture-and-report developer tool (DevCap): whether the tool
	/// runs at all, where reports go, and the value this game sends for each report field.
	/// The tool is a developer aid, so it is off unless a development setup turns it on.
	/// </summary>
	public static class DevCapProject
	{
		/// <summary>
		/// Off: DevCap removes itself on Awake and ignores capture and upload requests.
		/// </summary>
		public static bool DevCapEnable = false;

		/// <summary>
		/// Whether a failed request with no callback is worth a log line.
		/// </summary>
		public static bool OutputLogMessage = false;

		/// <summary>
		/// No report server is set up for this game.
		/// </summary>
		public static string DefaultUploadURL = string.Empty;

		/// <summary>
		/// The memo every request starts with: the time it was made.
		/// </summary>
		public static string CreateDefaultMemo()
		{
			return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value sent in the report form for key (a FieldKey name); null for a field this game
		/// has nothing for (sent empty).
		/// </summary>
		public static string KeyToFieldValue(string key, DevCapRequest request)
		{
			switch (key)
			{
			case FieldKey.ClientVersion:
				return BuildTime.BUILD_VERSION;
			case FieldKey.ClientRevision:
				return BuildTime.BUILD_REVISION;
			case FieldKey.ServerRevision:
				return NetworkContext.serverRevision;
			case FieldKey.Account:
				return PlayerContext.userID.ToString();
			case FieldKey.Platform:
				return Application.platform.ToString();
			case FieldKey.BaseURL:
				return NetworkContext.baseURL;
			case FieldKey.AssetBundleURL:
				return NetworkContext.assetURL;
			case FieldKey.Width:
				return Screen.width.ToString();
			case FieldKey.Height:
				return Screen.height.ToString();
			case FieldKey.Memo:
				return (request != null) ? request.memo : CreateDefaultMemo();
			case FieldKey.Token:
				return (request != null) ? request.token : null;
			}
			return null;
		}
	}
}
