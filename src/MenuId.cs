/// <summary>
/// Help pages of the menus, by GameDef's HELP_DISP_TYPE_* numbers.
/// </summary>
public enum MenuId
{
	UNIT_REINFORCEMENT = GameDef.HELP_DISP_TYPE_REMODEL_SELECT_UNIT,
}
