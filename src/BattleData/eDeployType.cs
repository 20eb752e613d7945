namespace BattleData
{
	/// <summary>
	/// Timing of the deploy dramas (the wave id a drama is keyed by) that AssetInfoMaker lists before a
	/// battle: before the allies deploy, before the enemies deploy, and common to both. The code fixes no
	/// numbers for them; they are numbered in the order first seen.
	/// </summary>
	public enum eDeployType
	{
		ALLY = 0,
		ENEMY = 1,
		ALL = 2,
	}
}
