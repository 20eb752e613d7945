namespace SimpleDownloader
{
	/// <summary>
	/// The callers' front for Control: reserves files one by one and downloads them together, or
	/// downloads a single file at once.
	/// </summary>
	public static class Manager
	{
		public static void ReserveFile(string path_)
		{
			Control.Reserve(AssetType.File, path_);
		}

		public static void ReserveDownload(System.Action<Control.State> onFinished_ = null, bool isAssetLoad_ = true)
		{
			Control.ReserveDownload(onFinished_, isAssetLoad_);
		}

		public static void DownloadFile(string path_, System.Action<Control.State> onFinished_ = null, bool isAssetLoad_ = true)
		{
			Control.Download(AssetType.File, path_, onFinished_, isAssetLoad_);
		}
	}
}
