/// <summary>
/// Wave敵設定
/// </summary>
public class SSvEnemyWave
{
	/// <summary>
	/// Indexes 5 and 9 are skipped, so fields match the sheet only by name.
	/// </summary>
	public int wave_id;          //INDEX:1     Wave ID
	public int wave_cnt;          //INDEX:2     Wave数
	public int win_cond;          //INDEX:3     勝利条件
	public int time;          //INDEX:4     制限時間
	public int stage_id;          //INDEX:6     マスターステージID
	public int mapset_id;          //INDEX:7     マップ背景ID
	public string bgm;          //INDEX:8     BGMファイル名
	public string bgm_title;          //INDEX:10    BGMタイトル
	/// <summary>
	/// Enemies come from a sub sheet, not from an index column.
	/// </summary>
	public SSvEnemy[] enemy;            //sub sheet
} 
