/*
 * Holds one raid boss record: its key and the level of the attack skill it uses.
 */
using Newtonsoft.Json;


public class SSvArenaSeihaRaidBoss
{
	//********************************
	// 変数宣言部 
	//********************************
	// RaidBossList格納クラス
	public int raid_boss_id;			// pk
	public int atk_skill_id;			// skill_raid_atk_master_table.id
	public int atk_skill_lv;
}
