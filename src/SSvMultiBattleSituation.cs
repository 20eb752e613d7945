/// <summary>
/// Plain data holder for one multiplayer battle situation: quest, map, rule, reward and leader
/// values, plus boss and combo state. The empty constructor leaves every field at its default, so
/// strings are null and numbers are zero.
/// </summary>
public class SSvMultiBattleSituation {
	public int       enemy_type;       //エネミー種類（0=通常エネミー、1=プレイヤー、2=AI、3=NPC）
	public int       situation_id;     //シチュエーションID
	public int       story_id;         //ストーリーID
	public string    name;
	public int       red_core;
	public int       blue_core;
	public int       yellow_core;
	public int       rainbow_core;
	public int       core_drop_atk;
	public int       core_drop_death;
	public int       square;
	public int       minimap_type;
	public int       map;
	/// <summary>
	/// stamina and lv are short and leader_limit is a byte, so their values must fit 16-bit signed
	/// and 0 to 255 ranges.
	/// </summary>
	public short     stamina;          //スタミナ
	public int       btl_cnt;
	public short     lv;
	public int       enemy_id;
	public int       wave_max;
	public string    leader_name;      //リーダー名（プレイヤー、AI、NPCのみ）
	public int       leader_icon_id;   //リーダーアイコンID（プレイヤー、AI、NPCのみ）
	public byte      leader_limit;     //リーダーの覚醒数（プレイヤー、AI、NPCのみ）
	public int       stage_id;         //ステージID 連番
	public int       battle_rule;
	public int       rule_param;
	public int       grid;
	public int       con;              //勝利条件
	public int       box_type;
	public int       box_num;
	public int       boss_lv;          //エネミーなら未使用
	/// <summary>
	/// boss_hp, boss_hp_max and combo_end_tm are long, so they hold values beyond the int range
	/// that the other counters use.
	/// </summary>
	public long      boss_hp;          //エネミーなら未使用
	public long      boss_hp_max;      //エネミーなら未使用
	public int       combo_cnt;        //エネミーなら未使用
	public float     damage_bns;       //エネミーなら未使用
	public long      combo_end_tm;     //エネミーなら未使用
	public int       time_limit_base;
	public int       time_limit_param;
	public SSvMultiBattleSituation() {}
}
