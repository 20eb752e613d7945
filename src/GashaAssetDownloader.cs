using System;
using System.Collections.Generic;

/// <summary>
/// Loads the asset of a gasha's 3D banner (AssetPathUtil.GashaBanner3DNameToFullPath) through the
/// asset bundle manager, one banner at a time. Abort drops the load in progress, so its callback
/// never runs; ExitBanner releases the banner shown last and UnloadBanner every banner loaded.
/// </summary>
public static class GashaAssetDownloader
{
	private static string loadingPath = null;

	private static List<string> loadedPaths = new List<string>();

	/// <summary>
	/// バナーのアセットをダウンロードしてロードし、終わったらonLoadedを呼ぶ
	/// </summary>
	/// <returns>ロードを始めたか</returns>
	public static bool StartDownloadLoad(string bannerName, Action onLoaded)
	{
		string path = AssetPathUtil.GashaBanner3DNameToFullPath(bannerName);
		loadingPath = path;
		bool started = AssetBundleManager.LoadAsset(new string[] { path }, (bool success) =>
		{
			if (loadingPath != path)
			{
				return;
			}
			loadingPath = null;
			if (!success)
			{
				return;
			}
			loadedPaths.Remove(path);
			loadedPaths.Add(path);
			if (onLoaded != null)
			{
				onLoaded();
			}
		});
		if (!started && loadingPath == path)
		{
			loadingPath = null;
		}
		return started;
	}

	/// <summary>
	/// ロード待ちのバナーを止める
	/// </summary>
	public static void Abort()
	{
		loadingPath = null;
	}

	/// <summary>
	/// 最後に出したバナーを解放する
	/// </summary>
	public static void ExitBanner()
	{
		if (loadedPaths.Count > 0)
		{
			string path = loadedPaths[loadedPaths.Count - 1];
			loadedPaths.RemoveAt(loadedPaths.Count - 1);
			AssetBundleManager.UnloadAsset(new string[] { path });
		}
	}

	/// <summary>
	/// ロードしたバナーをすべて解放する
	/// </summary>
	public static void UnloadBanner()
	{
		if (loadedPaths.Count > 0)
		{
			AssetBundleManager.UnloadAsset(loadedPaths.ToArray());
			loadedPaths.Clear();
		}
	}
}
