using UnityEngine;

/// <summary>
/// Version and identifier of the installed app bundle, as the native application plugin reports
/// them (the same plugin class BundleInfo.GetBankDeviceID asks). Where the plugin does not answer,
/// both give "no info", the value AssetBundleData treats as "version unknown".
/// </summary>
public class BundleVersion
{
	public const string NO_INFO = "no info";

	private const string PLUGIN_CLASS = "com.dorbetor.lanvania.dev.plugin.application.BundleVersion";

	//! バージョン名取得
	public static string GetBuildVersion()
	{
		return CallPlugin("getBuildVersion");
	}

	//! バンドルID取得
	public static string GetBundleIdentifier()
	{
		return CallPlugin("getBundleIdentifier");
	}

	private static string CallPlugin(string methodName)
	{
		AndroidJavaClass classUtil = new AndroidJavaClass(PLUGIN_CLASS);
		AndroidJavaObject objectUtil = classUtil.CallStatic<AndroidJavaObject>("Instance");
		if (objectUtil == null)
		{
			return NO_INFO;
		}
		string value = objectUtil.Call<string>(methodName);
		return string.IsNullOrEmpty(value) ? NO_INFO : value;
	}
}
