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
		// type in this file follows the same rule, so a new type should keep its own name in step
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

/// <summary>
/// Reply to a gacha draw. Nested single objects start as instances and arrays start as null; the
/// same rule holds in every response type in this file.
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

public class GameGachaListResponse : ServerWebResponse {
	public int[] ids;
	public SSvGachaItem[] items;

	public GameGachaListResponse () : base ()
	{
		ids = null;
		items = null;
		__type = "GameGachaList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGachaListResponse(dictionary, this);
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

/// <summary>
/// Reply to the gacha probability call. The four SSvGachaProb fields start as empty instances, so
/// they are never null even when the reply leaves them out.
/// </summary>
public class GameGachaProbabilityResponse : ServerWebResponse {
	public SSvGachaProb a_prob;
	public SSvGachaProb b_prob;
	public SSvGachaProb c_prob;
	public SSvGachaProb bonus_prob;
	public int bonus_count;
	public SSvGachaStepup[] list;

	public GameGachaProbabilityResponse () : base ()
	{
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

/// <summary>
/// now is a long, like server_tm and p_time elsewhere in this file, so time values wider than 32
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

public class GamePilotChipChangeExecResponse : ServerWebResponse {
	public int bid;
	public int uid;
	public int is_new;
	public int gg_id;

	public GamePilotChipChangeExecResponse () : base ()
	{
		bid = 0;
		uid = 0;
		is_new = 0;
		gg_id = 0;
		__type = "GamePilotChipChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GamePilotChipChangeExecResponse(dictionary, this);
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
	/// <summary>
	/// sp_fg is a byte while the other flags here are int, so the parser must write a value that
	/// fits in 0 to 255 into it.
	/// </summary>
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

public class GameRingChangeExecResponse : ServerWebResponse {
	public SSvGetCard[] get_cards;
	public SSvPresentCard[] pb_cards;
	/// <summary>
	/// Here list is a single SSvRingList, not the array held by GameRingResponse, so it starts as
	/// an instance rather than null.
	/// </summary>
	public SSvRingList list;
	public int gg_id;
	public SSvCpProductDataOffer[] offer;

	public GameRingChangeExecResponse () : base ()
	{
		get_cards = null;
		pb_cards = null;
		list = new SSvRingList ();
		gg_id = 0;
		offer = null;
		__type = "GameRingChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameRingChangeExecResponse(dictionary, this);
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

/// <summary>
/// Both single card fields start as empty instances so callers can read them without a null check
/// even when the reply carries only one of them.
/// </summary>
public class GameTicketAwakeUnitChangeExecResponse : ServerWebResponse {
	public SSvGetCard get_card;
	public SSvPresentCard pb_card;
	public SSvCpProductDataOffer[] offer;

	public GameTicketAwakeUnitChangeExecResponse () : base ()
	{
		get_card = new SSvGetCard ();
		pb_card = new SSvPresentCard ();
		offer = null;
		__type = "GameTicketAwakeUnitChangeExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTicketAwakeUnitChangeExecResponse(dictionary, this);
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

public class GameTicketAwakeUnitLineupResponse : ServerWebResponse {
	public long now;
	public SSvTicketUnitList[] card_list;
	public int ticket_num;
	public int is_new;

	public GameTicketAwakeUnitLineupResponse () : base ()
	{
		now = 0;
		card_list = null;
		ticket_num = 0;
		is_new = 0;
		__type = "GameTicketAwakeUnitLineup";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTicketAwakeUnitLineupResponse(dictionary, this);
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

public class GameArenaPartsStrengthExecResponse : ServerWebResponse {
	public int lvup;
	public int gold;
	public SSvUnit unit;
	public SSvArenaPartsStrength[] list;
	/// <summary>
	/// err is a plain field parsed from the reply, kept apart from any exception that SetException
	/// records when parsing fails.
	/// </summary>
	public int err;

	public GameArenaPartsStrengthExecResponse () : base ()
	{
		lvup = 0;
		gold = 0;
		unit = new SSvUnit ();
		list = null;
		err = 0;
		__type = "GameArenaPartsStrengthExec";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameArenaPartsStrengthExecResponse(dictionary, this);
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

/// <summary>
/// Stat values are float and their types are int; each sN_type goes with the sN_val of the same N,
/// so edits must keep the two in pairs.
/// </summary>
public class GameArenaPartsStrengthSelectResponse : ServerWebResponse {
	public int m_type;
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
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}

/// <summary>
/// Carries no fields of its own; the parse step still runs so that anything the base type reads,
/// and any parse error, is handled the same way as for the other calls.
/// </summary>
public class GameBannerPopupCheckDisplayResponse : ServerWebResponse {

	public GameBannerPopupCheckDisplayResponse () : base ()
	{
		__type = "GameBannerPopupCheckDisplay";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameBannerPopupCheckDisplayResponse(dictionary, this);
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

public class GameContentsReleaseListResponse : ServerWebResponse {
	public int[] cont_rel;

	public GameContentsReleaseListResponse () : base ()
	{
		cont_rel = null;
		__type = "GameContentsReleaseList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsReleaseListResponse(dictionary, this);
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

public class GameContentsReleaseViewResponse : ServerWebResponse {

	public GameContentsReleaseViewResponse () : base ()
	{
		__type = "GameContentsReleaseView";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsReleaseViewResponse(dictionary, this);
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

public class GameContentsStatusResponse : ServerWebResponse {
	/// <summary>
	/// These open flags are bytes, so each holds a value from 0 to 255 and starts at 0.
	/// </summary>
	public byte is_open_arena;
	public byte is_open_seiha;
	public byte is_open_multi;

	public GameContentsStatusResponse () : base ()
	{
		is_open_arena = 0;
		is_open_seiha = 0;
		is_open_multi = 0;
		__type = "GameContentsStatus";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameContentsStatusResponse(dictionary, this);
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

/// <summary>
/// The home screen reply. user and new_stock start as empty instances, so they are never null even
/// before a successful parse, while every array starts as null.
/// </summary>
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
		// server_tm is a long and starts at 0, so code comparing times must treat 0 as "not
		// received" rather than as a real time.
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
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}

public class GameLoginStampListResponse : ServerWebResponse {
	public long server_tm;
	public int day_continue;
	public int day_total;
	public SSvLoginStampTotal[] stamp_total;
	public int continue_stamp_day;
	public int awake_stamp_day;
	public string continue_stamp_image;
	public string awake_stamp_image;
	public SSvLoginStampDetail[] continue_stamp_detail;
	public SSvLoginStampDetail[] awake_stamp_detail;
	public SSvLoginStampSpecial[] special_stamp;
	public int is_comeback;

	public GameLoginStampListResponse () : base ()
	{
		server_tm = 0;
		day_continue = 0;
		day_total = 0;
		stamp_total = null;
		continue_stamp_day = 0;
		awake_stamp_day = 0;
		// String fields start as string.Empty rather than null, so text can be used directly even
		// when the reply leaves it out.
		continue_stamp_image = string.Empty;
		awake_stamp_image = string.Empty;
		continue_stamp_detail = null;
		awake_stamp_detail = null;
		special_stamp = null;
		is_comeback = 0;
		__type = "GameLoginStampList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameLoginStampListResponse(dictionary, this);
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
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}

public class GamePremiumFreeResponse : ServerWebResponse {

	public GamePremiumFreeResponse () : base ()
	{
		__type = "GamePremiumFree";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GamePremiumFreeResponse(dictionary, this);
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

/// <summary>
/// Has the same fields as GameTraderExecForPartsResponse; the two differ only in __type and in the
/// parser method they call, so a field change in one does not reach the other.
/// </summary>
public class GameTraderExecForArenaPartsResponse : ServerWebResponse {
	public int id;
	public int ma;
	public int mb;
	public int mc;
	public int md;

	public GameTraderExecForArenaPartsResponse () : base ()
	{
		id = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		__type = "GameTraderExecForArenaParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForArenaPartsResponse(dictionary, this);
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

public class GameTraderExecForPartsResponse : ServerWebResponse {
	public int id;
	public int ma;
	public int mb;
	public int mc;
	public int md;

	public GameTraderExecForPartsResponse () : base ()
	{
		id = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		__type = "GameTraderExecForParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForPartsResponse(dictionary, this);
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

public class GameTraderExecForShipResponse : ServerWebResponse {
	public int id;
	public int lv;
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public int next_ma;
	public int next_mb;
	public int next_mc;
	public int next_md;
	public SSvCaptain cap;

	public GameTraderExecForShipResponse () : base ()
	{
		id = 0;
		lv = 0;
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		next_ma = 0;
		next_mb = 0;
		next_mc = 0;
		next_md = 0;
		// cap starts as an empty SSvCaptain so it can be read without a null check after a parse
		// that does not set it.
		cap = new SSvCaptain ();
		__type = "GameTraderExecForShip";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderExecForShipResponse(dictionary, this);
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

public class GameTraderForArenaPartsResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderArenaParts[] parts;
	public long r_time;
	public int list_cp;

	public GameTraderForArenaPartsResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		parts = null;
		r_time = 0;
		list_cp = 0;
		__type = "GameTraderForArenaParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForArenaPartsResponse(dictionary, this);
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

public class GameTraderForPartsResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderParts[] parts;

	public GameTraderForPartsResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		parts = null;
		__type = "GameTraderForParts";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForPartsResponse(dictionary, this);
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

public class GameTraderForShipResponse : ServerWebResponse {
	public int ma;
	public int mb;
	public int mc;
	public int md;
	public SSvTraderShip[] ships;

	public GameTraderForShipResponse () : base ()
	{
		ma = 0;
		mb = 0;
		mc = 0;
		md = 0;
		ships = null;
		__type = "GameTraderForShip";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameTraderForShipResponse(dictionary, this);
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

public class GameGuildResponse : ServerWebResponse {
	public int is_myguild;
	public int guild_id;
	public string name;
	public string master_name;
	public int master_icon_bid;
	public int master_icon_tid;
	public int mem_num;
	public int max_mem_num;
	public int grade;
	public int title;
	public int condition;
	public int policy;
	public int approve;
	public int c_limit;
	public int authority;
	public int i_bid;
	/// <summary>
	/// i_uid is a long while i_bid is an int, so the two do not share a range and should not be
	/// cast into one another.
	/// </summary>
	public long i_uid;
	public string comment;
	public SSvGuildMemberProfileList[] mem_list;
	public SSvGuildJoinRequstList[] req_list;
	public int is_flw;
	public int flwr_num;
	public int en_join_req;
	public int en_flw;
	public int en_sch;
	public int en_prf_edit;
	public int en_mem_list;
	public int en_req_list;
	public int en_cam_list;
	public int[] flw_gid_list;
	public int is_grade_lvup;
	public int point;
	public int total_point;
	public SSvGuildGradeList[] grade_list;
	public SSvCampaignGroupList[] c_list;
	public long create_ts;
	public int en_guild_arena;

	public GameGuildResponse () : base ()
	{
		is_myguild = 0;
		guild_id = 0;
		// The three text fields start as string.Empty so that display code never meets null for a
		// guild that sends no name or comment.
		name = string.Empty;
		master_name = string.Empty;
		master_icon_bid = 0;
		master_icon_tid = 0;
		mem_num = 0;
		max_mem_num = 0;
		grade = 0;
		title = 0;
		condition = 0;
		policy = 0;
		approve = 0;
		c_limit = 0;
		authority = 0;
		i_bid = 0;
		i_uid = 0;
		comment = string.Empty;
		mem_list = null;
		req_list = null;
		is_flw = 0;
		flwr_num = 0;
		en_join_req = 0;
		en_flw = 0;
		en_sch = 0;
		en_prf_edit = 0;
		en_mem_list = 0;
		en_req_list = 0;
		en_cam_list = 0;
		flw_gid_list = null;
		is_grade_lvup = 0;
		point = 0;
		total_point = 0;
		grade_list = null;
		c_list = null;
		create_ts = 0;
		en_guild_arena = 0;
		__type = "GameGuild";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildResponse(dictionary, this);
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

/// <summary>
/// The own and target arrays are kept as separate fields; code that pairs them must check each one
/// for null, since either may stay null when absent from the reply.
/// </summary>
public class GameGuildArenaDetailLogResponse : ServerWebResponse {
	public long log_id;
	public int type;
	public int rslt;
	public SSvArenaDetailLogInfo[] user_info_list;
	public SSvArenaParty[] party_own;
	public SSvArenaParty[] party_tgt;
	public int info_state;
	public SSvArenaDefeatInfo[] own_info_list;
	public SSvArenaDefeatInfo[] tgt_info_list;

	public GameGuildArenaDetailLogResponse () : base ()
	{
		log_id = 0;
		type = 0;
		rslt = 0;
		user_info_list = null;
		party_own = null;
		party_tgt = null;
		info_state = 0;
		own_info_list = null;
		tgt_info_list = null;
		__type = "GameGuildArenaDetailLog";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaDetailLogResponse(dictionary, this);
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

public class GameGuildArenaLogResponse : ServerWebResponse {
	public SSvArenaLogList[] list;

	public GameGuildArenaLogResponse () : base ()
	{
		list = null;
		__type = "GameGuildArenaLog";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaLogResponse(dictionary, this);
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

public class GameGuildArenaMatchListResponse : ServerWebResponse {
	public SSvGuildArenaMatchData[] list;

	public GameGuildArenaMatchListResponse () : base ()
	{
		list = null;
		__type = "GameGuildArenaMatchList";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaMatchListResponse(dictionary, this);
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

/// <summary>
/// log_id is a long, matching GameGuildArenaDetailLogResponse, so a value from this reply can be
/// handed to the detail log call without narrowing.
/// </summary>
public class GameGuildArenaMatchPlayResponse : ServerWebResponse {
	public long log_id;
	public SSvArenaParty[] party_own;
	public SSvArenaParty[] party_tgt;

	public GameGuildArenaMatchPlayResponse () : base ()
	{
		log_id = 0;
		party_own = null;
		party_tgt = null;
		__type = "GameGuildArenaMatchPlay";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildArenaMatchPlayResponse(dictionary, this);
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
