/*
 * System-option log ids as plain int constants, numbered 1 to 4 in order.
 */
namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: システムオプション
	/// </summary>
	public static class LogActionId
	{
		public const int SYSTEM_OPTION = 1;
		public const int SYSOPTION_BEGIN = 2;
		public const int SYSOPTION_MESSAGE_BACK = 3;
		public const int SYSTEM_OPTION_TWITTER = 4;
	}
}
