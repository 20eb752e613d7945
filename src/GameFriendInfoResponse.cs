/*
 * Holds a friend-info response. The constructor sets every field to zero, an empty string or null
 * and tags the response type. ServerResponseParseHelper then fills the fields from a parsed
 * dictionary. ParseResponse steps the helper's enumerator and yields after each step, so parsing
 * can be spread across coroutine frames. Any exception is recorded through SetException and ends
 * parsing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameFriendInfoResponse : ServerWebResponse
{
	public int user_id;
	public string name;
	public int rank;
	public long lasttime;
	public int l_bid;
	public long l_uid;
	public int l_lv;
	public int l_skill_id;
	public int l_skill_lv;
	public int l_skl_lv_a;
	public int l_mind_id;
	public int l_hp;
	public int l_atk;
	public int l_def;
	public int l_agi;
	public float l_mov;
	public int l_total;
	public int lb;
	public int fcb;
	public int sup_bid;
	public long sup_uid;
	public int p_chip_bid;
	public int kill;
	/// <summary>
	/// Shown as the friend code by ChatUserInfoView.
	/// </summary>
	public int fcd;

	/// <summary>
	/// ChatUserInfoView treats 0 as not a friend and 1 as a friend.
	/// </summary>
	public int friend;
	public int guild_id;
	public string guild_name;
	public int authority;
	public int guild_grade;

	public int i_bid;
	public int i_type;
	public string comment;
	public int skl_omega;
	public int skl_xomega;
	public int pc_personalize_id;
	public SSvEmblemList[] emblem;

	public GameFriendInfoResponse() : base()
	{
		this.user_id = 0;
		this.name = string.Empty;
		this.rank = 0;
		this.lasttime = 0L;
		this.l_bid = 0;
		this.l_uid = 0L;
		this.l_lv = 0;
		this.l_skill_id = 0;
		this.l_skill_lv = 0;
		this.l_skl_lv_a = 0;
		this.l_mind_id = 0;
		this.l_hp = 0;
		this.l_atk = 0;
		this.l_def = 0;
		this.l_agi = 0;
		this.l_mov = 0f;
		this.l_total = 0;
		this.lb = 0;
		this.fcb = 0;
		this.sup_bid = 0;
		this.sup_uid = 0;
		this.p_chip_bid = 0;
		this.kill = 0;
		this.fcd = 0;
		this.friend = 0;
		this.guild_id = 0;
		this.guild_name = string.Empty;
		this.authority = 0;
		this.guild_grade = 0;
		this.i_bid = 0;
		this.i_type = 0;
		this.comment = string.Empty;
		this.skl_omega = 0;
		this.skl_xomega = 0;
		this.pc_personalize_id = 0;
		this.emblem = null;
		this.__type = @"GameFriendInfo";
	}
	
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		var en = ServerResponseParseHelper.ParseClass_GameFriendInfoResponse( dictionary, this );
		while( true )
		{
			try
			{
				// C# does not allow yield return inside a try block that has a catch, so only
				// MoveNext is wrapped. A thrown exception stops parsing after it is recorded.
				if( !en.MoveNext() ) break;
			}
			catch( System.Exception e )
			{
				SetException( e );
				break;
			}
			
			yield return en;
		}
	}
}
