/*
 * Keeps a single debug component on its own GameObject. Create builds that GameObject only while
 * instance is null and returns the stored instance. Instance may still be null if Create has not
 * run. Awake deletes the stored range damage color preference whenever the component starts.
 */
using UnityEngine;
using Battle;

/// <summary>
/// デバッグ用のバトルパラメータ管理。
/// </summary>
public class DebugBattleParam : MonoBehaviour 
{
	const string key_range_damage_color = "debug_range_damage_color";

	public static DebugBattleParam instance;

	/// <summary>
	/// 作成処理
	/// </summary>
	public static DebugBattleParam Create() 
	{
		if(DebugBattleParam.instance == null) {
			GameObject bparn_go = new GameObject("DebugBattleParam");
			instance = bparn_go.AddComponent<DebugBattleParam>();
		}
		return DebugBattleParam.instance;
	}

	/// <summary>
	/// インスタンス
	/// </summary>
	public static DebugBattleParam Instance
	{
		get { return instance; }
	}

	void Awake() 
	{
		if (PlayerPrefs.HasKey(key_range_damage_color))
		{
			PlayerPrefs.DeleteKey(key_range_damage_color);
		}
		
	}

	/// <summary>
	/// 後始末
	/// </summary>
	void OnDestroy () {
	
	}
	
}
