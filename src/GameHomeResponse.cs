/*
 * Holds the reply to the GameHome call: user status and new stock objects, party and campaign
 * arrays, many counters and flags, a long server_tm, event ids, offers, terms, prizes, and pilot
 * and mission lists, all filled by ParseResponse through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameHomeResponse : ServerWebResponse {
	public SSvUserStatus user;
	public SSvUserNewStock new_stock;
	public SSvUnitParty[] party;
	public SSvCampaignList[] c_list;
	public int m_flg;
	public int pm_cnt;
	public int q_cnt;
	public int f_cnt;
	public int g_cnt;
	public int ts_cnt;
	public int ts_max;
	public int tp_cnt;
	public int cs_cnt;
	public int main;
	public int raid_cnt;
	public long server_tm;
	public int[] now_event_ids;
	public SSvTimeLimitGacha[] p_list;
	public SSvCpProductDataOffer[] offer;
	public int arena;
	public int seiha_new;
	public int gekitai_event_flg;
	public int twitter_exec_on;
	public int chat_exec_on;
	public int tac_fg;
	public SSvItemTerm[] term;
	public int p_icon;
	public long p_time;
	public int p_end;
	public SSvRewardPrize[] rp_list;
	public int is_sp_login_bonus;
	public SSvInventoryPilotChip[] pilot_list;
	public SSvMissionList[] mission_list;

	public GameHomeResponse () : base ()
	{
		// user and new_stock are the only fields built as objects, so they are not null before
		// parsing; every array starts null.
		user = new SSvUserStatus ();
		new_stock = new SSvUserNewStock ();
		party = null;
		c_list = null;
		m_flg = 0;
		pm_cnt = 0;
		q_cnt = 0;
		f_cnt = 0;
		g_cnt = 0;
		ts_cnt = 0;
		ts_max = 0;
		tp_cnt = 0;
		cs_cnt = 0;
		main = 0;
		raid_cnt = 0;
		server_tm = 0;
		now_event_ids = null;
		p_list = null;
		offer = null;
		arena = 0;
		seiha_new = 0;
		gekitai_event_flg = 0;
		twitter_exec_on = 0;
		chat_exec_on = 0;
		tac_fg = 0;
		term = null;
		p_icon = 0;
		p_time = 0;
		p_end = 0;
		rp_list = null;
		is_sp_login_bonus = 0;
		pilot_list = null;
		mission_list = null;
		__type = "GameHome";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameHomeResponse(dictionary, this);
		while(true) {
			try {
				// A failed step is passed to SetException and stops the parse; nothing is
				// rethrown.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
