/// <summary>
/// Same layout as SSvArenaSeihaEnemyTeam except for the raid boss element type.
/// </summary>
public class SSvMultiBattleEnemyTeam{
	public int       wave_id;            //ウェーブ
	public int       wave_cnt;           //ウェーブ
	public int       wave_max;           //ウェーブ
	public int       win_cond;           //ステージ勝利条件
	public int       [] boss_list;       //ユニット
	public SSvMultiBattleRaidBoss [] raid_boss_list;    //レイドボス
	public int       leader;             //ユニット
	/// <summary>
	/// Only the values 0 and 1 are named in the field's own comment.
	/// </summary>
	public int       posi;               //陣形（0=教会陣、1=魚鱗の陣）
	public SSvUnit   [] unit_list;       //ユニット
	public SSvUnit   gunit;              //ユニット
	public SSvCaptain captain;           //ユニット
	public string    team_name;          //チーム名
	public int       img;                //敵チーム画像
	public string    bgm1;               //使用するBGM
	public string    bgm2;               //使用する戦闘終盤BGM
	public int       bgm2_cond_type;     //戦闘終盤BGM変化条件
	public int       bgm2_cond_val;      //戦闘終盤BGM変化条件値
	public SSvMultiBattleEnemyTeam() {}
}
