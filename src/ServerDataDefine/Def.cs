namespace ServerDataDefine
{
	/// <summary>
	/// Codes the server and the logs share. LOG_ACTION names each analytics action by its number
	/// (LogActionDef).
	/// </summary>
	public class Def
	{
		public static class LOG_ACTION
		{
			public const int ID_70001 = LogActionDef.VS_FORMATION_PLAY_BATTLE;
			public const int ID_70002 = LogActionDef.VS_FORMATION_SET_DEFENCE;
		}
	}
}
