/*
 * Holds the settings of one arena quest in plain fields: grid size, core counts and drop values,
 * map and rank border, stamina and level, enemy and waves, leader display, rules, prize and hint
 * text. There is no logic here; other code reads the fields as loaded.
 */
using Newtonsoft.Json;

/// <summary>
/// #. アリーナクエストマスタクラス
/// クエストの情報を保持するクラス
/// </summary>
public class SSvQuestArenaSeihaBaseData
{
	//********************************
	// 変数宣言部 
	//********************************
	public int				id;							// クエストID
	public int				story_id;
	public string			name;						// クエスト名
	public int				group_id;					// グループID
	public int				quest_num;					
	public int				x_grid;						// Ｘグリッド数
	public int				y_grid;						// Ｙグリッド数
	/// <summary>
	/// The four core fields hold one count each, one per core color.
	/// </summary>
	public int				red_core;
	public int				blue_core;
	public int				yellow_core;
	public int				rainbow_core;
	public int				core_drop_atk;
	public int				core_drop_death;
	public int				square;
	public int				minimap_type;
	public int				map;
	public int				rank_border;
	public short			stamina;					// スタミナ
	public short			lv;							// 推奨レベル
	public int				enemy_id;
	public int				wave_max;					// Wave数	
	public string			leader_name;				// リーダーキャラ名
	public int				leader_icon_id;				// 指揮官表示用アイコンID
	public byte				leader_limit;
	public int				stage_id;					// stage_sea_btl_anime_master_table
	public int				rule;
	public int				grid;

	public int				con;
	/// <summary>
	/// prize_type, prize_id and prize_num sit side by side as the quest's prize fields.
	/// </summary>
	public int				prize_type;
	public int				prize_id;
	public int				prize_num;
	public int				sp_id;
	public int				btl_cnt;

	public int				tran;
	public string			text_hint;
}
