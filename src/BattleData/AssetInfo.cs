namespace BattleData
{
	/// <summary>
	/// SSSアセットの情報
	/// </summary>
	public class AssetInfo
	{
		/// <summary>
		/// SSSのタイプ
		/// </summary>
		public AssetType AssetType;
		
		///  <summary>
		///  SSSのデータ名
		///  </summary>
		public string   DataName;
		
		///  <summary>
		///  Directoryの時の完全一致条件を変更させるフラグ。startMatch = trueだと前方一致になります。
		///  </summary>
		public bool     StartMatch;
		
		///  <summary>
		///  コンストラクタ
		///  </summary>
		public AssetInfo(AssetType assetType, string dataName, bool startMatch)
		{
			// StartMatch only has meaning for Directory entries; File and Tag always pass false.
			this.AssetType  = assetType;
			this.DataName   = dataName;
			this.StartMatch = startMatch;
		}
		
		/// <summary>
		/// Fileの初期化
		/// </summary>
		public static AssetInfo File(string filename)
		{
			return new AssetInfo(BattleData.AssetType.File, filename, false);
		}
		
		/// <summary>
		/// Directoryの初期化
		/// </summary>
		public static AssetInfo Dir(string dirname, bool startMatch = false)
		{
			return new AssetInfo(BattleData.AssetType.Directory, dirname, startMatch);
		}
		
		/// <summary>
		/// Tagの初期化
		/// </summary>
		public static AssetInfo Tag(string tag)
		{
			return new AssetInfo(BattleData.AssetType.Tag, tag, false);
		}

		/// <summary>
		/// ログ表示用
		/// </summary>
		public override string ToString ()
		{
			string log = AssetType.ToString() + ":";
			log += DataName;
			if (AssetType == BattleData.AssetType.Directory)
			{
				// Only the flag name is appended for directories, whether it is true or false, so
				// the log does not show its value.
				log += ":StartMatch";
			}
			return log;
		}
	}
}
