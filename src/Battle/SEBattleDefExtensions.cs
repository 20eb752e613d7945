/*
 * Maps each battle sound-effect enum value to the string name used to look up its sound, through
 * one switch with a literal per value. Names follow the pattern SE_BATTLE_ plus the member name,
 * with one exception below. Values without a case come back as an empty string.
 */
namespace Battle
{
	namespace Sound
	{
		public static class SEBattleDefExtensions
		{
			public static string ToSEName( this SEBattleDef self )
			{
				switch( self )
				{
				case SEBattleDef.AVOID:				return "SE_BATTLE_AVOID";
				case SEBattleDef.BOSS_APPEAR:		return "SE_BATTLE_BOSS_APPEAR";
				case SEBattleDef.BUFF_SKILL:		return "SE_BATTLE_BUFF_SKILL";
				case SEBattleDef.BUTTON_SKILL_MIND:	return "SE_BATTLE_BUTTON_SKILL_MIND";
				case SEBattleDef.CAPTAIN_CUTIN:		return "SE_BATTLE_CAPTAIN_CUTIN";
				case SEBattleDef.DEBUFF_SKILL:		return "SE_BATTLE_DEBUFF_SKILL";
				case SEBattleDef.DISPLAY_CONTAINER:	return "SE_BATTLE_DISPLAY_CONTAINER";
				case SEBattleDef.DROP_CONTAINER:	return "SE_BATTLE_DROP_CONTAINER";
				case SEBattleDef.DROP_MANA:			return "SE_BATTLE_DROP_MANA";
				case SEBattleDef.EXP_COUNT_UP:		return "SE_BATTLE_EXP_COUNT_UP";
				case SEBattleDef.GOLD_COUNT_UP:		return "SE_BATTLE_GOLD_COUNT_UP";
				case SEBattleDef.GUARD:				return "SE_BATTLE_GUARD";
				case SEBattleDef.HEAL_SKILL:		return "SE_BATTLE_HEAL_SKILL";
				case SEBattleDef.MIND_CUTIN:		return "SE_BATTLE_MIND_CUTIN";
				case SEBattleDef.MOVE_CONTAINER_1:	return "SE_BATTLE_MOVE_CONTAINER_1";
				case SEBattleDef.MOVE_CONTAINER_2:	return "SE_BATTLE_MOVE_CONTAINER_2";
				case SEBattleDef.MOVE_MANA_1:		return "SE_BATTLE_MOVE_MANA_1";
				case SEBattleDef.MOVE_MANA_2:		return "SE_BATTLE_MOVE_MANA_2";
				case SEBattleDef.NOTIFY_MIND:		return "SE_BATTLE_NOTIFY_MIND";
				case SEBattleDef.NOTIFY_SKILL:		return "SE_BATTLE_NOTIFY_SKILL";
				case SEBattleDef.RESULT_LOSE:		return "SE_BATTLE_RESULT_LOSE";
				case SEBattleDef.RESULT_WIN:		return "SE_BATTLE_RESULT_WIN";
				case SEBattleDef.SELECT_TARGET:		return "SE_BATTLE_SELECT_TARGET";
				case SEBattleDef.SELECT_UNIT:		return "SE_BATTLE_SELECT_UNIT";
				case SEBattleDef.SHADOW_CLONING:	return "SE_BATTLE_SHADOW_CLONING";
				case SEBattleDef.SHIP_HANGER:		return "SE_BATTLE_SHIP_HANGER";
				case SEBattleDef.TITLE_TELOP:		return "SE_BATTLE_TITLE_TELOP";
				case SEBattleDef.UNIT_APPEAR:		return "SE_BATTLE_UNIT_APPEAR";
				case SEBattleDef.UNIT_EXPLOSION:	return "SE_BATTLE_UNIT_EXPLOSION";
				case SEBattleDef.WAVE_CHANGE:		return "SE_BATTLE_WAVE_CHANGE";
					
				// NOTIFY_XOMEGA breaks the SE_BATTLE_ plus member-name pattern, so this string has
				// to be kept in step by hand if either side is renamed.
				case SEBattleDef.NOTIFY_XOMEGA:		return "SE_BATTLE_NOTIFY_CROSSOMEGA_SKILL";
				// Any value not listed above, including ones added to the enum later, falls
				// through to an empty string rather than throwing, so callers can receive an empty
				// name.
				default:							return string.Empty;
				}
			}
		}
	}
}
