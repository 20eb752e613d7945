/*
 * Reply tagged "GameQuestArenaSeihaList" holding a user status object, list, campaign and ap
 * arrays, four long time fields, gacha_num, a byte view_flg and offers, all filled by a stepped
 * helper parser.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestArenaSeihaListResponse : ServerWebResponse
{
	public SSvUserStatus user = new SSvUserStatus();

	public SSvQuestArenaSeihaList[] list = null;

	public SSvCampaignList[] c_list = null;

	public SSvCampaignApList[] ap_list = null;

	/// <summary>
	/// The four long time fields start at 0L and keep that value if parsing ends before they are
	/// set.
	/// </summary>
	public long term_st = 0L;

	public long term_en = 0L;

	public long next_st = 0L;

	public long next_en = 0L;

	public int gacha_num = 0;

	public byte view_flg = 0;

	public SSvCpProductDataOffer[] offer = null;

	public GameQuestArenaSeihaListResponse()
	{
		base.__type = "GameQuestArenaSeihaList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestArenaSeihaListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				SetException(exception);
				break;
			}
			yield return e;
		}
	}
}
