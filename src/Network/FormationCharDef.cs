namespace Network
{
	/// <summary>
	/// Formation character definitions: how a pilot chip is shown (SSvInventoryPilotChip.disp_type).
	/// </summary>
	public class FormationCharDef
	{
		/// <summary>
		/// NORMAL (0) shows the master data's figure; any other value a skin
		/// (PilotChangePilotCustomModelData reads disp_type != 0 as a skin).
		/// </summary>
		public static class SkinType
		{
			public const byte NORMAL = 0;
		}
	}
}
