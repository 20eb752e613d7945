using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildList
{
	public int guild_id;		// guild ID
	public string name;			// Guild Name
	public int mem_num;			// Member number
	public int max_mem_num;		// Total number of guild members
	public int grade;			// Guild rank
	public int point;			// Guild Power
	public int title;			// Title (message) ID
	public int condition;		// join conditions
	public int policy;			// Policy flags(1: Actively on/2: Actively off)
	/// <summary>
	/// 1 is automatic approval and 2 is approval on condition.
	/// </summary>
	public int approve;			// Approval method(1: Automatic approval / 2: Approval on condition/3:Perspective you are every time)
	public int c_limit;			// Achievement level 
	public long lasttime;		// Last event time
	public string comment;		// message
	public int flwr_num;		// Number of other generous people 
	public int en_join_req;		// Join request can
	public int en_flw;			// Can I set my guild?
	public int is_active;		// Designation activity whether or not(True if you specify it, not designated for false)
	public long create_ts;		// Designated time
}
