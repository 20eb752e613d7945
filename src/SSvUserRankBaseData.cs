/// <summary>
/// ユーザーランクテーブル
/// </summary>
public class SSvUserRankBaseData
{
	// ランク
	public int rank;
	// 獲得経験値
	public int exp;
	// プレイヤースタミナ回復上限
	public int sta;
	// プレイヤーコスト
	public int cost;
	// フレンド上限
	public int fri;
	// 現在のランクに到達時に回されるコンテニューリワード内容
	public int[] cont_rel;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SSvUserRankBaseData()
	{
		// ランク
		rank = 0;
		// 獲得経験値
		exp = 0;
		// プレイヤースタミナ回復上限
		sta = 0;
		// プレイヤーコスト
		cost = 0;
		// フレンド上限
		fri = 0;
		// 現在のランクに到達時に回されるコンテニューリワード内容
		cont_rel = null;
	}

}
