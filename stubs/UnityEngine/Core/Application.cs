// Stand-in for Unity's UnityEngine.Application: folders, platform, language and frame rate of the
// running player, level loads and Quit. The start sets the folders (or the environment variables
// UNITY_PERSISTENT_DATA_PATH and UNITY_DATA_PATH) and may set the platform (default LinuxPlayer).
// Quit only raises Engine.QuitRequested for the start to act on; OpenURL opens nothing; the
// advertising identifier is not there.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string s_PersistentDataPath;
		private static string s_DataPath;
		private static RuntimePlatform s_Platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// The frame rate starts at 30 in this stub, whereas Unity's targetFrameRate defaults to
		/// -1, meaning the platform's own rate.
		/// </summary>
		private static int s_TargetFrameRate = 30;

		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					s_PersistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(s_PersistentDataPath))
					{
						s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
					}
					Directory.CreateDirectory(s_PersistentDataPath);
				}
				return s_PersistentDataPath;
			}
			set
			{
				s_PersistentDataPath = value;
				if (!string.IsNullOrEmpty(value))
				{
					Directory.CreateDirectory(value);
				}
			}
		}

		public static string dataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					s_DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
					if (string.IsNullOrEmpty(s_DataPath))
					{
						s_DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
					}
				}
				return s_DataPath;
			}
			set { s_DataPath = value; }
		}

		public static RuntimePlatform platform
		{
			get { return s_Platform; }
			set { s_Platform = value; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only Japanese and English are recognized; any other UI culture gives Unknown,
				// whereas Unity reports many more languages.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
				case "ja":
					return SystemLanguage.Japanese;
				case "en":
					return SystemLanguage.English;
				}
				return SystemLanguage.Unknown;
			}
		}

		public static int targetFrameRate
		{
			get { return s_TargetFrameRate; }
			set { s_TargetFrameRate = value; }
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
		}

		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
		{
			// The callback is never called in this stub, while Unity calls it with the identifier
			// on platforms that support one.
			return false;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Engine.LoadLevel(levelName, false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Engine.LoadLevel(index.ToString(CultureInfo.InvariantCulture), false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Engine.LoadLevel(levelName, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			return Engine.LoadLevel(index.ToString(CultureInfo.InvariantCulture), true);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Unknown = 42
	}
}
