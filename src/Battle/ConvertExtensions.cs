/*
 * Maps data enums to search tags. Unmatched character types fall back to TagChara.All, but
 * unmatched move types fall back to TagMove.Chara rather than TagMove.All.
 */
namespace Battle
{
	namespace Extensions
	{
		public static class ConvertExtensions
		{
			public static TagChara ToCharaTag( this eCharaType self )
			{
				switch ( self )
				{
				case eCharaType.PLAYER: return TagChara.Player;
				case eCharaType.ENEMY: return TagChara.Enemy;
				}
				return TagChara.All;
			}

			public static TagMove ToMoveTag( this MOVE_TYPE self )
			{
				switch ( self )
				{
				case MOVE_TYPE.SHIP: return TagMove.Ship;
				case MOVE_TYPE.MAP_CHIP: return TagMove.MapChip;
				}
				return TagMove.Chara;
			}
		}
	}
}
