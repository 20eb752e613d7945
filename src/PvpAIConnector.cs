/// <summary>
/// Connector of the PvP battles against the AI: the formation "type" it opens PvpFormation with.
/// </summary>
public class PvpAIConnector
{
	/// <summary>
	/// PvpFormation's "type" argument, read back as an int: a quest vs battle is an attack
	/// formation (1), as Launcher.PrepareSubMenu passes it with battle_type QUEST_VS.
	/// </summary>
	public static class TYPE
	{
		public const int QUEST = 1;
	}
}
