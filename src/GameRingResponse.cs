/*
 * Holds the reply to the GameRing call: a long now, an array of ring lists, count and is_new
 * numbers for five chip kinds, csc_fg, a byte sp_fg and a campaign list, all filled by
 * ParseResponse via ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRingResponse : ServerWebResponse {
	public long now;
	public SSvRingList[] list;
	public int schip_num;
	public int echip_num;
	public int rchip_num;
	public int kchip_num;
	public int spchip_num;
	public int schip_is_new;
	public int echip_is_new;
	public int rchip_is_new;
	public int kchip_is_new;
	public int spchip_is_new;
	public int csc_fg;
	public byte sp_fg;
	public SSvCampaignList[] c_list;

	public GameRingResponse () : base ()
	{
		now = 0;
		list = null;
		schip_num = 0;
		echip_num = 0;
		rchip_num = 0;
		kchip_num = 0;
		spchip_num = 0;
		schip_is_new = 0;
		echip_is_new = 0;
		rchip_is_new = 0;
		kchip_is_new = 0;
		spchip_is_new = 0;
		csc_fg = 0;
		// sp_fg is a byte, the only field here that is not an int, a long or an array.
		sp_fg = 0;
		c_list = null;
		__type = "GameRing";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameRingResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
