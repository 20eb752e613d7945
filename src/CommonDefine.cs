/// <summary>
/// Values shared across the menus.
/// </summary>
public static class CommonDefine
{
	/// <summary>
	/// The premium pack state sent by the server (p_icon): n >= 0 is the days left (UTC), -1 not
	/// bought, -2 ended.
	/// </summary>
	public static class PremiumPackState
	{
		public const int DEACTIVE = -1;
		public const int EXPIRED = -2;
	}
}
