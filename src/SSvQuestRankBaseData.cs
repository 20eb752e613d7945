/// <summary>
/// クエストランクテーブル
/// </summary>
public class SSvQuestRankBaseData
{
	// クエストID
	public int quest_id;
	// 項目名1 (ex.下限数値(上)等)
	public string topic1;
	// 項目名2 (ex.下限数値(下)等)
	public string topic2;
	// 項目名3
	public string topic3;
	// 条件値1
	public int c_val1;
	// 条件値2
	public int c_val2;
	// 条件値3
	public int c_val3;
	// 条件タイプ1 1：ターン数 2：時間(ms) 3：ボス以外の敵ユニット撃退数 4：残過負荷数
	public int qrtype1;
	// 条件タイプ2 ( マスタ-内容区分.quest_rank_typeを参照 )
	public int qrtype2;
	// 条件タイプ3 ( マスタ-内容区分.quest_rank_typeを参照 )
	public int qrtype3;
	// 報酬タイプ ( リソース種別マスタ.ゲーム内容でID指定 )
	public int p_type;
	// 報酬ID
	public int p_id;
	// 報酬数
	public int p_num;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SSvQuestRankBaseData()
	{
		// クエストID
		quest_id = 0;
		// 条件値1
		c_val1 = 0;
		// 条件値2
		c_val2 = 0;
		// 条件値3
		c_val3 = 0;
		// 条件タイプ1 1：ターン数 2：時間(ms) 3：ボス以外の敵ユニット撃退数 4：残過負荷数
		qrtype1 = 0;
		// 条件タイプ2 ( マスタ-内容区分.quest_rank_typeを参照 )
		qrtype2 = 0;
		// 条件タイプ3 ( マスタ-内容区分.quest_rank_typeを参照 )
		qrtype3 = 0;
		// 報酬タイプ ( リソース種別マスタ.ゲーム内容でID指定 )
		p_type = 0;
		// 報酬ID
		p_id = 0;
		// 報酬数
		p_num = 0;
	}

}
