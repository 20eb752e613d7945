/// <summary>
/// Battle rule codes of a quest (SSvQuestBaseData.rule), by the names daBattleRule reads them
/// with; the numbers are GameDef's BATTLE_RULE_* codes.
/// </summary>
public static class BATTLE_RULE
{
	public const int PLOT = GameDef.BATTLE_RULE_BATTLE_SHIP;				// 艦隊VS
	public const int ORIGINAL1 = GameDef.BATTLE_RULE_ORIGINAL;				// エリア奪取戦
	public const int ORIGINAL2 = GameDef.BATTLE_RULE_BOTH_SIDES;			// 全滅戦
	public const int ORIGINAL3 = GameDef.BATTLE_RULE_RAID;					// イベント戦闘
	public const int BATTLESHIP_UD = GameDef.BATTLE_RULE_UNIT_DEATH;		// ユニット討伐戦
	public const int BATTLESHIP_ND = GameDef.BATTLE_RULE_BATTLE_SHIP_DAMAGE;	// 艦隊VS共通問題
	public const int PVP_DEFAULT = GameDef.BATTLE_RULE_PVP_DEFAULT;		// PVPデフォルトルール
	public const int PVP_FAST = GameDef.BATTLE_RULE_PVP_NONE_CORE;		// PVPコア削除ルール
	public const int PVP_SIMPLE = GameDef.BATTLE_RULE_PVP_FULLAUTO;		// PVPフルオートルール
}
