/*
 * Holds the reply to GameQuestList: user status, quest, campaign and raid lists, several counters,
 * a block of touha_ values and timestamps such as server_tm. The constructor gives user and
 * raid_info fresh objects and touha_name an empty string, while every array starts null, so those
 * three are the only reference fields that are non-null before parsing.
 */
using System.Collections;
using System.Collections.Generic;

public class GameQuestListResponse : ServerWebResponse
{
	public SSvUserStatus user;
	public SSvQuestList[] list;
	public SSvCampaignList[] c_list;
	public SSvCampaignApList[] ap_list;
	public int m_flg;
	public int s_cnt;
	public int clg_cnt;
	public int e_cnt;
	public int y_cnt;
	public int s_num;
	public int clg_num;
	public int crc_num;
	public int e_num;
	public int y_num;
	public int touha_rank;
	/// <summary>
	/// touha_pt, touha_pt_next, touha_st, touha_en, touha_fever_time, c_time and server_tm are
	/// long, unlike the int counters around them, so storing any of them in an int needs an
	/// explicit narrowing cast.
	/// </summary>
	public long touha_pt;
	public long touha_pt_next;
	public long touha_st;
	public long touha_en;
	public int touha_reward_type;
	public int touha_reward_id;
	public int touha_g_cnt;
	public int touha_fever_type;
	public int touha_item_cnt;
	public int touha_fever_add;
	public int touha_chip_cnt;
	public long touha_fever_time;
	public string touha_name;
	public int touha_equip;
	public int touha_rarity;
	public long c_time;
	public long server_tm;
	public int kourin_chip_cnt;
	/// <summary>
	/// touha_chip_open and kourin_chip_open are bytes, limited to 0 through 255, unlike the int
	/// chip counts.
	/// </summary>
	public byte touha_chip_open;
	public byte kourin_chip_open;
	public SSvRaidInfo raid_info;
	public SSvRaidBossInfo[] raid_list;
	public int review_flg;
	public int[] close_list;

	public GameQuestListResponse()
	{
		user = new SSvUserStatus();
		list = null;
		c_list = null;
		ap_list = null;
		m_flg = 0;
		s_cnt = 0;
		clg_cnt = 0;
		e_cnt = 0;
		y_cnt = 0;
		s_num = 0;
		clg_num = 0;
		crc_num = 0;
		e_num = 0;
		y_num = 0;
		touha_rank = 0;
		touha_pt = 0L;
		touha_pt_next = 0L;
		touha_st = 0L;
		touha_en = 0L;
		touha_reward_type = 0;
		touha_reward_id = 0;
		touha_g_cnt = 0;
		touha_fever_type = 0;
		touha_item_cnt = 0;
		touha_fever_add = 0;
		touha_chip_cnt = 0;
		touha_fever_time = 0L;
		touha_name = string.Empty;
		touha_equip = 0;
		touha_rarity = 0;
		c_time = 0L;
		server_tm = 0L;
		kourin_chip_cnt = 0;
		touha_chip_open = 0;
		kourin_chip_open = 0;
		raid_info = new SSvRaidInfo();
		raid_list = null;
		review_flg = 0;
		close_list = null;
		__type = "GameQuestList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameQuestListResponse(dictionary, this);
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
