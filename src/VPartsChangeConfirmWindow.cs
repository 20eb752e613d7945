using UnityEngine;

/// <summary>
/// Confirmation window of an arena parts (VParts) change. The game hands it the campaign list of
/// each arena parts reply, as it does to VPartsReinforceView, so that the window knows the gold
/// campaign (ctype 11) in force.
/// </summary>
public class VPartsChangeConfirmWindow : MonoBehaviour
{
	private static SSvCampaignList campaign_gold = null;

	/// <summary>
	/// Keeps the gold campaign (ctype 11) of c_list that ends latest, as VPartsReinforceView does.
	/// </summary>
	public static void SetCampaignGold(SSvCampaignList[] c_list)
	{
		if (c_list != null)
		{
			for (int i = 0; i < c_list.Length; i++)
			{
				if (c_list[i] != null && c_list[i].ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_STRENGTH_GOLD_DOWN && (campaign_gold == null || c_list[i].end_ms > campaign_gold.end_ms))
				{
					campaign_gold = c_list[i];
				}
			}
		}
	}
}
