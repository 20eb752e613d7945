/// <summary>
/// Menu bar: the numbers screens pass for the top bar's help type (0 shows no help button).
/// </summary>
public partial class MenuBarManager
{
	/// <summary>
	/// The trader screens' entries, passed by CommonTraderView as its help type. Nothing in the
	/// code fixes these numbers: they are counted from 0 in the order CommonTraderView lists them.
	/// </summary>
	public enum SCENE_BTN
	{
		SChip_Trader,
		Raidp_Trader,
		Kourin_Trader,
		Touha_Trader,
		Arena_Daily,
		PilotPartsChip_Trader,
		SSChip_Trader,
		RpChip_Trader,
		CrossOmega_Trader,
	}

	/// <summary>
	/// Help page ids (SSvHelpBaseData ids) that screens name for the help button.
	/// </summary>
	public static class HelpCategory
	{
		public const int NONE = 0;
		/// <summary>
		/// The arena's help page, the one the arena menu (PvPMenuView) shows.
		/// </summary>
		public const int ARENA = 63;
		/// <summary>
		/// The guild intro's help page, as GameDef numbers it.
		/// </summary>
		public const int GUILD_INTRO = GameDef.HELP_DISP_TYPE_GUILD_INTRO;
	}

	/// <summary>
	/// Passed by the defeat event menu (DefeatMenuView) as its help type. Nothing in the code fixes
	/// the number: counted from 0, so no help button.
	/// </summary>
	public static class FooterMenuType
	{
		public const int FOOTER_MENU_COMMON = 0;
	}

	/// <summary>
	/// Passed by the domination screen (DominationView) as its help type. Nothing in the code fixes
	/// the number: counted from 0, so no help button.
	/// </summary>
	public static class BackBtnType
	{
		public const int LOBBY = 0;
	}
}
