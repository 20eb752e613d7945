namespace UnitQuest
{
	/// <summary>
	/// One unit of the unit quest album: its base id, how many times it was defeated, and the
	/// number shown on its badge.
	/// </summary>
	public class UnitInfo
	{
		public int unitBaseID;

		public int defeatCount;

		public int badgeNum;
	}
}
