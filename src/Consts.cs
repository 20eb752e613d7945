/// <summary>
/// Campaign kinds of the unit menu (SSvCampaignList.ctype, CampaignDef.CAMPAIGN_TYPE_*): two for
/// synthesis, one for reinforcement (the reinforcement scene takes ctype 9) and one for selling.
/// </summary>
public class Consts
{
	public enum CampaignType
	{
		総選挙 = CampaignDef.CAMPAIGN_TYPE_UNIT_SUCCESS2_UP,
		アムロ祭り = CampaignDef.CAMPAIGN_TYPE_UNIT_SKILL_UP,
		郷田祭り = CampaignDef.CAMPAIGN_TYPE_UNIT_REMODEL_DOWN,
		超祭り = CampaignDef.CAMPAIGN_TYPE_UNIT_SOLD_RING,
	}
}
