/// <summary>
/// Values shared across the menus.
/// </summary>
public static class CommonDefine
{
	/// <summary>
	/// The premium pack state sent by the server (p_icon): 0 not on sale, 1 ended (its missions
	/// left over), 2 on sale.
	/// </summary>
	public static class PremiumPackState
	{
		public const int DEACTIVE = 0;
		public const int EXPIRED = 1;
	}
}
