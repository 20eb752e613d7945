public class SSvCampaignList
{
	public int cid;					// キャンペーンID
	/// <summary>
	/// Categories are 1 for mission clear, 2 for mission contribution and 3 for the shuffle gacha
	/// campaign.
	/// </summary>
	public int qtype;				// キャンペーンのカテゴリ ( 1:ミッションクリア、2:ミッションに挑戦した貢献度に応じたキャンペーン 3: シャッフルガチャ応援キャンペーン )
	public string name;				// キャンペーン名
	public string end;				// 終了日時
	public long end_ms;				// 終了日時ミリ秒
	public int sid;					// キャプションとか使いたかったらここ見よ
	public float param;				// このパラメータでクォータとかシャッフルボーナスの倍率を指定する
	/// <summary>
	/// Cost types are 1 for FP, 2 for QP and 3 for GP.
	/// </summary>
	public int ctype;				// コストタイプ 1: FP, 2: QP, 3:GP
}
