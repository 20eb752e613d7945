/// <summary>
/// Log codes under the names the unit reinforcement screen uses; the numbers are LogActionDef's.
/// </summary>
public static class ActionCode
{
	public const int UNIT_ENHANCEMENT_02001 = LogActionDef.REINFORCE_SELECT_UNIT;
	public const int UNIT_ENHANCEMENT_02002 = LogActionDef.REINFORCE_EXEC;
	public const int UNIT_ENHANCEMENT_02003 = LogActionDef.REINFORCE_EXEC_BONUS;
}
