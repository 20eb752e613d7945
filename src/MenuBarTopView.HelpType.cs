/// <summary>
/// Top menu bar: the help pages a screen can name for its help button. NONE (0) shows no help
/// button.
/// </summary>
public partial class MenuBarTopView
{
	public enum HelpType
	{
		NONE = 0,
		// The help ids of these pages are not known here; 0 keeps the help button hidden.
		PVP = 0,
		PVP_DEF = 0,
		PVP_DETAIL = 0,
		VS_QUEST_SETTING = 0,
		MULTI_SETTING = 0
	}
}
