using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// now is a long, like server_tm and p_time in GameHomeResponse, so time values wider than 32
/// bits are not cut off.
/// </summary>
public class GamePilotChipResponse : ServerWebResponse {
	public long now;
	public SSvPilotChipTicketList[] list;
	public int ticket_num;
	public SSvCampaignList[] c_list;
	public int is_new;

	public GamePilotChipResponse () : base ()
	{
		now = 0;
		list = null;
		ticket_num = 0;
		c_list = null;
		is_new = 0;
		__type = "GamePilotChip";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GamePilotChipResponse(dictionary, this);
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
