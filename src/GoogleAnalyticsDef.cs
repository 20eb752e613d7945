/// <summary>
/// Screen and action codes sent to the analytics log (Heaven.ToolLog.SetLogAction); the numbers
/// are the game's log codes, LogActionDef.
/// </summary>
public class GoogleAnalyticsDef
{
	public enum ScreenView
	{
		AppSearch = LogActionDef.COMMON_BACK,
		DefeatTeamFormation = LogActionDef.SCENE_DEFEAT_TEAMEDIT,
		DefeatTeamFormationAbilityDialog = LogActionDef.DEFEAT_TEAMEDIT_ABILITY,
		DefeatTeamFormationAutoFormation = LogActionDef.DEFEAT_TEAMEDIT_RECOMEND,
		DefeatTeamFormationUnitSelect = LogActionDef.DEFEAT_TEAMEDIT_GOTO_SELECT_UNIT,
		DefeatTeamFormationDecision = LogActionDef.DEFEAT_TEAMEDIT_SORTIE,
		DefeatUnitSelect = LogActionDef.SCENE_DEFEAT_SELECT_UNIT,
		DefeatUnitSelectSendMessageDecision = LogActionDef.DEFEAT_SELECTUNIT_DECIDE,
	}
}
