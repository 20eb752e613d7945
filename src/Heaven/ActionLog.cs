/*
 * Gives ActionLog.ACTION_CODE, the menu-click log ids, fixed at 1 to 3.
 */
namespace Heaven
{
	public partial class ActionLog
	{
		/// <summary>
		/// 操作ログの種類: メニュー
		/// </summary>
		public static class ACTION_CODE
		{
			public const int QUESTMENU_CLICK = 1;
			public const int ARENAMENU_CLICK = 2;
			public const int CONQUESTMENU_CLICK = 3;
		}
	}
}
