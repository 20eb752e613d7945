namespace BattleData
{
	/// <summary>
	/// Display triggers of a pilot chip.
	/// </summary>
	public class eTrigger
	{
		/// <summary>
		/// How a custom pilot chip is shown (its disp_type), as AssetInfoMaker tests it. The code
		/// fixes no number for LIVE2D; it is numbered in the order first seen.
		/// </summary>
		public enum eType
		{
			LIVE2D = 0,
		}
	}
}
