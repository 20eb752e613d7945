/*
 * Tells whether a chara gauge belongs to the player's side.
 */
namespace Battle.UI
{
	public static class CharaGaugeTypeExtensions
	{
		public static bool IsPlayer(this CharaGaugeType self)
		{
			// Enemy, or any other value, gives false.
			return self == CharaGaugeType.Player;
		}
	}
}
