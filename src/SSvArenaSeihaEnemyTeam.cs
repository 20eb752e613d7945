/// <summary>
/// A plain server data record. The parameterless constructor lets it be created empty and filled
/// field by field.
/// </summary>
public class SSvArenaSeihaEnemyTeam{
	public int       wave_id;            //ウェーブ
	public int       wave_cnt;           //ウェーブ
	public int       wave_max;           //ウェーブ
	public int       win_cond;           //ステージ勝利条件
	/// <summary>
	/// Holds ints, unlike raid_boss_list, which holds full boss records.
	/// </summary>
	public int       [] boss_list;       //ユニット
	public SSvArenaSeihaRaidBoss [] raid_boss_list;    //レイドボス
	public int       leader;             //ユニット
	public int       posi;               //陣形
	public SSvUnit   [] unit_list;       //ユニット
	public SSvUnit   gunit;              //ユニット
	public SSvCaptain captain;           //ユニット
	public string    team_name;          //チーム名
	public int       img;                //敵チーム画像
	public string    bgm1;               //使用するBGM
	/// <summary>
	/// Switches from bgm1 under the condition given by bgm2_cond_type and bgm2_cond_val.
	/// </summary>
	public string    bgm2;               //使用する戦闘終盤BGM
	public int       bgm2_cond_type;     //戦闘終盤BGM変化条件
	public int       bgm2_cond_val;      //戦闘終盤BGM変化条件値
	public SSvArenaSeihaEnemyTeam(){}
}
