/// <summary>
/// Tutorial steps and the help pages that a screen's menu bar opens. The help ids of the trader
/// pages are not known here; 0 keeps the help button hidden (as HelpDef does).
/// </summary>
public static class TutorialStep
{
	public const int GASHA_TUTORIAL = TutorialDef.TUTORIAL_STEP_GASHA;

	public const int HELP_TOKEN_TRADER = 0;

	public const int HELP_TOKEN_TRADER_SHIP = 0;

	public const int HELP_TOKEN_TRADER_PARTS = 0;

	public const int HELP_TOKEN_TRADER_VPARTS = 0;
}
