/*
 * Holds the GameOfferPremiumList reply fields and fills them by stepping a parse helper's
 * enumerator, yielding after each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameOfferPremiumListResponse : ServerWebResponse {
	public SSvCpProductDataOffer[] offer;
	public string pack_type;
	public long p_time;
	public int mission_fg;
	public int bonus_cnt;
	public float mind_rate;
	public float skill_rate;
	public SSvPremiumBonus[] bonus;

	public GameOfferPremiumListResponse () : base ()
	{
		// offer and bonus stay null until parsed, not empty arrays.
		offer = null;
		pack_type = string.Empty;
		p_time = 0;
		mission_fg = 0;
		bonus_cnt = 0;
		mind_rate = 0f;
		skill_rate = 0f;
		bonus = null;
		__type = "GameOfferPremiumList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameOfferPremiumListResponse(dictionary, this);
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				// A throwing parse step is handed to SetException and ends parsing rather than
				// propagating.
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
