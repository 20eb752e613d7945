using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reply to a gacha draw. Nested single objects start as instances and arrays start as null; the
/// same rule holds in every response type once kept with it in Request.cs.
/// </summary>
public class GameGachaExecResponse : ServerWebResponse {
	public int cp;
	public int cp_buy;
	public SSvGachaItem[] item;
	public SSvPrize[] get_prize;
	public SSvGetCard[] get_cards;
	public SSvPresentCard[] get_cards_pb;
	public int is_pb;
	public SSvCpProductDataOffer[] offer;
	public SSvOmakeList[] omake;
	/// <summary>
	/// A single object here, unlike the array of the same name on GameGachaResponse, so it starts
	/// as an empty instance rather than null and can be read without a null check.
	/// </summary>
	public SSvGroupGachaData count_bonus_remain;
	public int sg_next;

	public GameGachaExecResponse () : base ()
	{
		cp = 0;
		cp_buy = 0;
		item = null;
		get_prize = null;
		get_cards = null;
		get_cards_pb = null;
		is_pb = 0;
		offer = null;
		omake = null;
		// Starts as an empty instance so that code reading count_bonus_remain after a parse that
		// skipped it still gets an object with default values instead of null.
		count_bonus_remain = new SSvGroupGachaData ();
		sg_next = 0;
		__type = "GameGachaExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGachaExecResponse(dictionary, this);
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
