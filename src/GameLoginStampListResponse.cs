/*
 * Receives the login stamp reply, made up of day counts, stamp images, detail and special stamp
 * arrays, and a comeback flag. Numbers start at 0, the two images at string.Empty and the arrays
 * at null. Whatever the parser sets while ParseResponse steps it replaces those start values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameLoginStampListResponse : ServerWebResponse {
	/// <summary>
	/// Starts at 0, and that value cannot be told apart from a sent 0.
	/// </summary>
	public long server_tm;
	public int day_continue;
	public int day_total;
	public SSvLoginStampTotal[] stamp_total;
	public int continue_stamp_day;
	public int awake_stamp_day;
	public string continue_stamp_image;
	public string awake_stamp_image;
	/// <summary>
	/// The continue and awake details share the type SSvLoginStampDetail, with one array for each
	/// stamp kind, and either array may stay null.
	/// </summary>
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
