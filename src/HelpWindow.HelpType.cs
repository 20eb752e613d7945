public partial class HelpWindow
{
	/// <summary>
	/// ヘルプの種類 (GameDef.HELP_DISP_TYPE_*)
	/// </summary>
	public static class HelpType
	{
		public const int MULTI_MAP = GameDef.HELP_DISP_TYPE_MULT_MAP;
	}
}
