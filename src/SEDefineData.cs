/*
 * Reads a JSON text holding a cue sheet name under "sheet" and a name-to-index object under
 * "index". Cue indices can then be looked up by name, with InvalidCueIndex as the fallback.
 */
using UnityEngine;
using System.Collections.Generic;

// プログラムからサウンドキューを呼び出すためのクラス
public class SEDefineData
{
	// 無効なキューインデックス
	public const int InvalidCueIndex = -1;

    private bool isInitialized = false;
	// Sheetのキー
	public const string JsonKeySheet = "sheet";

	// Indexのキー
	public const string JsonKeyIndex = "index";

	// CueのDictionary
	private Dictionary<string, int> cueIndices = new Dictionary<string, int>();

	// cueSheetの名前
	private string cueSheetName = string.Empty;
	public string CueSheetName{ get{ return this.cueSheetName; } }

	// インデクサ
	public int this[string name] {
		get {
			// Passes InvalidCueIndex as the fallback, so a name that was never parsed yields -1.
			return this.cueIndices.GetSafely(name, InvalidCueIndex);
		}
	}
    public bool IsInitialized
    {
        get { return isInitialized; }
    }

    // 解析する
    public void Parse(string jsonText)
	{
		// Empty input returns before IsInitialized is set, so the object stays uninitialized.
		if (jsonText.IsNullOrEmpty()) { return; }
        var json = MiniJSON.Json.Deserialize(jsonText);
		if (json is Dictionary<string, object>)
		{
			var baseDic = (Dictionary<string, object>)json;
			// cueSheetをセットする
			if (baseDic.ContainsKey(JsonKeySheet))
			{
				// The cast throws InvalidCastException if the sheet value is not a JSON string.
				this.cueSheetName = (string)baseDic[JsonKeySheet];
			}
			// Indicesを解析する
			if (baseDic.ContainsKey(JsonKeyIndex) && baseDic[JsonKeyIndex] is Dictionary<string, object>)
			{
				var indexDic = (Dictionary<string, object>)baseDic[JsonKeyIndex];
				// Each value goes through Convert.ToInt32, so a JSON number 12 becomes 12.
				// Dictionary.Add throws if the same key is parsed twice, for example when Parse
				// runs a second time on the same object.
				foreach (string key in indexDic.Keys)
				{
					// int型に変換して登録する
					this.cueIndices.Add(key, System.Convert.ToInt32(indexDic[key]));
				}
			}
		}
        // Set after any input that is not empty, even when the JSON root is not an object and
        // nothing was read.
        isInitialized = true;
	}
}
