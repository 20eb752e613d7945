/*
 * Holds the reply to the GameGuild call: guild profile numbers, names and comment, member and
 * join-request lists, follow data, grade and point values, campaign lists and a long creation
 * timestamp. The constructor gives defaults, and ParseResponse copies the server's dictionary in
 * through ServerResponseParseHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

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
		// Strings start as string.Empty and arrays as null, so before parsing the text fields read
		// as empty while the list fields must be checked for null.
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
		// __type is the call's name, the class name without Response, as in the other replies
		// here.
		__type = "GameGuild";
	}

	public override IEnumerator ParseResponse (Dictionary<string,object> dictionary)
	{
		var _e = ServerResponseParseHelper.ParseClass_GameGuildResponse(dictionary, this);
		while(true) {
			try {
				// A throw from the helper ends the loop and is kept by SetException instead of
				// escaping the enumeration.
				if(!_e.MoveNext()) break;
			} catch(Exception e) { 
				SetException(e);
				break;
			}
			
			yield return _e;
		}

	}
}
