using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildJoinRequstList
{
	public int user_id;				// user ID
	public string name;				// user name
	public int rank;				// One month record RANK
	public long lasttime;			// Last event time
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
	public int en_accept;			// Invitation permission authority
	public int en_reject;			// Rejection permission
}
