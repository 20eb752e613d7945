namespace Multi
{
	namespace Sound
	{
		/// <summary>
		/// Multi battle sound effect ids. NONE plays nothing (SeManager.StopSE checks it); the cue
		/// name of each other id is "SE_" and the id's own name (SEMultiDefExtensions).
		/// </summary>
		public enum SEMultiDef
		{
			NONE = 0,
			BIG_BOSS_BROKEN1,
			BIG_BOSS_BROKEN_EXPLOSION,
			BOSS_WARNING,
			EXPLOSION,
			GOLD_ENEMY,
			MIDDLE_BOSS_EXPLOSION,
			SEARCH_ACTIVE,
			SEARCH_CUTIN
		}
	}
}
