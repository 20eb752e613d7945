/// <summary>
/// Plain data holder for one quest's base data: position, map, rule, reward and stage values. Every
/// field starts at its default.
/// </summary>
public class SSvQuestSeihaBaseData{
	public int       id;
	public int       story_id;
	public string    name;
	public int       group_id;
	public int       quest_num;
	public int       x_grid;
	public int       y_grid;
	public int       red_core;
	public int       blue_core;
	public int       yellow_core;
	public int       rainbow_core;
	public int       square;
	public int       minimap_type;
	public int       map;
	/// <summary>
	/// stamina and lv are short, so their values must fit a 16-bit signed range.
	/// </summary>
	public short     stamina;          //スタミナ
	public short     lv;
	public int       enemy_id;
	public int       stage_id;
	public int       rule;
	public int       grid;
	public int       con;              //勝利条件
	public int       prize_type;
	public int       prize_id;
	public int       prize_num;
	public int       sp_id;
	public int       btl_cnt;
	public SSvQuestSeihaBaseData() {}
}
