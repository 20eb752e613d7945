/*
 * Fixed unit indices used by the battle tutorial steps.
 */
namespace Battle.Tutorial.Internal
{
	public class BTSConstants
	{
		public const int MoveWaitCharaIndex = 0;
		public const int HealWaitCharaIndex = 1;
	}
}
