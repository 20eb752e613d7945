using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildMemberProfileList
{
	public int user_id;				// user ID
	public string name;				// user name
	public int rank;				// One month record RANK
	public int authority;			// Privilege
	public long lasttime;			// Last event time
	public long join_ts;			// Join time
	public int m_bid;				// Leader unit ID:bid
	public long m_uid;				// Captain unique ID : uid
	public int m_lv;				// Captain level
	public int m_total;				// Captain Total (comprehensive value)
	public int m_lb;				// Captain limit breaker value
	public int p_chip_bid;			// Pilot Chip BID
	public int fcb;					// FullCBreak level
	public int sup_bid;				// Support skill bid
	public long sup_uid;			// Support skill uid
	public int i_bid;				// Item eqipment status:bid
	public int i_type;				// Item equipment location classification
	public string comment;			// Profile character string
	public int en_leave;			// Permission to exit from the guild
	public int en_auth;				// Permission to change privileges
	public int en_prf_edit;			// Profile editing authority
	public SSvEmblemList[] emblem = null;	// Aura list
}
