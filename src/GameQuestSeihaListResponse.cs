/*
 * Holds the GameQuestSeihaList reply: user status, quest and campaign lists, seiha_st, seiha_en,
 * next_st, next_en, gacha_num, view_flg and offers. user starts as a new SSvUserStatus while every
 * array starts null, and ParseResponse fills them through the helper.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestSeihaListResponse : ServerWebResponse
{
	public SSvUserStatus user;
	public SSvQuestSeihaList[] list;
	public SSvCampaignList[] c_list;
	public SSvCampaignApList[] ap_list;
	/// <summary>
	/// These four values are long, unlike the int and byte fields around them.
	/// </summary>
	public long seiha_st;
	public long seiha_en;
	public long next_st;
	public long next_en;
	public int gacha_num;
	public byte view_flg;
	public SSvCpProductDataOffer[] offer;

	public GameQuestSeihaListResponse()
	{
		user = new SSvUserStatus();
		list = null;
		c_list = null;
		ap_list = null;
		seiha_st = 0L;
		seiha_en = 0L;
		next_st = 0L;
		next_en = 0L;
		gacha_num = 0;
		view_flg = 0;
		offer = null;
		__type = "GameQuestSeihaList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestSeihaListResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!e.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
