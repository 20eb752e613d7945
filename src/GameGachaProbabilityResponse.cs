/*
 * Holds the reply of the GameGachaProbability call, filled in place as ParseResponse steps the
 * helper's enumerator. A parse exception goes to SetException and stops the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameGachaProbabilityResponse : ServerWebResponse {
	public SSvGachaProb a_prob;
	public SSvGachaProb b_prob;
	public SSvGachaProb c_prob;
	public SSvGachaProb bonus_prob;
	public int bonus_count;
	public SSvGachaStepup[] list;

	public GameGachaProbabilityResponse () : base ()
	{
		// The four SSvGachaProb fields start as instances and are never null before parsing. list
		// starts null, so code reading it needs a null check.
		a_prob = new SSvGachaProb ();
		b_prob = new SSvGachaProb ();
		c_prob = new SSvGachaProb ();
		bonus_prob = new SSvGachaProb ();
		bonus_count = 0;
		list = null;
		__type = "GameGachaProbability";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGachaProbabilityResponse(dictionary, this);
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
