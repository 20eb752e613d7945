/*
 * Holds three prize arrays (clear, comp and drop), each initialised empty rather than null.
 */
using UnityEngine;

namespace MissionSelectionDataInfo
{
	public class DropData
	{
		public SSvQuestResultPrize[] clear = new SSvQuestResultPrize[0];

		public SSvQuestResultPrize[] comp = new SSvQuestResultPrize[0];

		public SSvQuestResultPrize[] drop = new SSvQuestResultPrize[0];
	}
}
