namespace MissionDataInfo
{
	//クエストデータを一つにまとめる
	public struct MissionQuestData
	{
		public MissionQuestData(SSvQuestBaseData baseData, SSvQuestList data, SSvQuestUnitBaseData charaQuestBase, SSvCampaignList campaignInfo, SSvCampaignApList campaignAp)
		{
			this.baseData = baseData;
			this.data = data;
			this.charaQuestBase = charaQuestBase;
			this.campaignInfo = campaignInfo;
			this.campaignAp = campaignAp;
		}

		public SSvQuestBaseData baseData;
		public SSvQuestList data;
		public SSvQuestUnitBaseData charaQuestBase;
		public SSvCampaignList campaignInfo;
		public SSvCampaignApList campaignAp;
	}
}
