/*
 * Holds an int id array and SSvQuestUnitOpen entries, both initially null.
 */
namespace MissionSelectionDataInfo
{
	public class UnlockQuest
	{
		public int[] unlockIds;

		public SSvQuestUnitOpen[] unlockUnitQuest;
	}
}
