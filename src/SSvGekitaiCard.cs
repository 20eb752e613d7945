using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Full card state as the server sends it; the second set of factors sits alongside the base stats.
/// </summary>
public class SSvGekitaiCard
{
	public long uniq_id;	// Presentation card unique ID
	public int type;		// Presentation card type
	public int bid;			// Presentation card basic factor
	public byte is_lock;	// Lock flag
	public byte limit;				// Breaker against circle limit
	public int exp;			// Experience value
	public int lv;			// level
	public int hp;			// HP
	public int atk;			// offense
	public int def;			// difence
	public int agi;			// agility
	public float mov;		// Move power
	public int hp2;			// HP factor 2
	public int atk2;		// Offensive factor 2
	public int def2;		// Defensive factor 2
	public int agi2;		// Agility factor 2
	public float mov2;		// Movement factor 2
	public int rec;			// recast
	public int total;		// Comprehensive
	public int total2;		// Comprehensive factor 2
	public int f1_lv;		// Friendship parameters: question
	public int f2_lv;		// Friendship parameter: Omiai
	public int f3_lv;		// Friendship parameter: work
	public int m1_lv;		// Motivation parameter: Question
	public int m2_lv;		// Motivation parameter: Omiai
	public int m3_lv;		// Motivation parameter: work
	public int btl_finish;	// Number of battles
	public int btl_mind;	// Cutthrough value
	public byte cstm_hp;	// Additional calibration HP
	public byte cstm_atk;	// Additional calibration offense
	public byte cstm_def;	// Additional calibration difence
	public byte cstm_agi;	// Additional calibration agility
	public int bns1;		// Favorite preferences
	public int bns2;		// Cross-point bonus amount
	public int bns3;		// Team bonus amount
	public int team;		// team
	public int p_chip_bid;	// PilotChip Basic ID
	/// <summary>
	/// Personalized ID of the uniform.
	/// </summary>
	public int pc_personalize_id;	// 個別化済み制服ID
	public string	image;	// Main illustration
	/// <summary>
	/// Live2D data reference for this card.
	/// </summary>
	public string   live2d;	// Live2D data
	public byte 	u1_flg;	// Uniform 1 Release flag
	public byte 	u2_flg;	// Uniform 2 Release flag
	public byte 	u3_flg;	// Uniform 3 Release flag
	public byte 	u4_flg;	// Uniform 4 Release flag
	/// <summary>
	/// Title bonus flag stored in a byte.
	/// </summary>
	public byte	title_bonus;// Title bonus flag
	public int skl_omega;	// Omega skill level
	public int skl_xomega;	// Exceed Omega Skill Level
}
