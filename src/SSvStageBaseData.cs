using Newtonsoft.Json;

/// <summary>
/// #. ステージマスタのクラス
/// </summary>
public class SSvStageBaseData
{
	//********************************
	// 変数宣言部 
	//********************************
	public int		id;								// ステージID
	public string	name;							// ステージ名
	/// <summary>
	/// Stage kind as stored in the stage master.
	/// </summary>
	public int		type;							// ステージ種類
}
