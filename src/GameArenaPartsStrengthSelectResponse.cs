/*
 * Holds the reply of the GameArenaPartsStrengthSelect call, filled in place as ParseResponse steps
 * ServerResponseParseHelper's enumerator. A parse exception is passed to SetException, and the
 * loop ends quietly instead of rethrowing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameArenaPartsStrengthSelectResponse : ServerWebResponse {
	public int m_type;
	/// <summary>
	/// The m and s values are float while their matching type codes are int. Every numeric field
	/// starts at zero.
	/// </summary>
	public float m_val;
	public float m_up_val;
	public int s1_type;
	public float s1_val;
	public int s2_type;
	public float s2_val;
	public int s3_type;
	public float s3_val;
	public int s4_type;
	public float s4_val;
	public int s_flg;
	public int prob;
	public int cp_prob;
	public int gold;
	public int n_gold;
	public int cpn_prob;
	public int cpn_cp_prob;
	public int cpn_n_gold;
	/// <summary>
	/// c_list is the only field whose default is null rather than zero, so code that reads it
	/// before or without a successful parse must check for null.
	/// </summary>
	public SSvCampaignList[] c_list;
	public int cp_use;

	public GameArenaPartsStrengthSelectResponse () : base ()
	{
		m_type = 0;
		m_val = 0f;
		m_up_val = 0f;
		s1_type = 0;
		s1_val = 0f;
		s2_type = 0;
		s2_val = 0f;
		s3_type = 0;
		s3_val = 0f;
		s4_type = 0;
		s4_val = 0f;
		s_flg = 0;
		prob = 0;
		cp_prob = 0;
		gold = 0;
		n_gold = 0;
		cpn_prob = 0;
		cpn_cp_prob = 0;
		cpn_n_gold = 0;
		c_list = null;
		cp_use = 0;
		__type = "GameArenaPartsStrengthSelect";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameArenaPartsStrengthSelectResponse(dictionary, this);
		while(true) {
			try {
				// Once the exception is caught, the loop breaks and the iterator finishes
				// normally. The failure is visible only through what SetException records.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
