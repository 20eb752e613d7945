/// <summary>
/// Battle helpers on float values, called as extension methods (CharaAttack).
/// </summary>
public static class FloatExtensions
{
	/// <summary>
	/// Whether the value counts as zero in the battle's float comparisons (Constants.IsBattleNearZero).
	/// </summary>
	public static bool IsBattleNearZero(this float self)
	{
		return Constants.IsBattleNearZero(self);
	}
}
