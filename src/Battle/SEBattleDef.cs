namespace Battle
{
	namespace Sound
	{
		/// <summary>
		/// Battle sound effect ids; SEBattleDefExtensions.ToSEName gives each one its cue name.
		/// </summary>
		public enum SEBattleDef
		{
			AVOID,
			BOSS_APPEAR,
			BUFF_SKILL,
			BUTTON_SKILL_MIND,
			CAPTAIN_CUTIN,
			DEBUFF_SKILL,
			DISPLAY_CONTAINER,
			DROP_CONTAINER,
			DROP_MANA,
			EXP_COUNT_UP,
			GOLD_COUNT_UP,
			GUARD,
			HEAL_SKILL,
			MIND_CUTIN,
			MOVE_CONTAINER_1,
			MOVE_CONTAINER_2,
			MOVE_MANA_1,
			MOVE_MANA_2,
			NOTIFY_MIND,
			NOTIFY_SKILL,
			NOTIFY_XOMEGA,
			RESULT_LOSE,
			RESULT_WIN,
			SELECT_TARGET,
			SELECT_UNIT,
			SHADOW_CLONING,
			SHIP_HANGER,
			TITLE_TELOP,
			UNIT_APPEAR,
			UNIT_EXPLOSION,
			WAVE_CHANGE
		}
	}
}
