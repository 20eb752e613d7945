/*
 * Holds one enemy spawn entry: position, combat stats, skill timing and the settings read from a
 * server enemy record. The main constructor turns that record into field values, offsetting X by a
 * start position and optionally scaling stats by raid strength. The copy constructor duplicates an
 * entry, and StartGenerate resets the per-spawn generation state before use.
 */
using DataStruct;


public partial class EnemyInfo
{
	public int eneid;							// 敵のID
	public int wait;							// 出現するまでの時間
	public int px;								// X座標
	/// <summary>
	/// Filled from the record's py value.
	/// </summary>
	public int pz;                              // Y座標
	public int hp;
	public int attack;
	public int defence;							//	防御
	public int agility;							//	素速さ
	public MOVE_TYPE move_type;					//	ギミックの動き
	public eDirectionType directionType;        // 敵の向き
	public int mana;
	public int type;							//	敵のタイプ
	public bool repeat;							//	繰り返し再登場
	public int skill_id;						//	スキルID
	public int skill_time;						//	スキルどのくらいしてきでるか
	public int first_skill;						//	実質出現時スキル？
	public int skill_notice;					//	警告演出するか

	public SSvEnemyDrop drop;					//	ドロップアイテムのデータ

	/// <summary>
	/// Stays 0 unless the enemy type is 4.
	/// </summary>
	public int raidHpMax;						// RaidHP用のMax値

	public int skl_u1;							// USkill-1 発動ターン数(use_time)
	public int skl_u2;							// USkill-2 発動確率(The possibility to be executed)
	public int skl_u3;							// USkill-3 消費マナ(use_cost)
	public int skl_u4;							// USkill-4 待ち時間(wait_time)
	public int skl_sp1;							// SPSkill-1 発動確率(The possibility to be executed)
	public int skl_sp2;							// SPSkill-2 (How to appear)
	public int skl_sp3;							// SPSkill-3 (Next appearance)
	public int skl_sp4;							// SPSkill-4 (Appearance deformation)

	public int attr1;							// スキル防御発動率
	public int attr2;							// 命中発動確率
	public int attr3;							// クリティカル発動確率
	public int attr4;							// バフ発動確率
	public int attr5;							// 必殺技ターン数

	public int generateIdx;						// そこに使われるデータのIndex
	public bool warningInfo;					// 敵出現時に警告を行うかのフラグ
	public bool isInsideAppear;					// マップ外出現が有効かを管理するフラグ

    /// <summary>
    /// A value of 1 also makes the constructor face the enemy right.
    /// </summary>
    public int seiryoku;
    public int skl_omega;

	public EnemyInfo()
	{

	}

	/// <summary>
	/// With strength given, each stat is multiplied and truncated, e.g. hp 999 × 1.5 = 1498.5
	/// becomes 1498.
	/// </summary>
	public EnemyInfo(SSvEnemy enemy, int startX, SSvRaidBattleParameter strength = null)
	{
		eneid = enemy.enemy_id;
		wait = enemy.wait_time;
		// The record's X is relative; startX shifts it, e.g. px 3 with startX 10 gives 13.
		px = enemy.px + startX;
		pz = enemy.py;
		if (strength == null)
		{
			hp = enemy.hp;
			attack = enemy.atk;
			defence = enemy.def;
			agility = enemy.agi;
		}
		else
		{
			hp = (int)((float)enemy.hp * strength.hp);
			attack = (int)((float)enemy.atk * strength.atk);
			defence = (int)((float)enemy.def * strength.def);
			agility = (int)((float)enemy.agi * strength.agi);
		}
		move_type = (MOVE_TYPE)enemy.move_type;
        seiryoku = enemy.seiryoku;
        skl_omega = enemy.skl_omega;
		// Any seiryoku other than 1 faces left.
		directionType = (enemy.seiryoku == 1 ) ? eDirectionType.Right : eDirectionType.Left;        // 1:右向き
		mana = enemy.mana;
		type = enemy.enemy_type;
		// Only 1 counts as true; any other value gives false.
		repeat = (enemy.repeat == 1) ? true : false;
		skill_id = enemy.skill_id;
		skill_time = enemy.skill_time;
		first_skill = enemy.skill_wait;
		skill_notice = enemy.skill_notice;
		drop = null;
		raidHpMax = 0;

		// Type 4 takes hp from raid_hp, replacing the value set above, so strength scaling has no
		// effect on its hp.
		if (type == 4)
		{
			hp = enemy.raid_hp;
			raidHpMax = enemy.raid_hp_max;
		}

		skl_u1 = enemy.skl_u1;
		skl_u2 = enemy.skl_u2;
		skl_u3 = enemy.skl_u3;
		skl_u4 = enemy.skl_u4;

		skl_sp1 = enemy.skl_sp1;
		skl_sp2 = enemy.skl_sp2;
		skl_sp3 = enemy.skl_sp3;
		skl_sp4 = enemy.skl_sp4;

		attr1 = enemy.attr1;
		attr2 = enemy.attr2;
		attr3 = enemy.attr3;
		attr4 = enemy.attr4;
		attr5 = enemy.attr5;
	}

	/// <summary>
	/// Generation state (generateIdx, warningInfo, isInsideAppear) is not copied; StartGenerate
	/// sets it.
	/// </summary>
	public EnemyInfo(EnemyInfo info)
	{
		eneid = info.eneid;
		wait = info.wait;
		px = info.px;
		pz = info.pz;
		hp = info.hp;
		attack = info.attack;
		defence = info.defence;
		agility = info.agility;
		move_type = info.move_type;
		seiryoku = info.seiryoku;
		directionType = info.directionType;
		mana = info.mana;
		type = info.type;
		repeat = info.repeat;
		skill_id = info.skill_id;
		skill_time = info.skill_time;
		first_skill = info.first_skill;
		skill_notice = info.skill_notice;
		drop = info.drop;
		skl_u1 = info.skl_u1;
		skl_u2 = info.skl_u2;
		skl_u3 = info.skl_u3;
		skl_u4 = info.skl_u4;
		skl_sp1 = info.skl_sp1;
		skl_sp2 = info.skl_sp2;
		skl_sp3 = info.skl_sp3;
		skl_sp4 = info.skl_sp4;
		attr1 = info.attr1;
		attr2 = info.attr2;
		attr3 = info.attr3;
		attr4 = info.attr4;
		attr5 = info.attr5;
	}
	
	// StageInfo._levelObject関連
	public void StartGenerate()
	{
		// Clears state from any earlier generation so the entry can be reused, such as for repeat
		// spawns.
		this.generateIdx = -1;

		warningInfo = false;
		isInsideAppear = false;


		// OpenWindowをするか決める
		DataStruct.IDType idType = DataStruct.IDTypeUtility.GetIDType(eneid);
		// Only Captain and MapchipKind IDs turn the warning on; isInsideAppear always stays false
		// here.
		if (idType == DataStruct.IDType.Captain || idType == DataStruct.IDType.MapchipKind)  //キャラは警告を出す
		{
			// 警告
			warningInfo = true;
		}
	}
}
