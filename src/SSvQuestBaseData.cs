/// <summary>
/// Quest record whose field names follow the server data. The open_ flags read 0 as required and 1
/// as not required.
/// </summary>
public class SSvQuestBaseData
{
	public int	id;
	public int	story_id;
	public int	cat1;			//!< 敵大種別.
	public int	cat2;			//!< 敵中種別.
	public int	cat3;			//!< 敵小種別.
	public string	name;
	public int	type;
	public int	battle_type;	// バトルタイプ.
	public short	stamina;
	public short	lv;
	public short	cost_limit;
	public int	bn;
	public int	bn_flg;
	public int	enemy_id;
	public int	stage_id;
	public int	rule;
	public int	grid;
	public int	con;
	public int	prize_type;
	public int	prize_id;
	public int	prize_num;
	public int	sp_id;
	public int open_s;				//!< 前回ストーリークリアが必要か 0:必要1:不要.
	public int open_p;				//!< 進行度カウントが必要か 0:必要1:不要.
	public int open_g;				//!< gm status クリアが必要か 0:必要1:不要.
	public int p_cnt;			    //!< クエスト進行度カウント.
	public int btl_cnt;			    //!< バトル回数.
	public short p_flg;			    //!< 進行度状態フラグ.
	public int time_limit;				//!< 制限時間.
}
