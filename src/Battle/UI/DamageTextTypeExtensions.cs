namespace Battle.UI
{
	/// <summary>
	/// How each kind of damage text moves and how large it is (TxtDamage): critical and skill
	/// hits shake in place, the others rise. The code gives no figures for the sizes and the
	/// shake; the ones here are chosen so that strong hits stand out.
	/// </summary>
	public static class DamageTextTypeExtensions
	{
		private const int BaseFontSize = 28;

		public static bool IsMoveRandom(this DamageTextType self)
		{
			return self == DamageTextType.Critical || self == DamageTextType.Skill;
		}

		public static bool IsMoveUp(this DamageTextType self)
		{
			return !self.IsMoveRandom();
		}

		/// <summary>
		/// Largest shake of the text each way, in its local units.
		/// </summary>
		public static float ToRandomMoveRnage(this DamageTextType self)
		{
			switch (self)
			{
			case DamageTextType.Critical: return 4f;
			case DamageTextType.Skill: return 3f;
			}
			return 0f;
		}

		public static int ToFontSize(this DamageTextType self)
		{
			switch (self)
			{
			case DamageTextType.Critical: return BaseFontSize + 8;
			case DamageTextType.Skill: return BaseFontSize + 6;
			case DamageTextType.Weak:
			case DamageTextType.Protect: return BaseFontSize - 4;
			}
			return BaseFontSize;
		}
	}
}
