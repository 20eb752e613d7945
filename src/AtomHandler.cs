/*
 * Static bridge to an Android plugin object, plus two PlayerPrefs helpers for a stored URL scheme
 * list. The plugin instance is fetched once through a static Instance call on a Java class and is
 * reused by every later call.
 */
using System;
using System.Text;
using UnityEngine;

public class AtomHandler
{
	/// <summary>
	/// AndroidPlugin本体 (シングルトン).
	/// </summary>
	private static AndroidJavaObject sm_AndroidPlugin = null;
	private static AndroidJavaObject AndroidPlugin{
		get{
			if(sm_AndroidPlugin == null){
				AndroidJavaClass cls_Activity = new AndroidJavaClass("com.dorbetor.lanvania.dev.plugin.atom.AtomHandler");
				sm_AndroidPlugin = cls_Activity.CallStatic<AndroidJavaObject>("Instance");
			}	
			return sm_AndroidPlugin;
		}
	}
	
	/// <summary>
	/// インテントをURLスキームにより解析する
	/// </summary>
	public static bool AnalyzeCustomScheme(){
		return AndroidPlugin.Call<bool>("analyzeCustomScheme");
	}

	/// <summary>
	/// 準備完了か
	/// </summary>
	public static bool IsReady(){
		return AndroidPlugin.Call<bool>("isReady");
	}

	/// <summary>
	/// platformFuncUrlSchemeListの取得
	/// </summary>
	public static string GetURLSchemeList(string key)
	{
		// Returns an empty string when nothing is stored under the key.
		return PlayerPrefs.GetString(key, String.Empty);
	}

	/// <summary>
	/// platformFuncUrlSchemeListのアップデート
	/// </summary>
	public static void SetURLSchemeList (string key, string urlString)
	{
		PlayerPrefs.SetString(key, urlString);
	}

}
