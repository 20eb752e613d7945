using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reply to the gacha screen call. The array fields stay null until the parser fills them, so
/// readers must treat null as "not sent" rather than as an empty list.
/// </summary>
public class GameGachaResponse : ServerWebResponse {
	public int num;
	public int max;
	public int cp;
	public int cp_buy;
	public int coin_n;
	public int coin_e;
	public int z_chip;
	public int e_chip;
	public int e_cnt;
	public int n_cnt;
	public int tab_f;
	public int tab_c;
	public int tab_e;
	public int tab_s;
	public int cs_cnt;
	public SSvGachaList[] list;
	public SSvGachaPickup[] pickup;
	public SSvGachaSakabaList[] sakaba;
	public SSvGachaCommentList[] gacha_c;
	public SSvGachaCntList[] gacha_cnt;
	public SSvGroupGachaData[] count_bonus_remain;
	public int rc_fg;
	public SSvGachaStepupInfo[] stepup_info;

	public GameGachaResponse () : base ()
	{
		num = 0;
		max = 0;
		cp = 0;
		cp_buy = 0;
		coin_n = 0;
		coin_e = 0;
		z_chip = 0;
		e_chip = 0;
		e_cnt = 0;
		n_cnt = 0;
		tab_f = 0;
		tab_c = 0;
		tab_e = 0;
		tab_s = 0;
		cs_cnt = 0;
		list = null;
		pickup = null;
		sakaba = null;
		gacha_c = null;
		gacha_cnt = null;
		count_bonus_remain = null;
		rc_fg = 0;
		stepup_info = null;
		// __type is set last and holds the call name without the "Response" suffix; each response
		// type follows the same rule, so a new type should keep its own name in step
		// with its parser method.
		__type = "GameGacha";
	}

	/// <summary>
	/// Parses the received dictionary into this object's fields one step at a time. Fields the
	/// parser never sets keep the defaults from the constructor, and a failure partway leaves any
	/// fields written before it in place.
	/// </summary>
	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGachaResponse(dictionary, this);
		// The parser is driven by hand, not with foreach, because C# forbids a yield return inside
		// a try block that has a catch; only MoveNext is guarded, so the yield can sit outside the
		// try.
		while(true) {
			try {
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			// The parser enumerator itself is yielded, not its Current value, so the code driving
			// this coroutine receives a nested enumerator at each step and decides how to run it.
			yield return _e;
		}

	}
}
