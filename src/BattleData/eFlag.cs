namespace BattleData
{
	/// <summary>
	/// Value of an on/off ability parameter in the skill data; AbilityMaker reads a parameter as set when it
	/// equals Yes.
	/// </summary>
	public enum eFlag
	{
		Yes = 1,
	}
}
