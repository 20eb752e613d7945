/*
 * Bundles what the quest list needs for one quest into one object. The constructor fills
 * everything. The campaign and clear-limit values have private setters, so only the constructor
 * sets them.
 */
using MissionDataInfo;

namespace MissionSelectionDataInfo
{
	public class ShowQuestListInfo
	{
		/// <summary>
		/// remainClearLimited defaults to -1, which the sortie check treats as no limit because it
		/// only blocks at 0.
		/// </summary>
		public ShowQuestListInfo(MissionQuestData questData, bool firstClear, DropData dropData, bool checkNewQuest, int campaignAP, long endCampaign, long endStartupCampaign, int remainClearLimited = -1)
		{
			this.questData = questData;
			questFirstClear = firstClear;
			questDropData = dropData;
			this.checkNewQuest = checkNewQuest;
			this.CampaignAp = campaignAP;
			this.EndCampaign = endCampaign;
			this.EndStartupCampaign = endStartupCampaign;
            this.RemainClearLimited = remainClearLimited;
		}

		/// <summary>
		/// These fields stay public and writable, unlike the properties below, so callers can still
		/// change them after construction.
		/// </summary>
		public MissionQuestData questData;
		public bool questFirstClear;
		public DropData questDropData;
		public bool checkNewQuest;
        public int  CampaignAp { get; private set; }
        public long EndCampaign { get; private set; }
        public long EndStartupCampaign { get; private set; }
		//残りの挑戦可能回数
        public int RemainClearLimited {get; private set;}

    }
}
