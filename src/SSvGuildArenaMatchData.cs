using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildArenaMatchData
{
	public int user_id;			// user ID
	public int rank;			// One month record RANK
	public string name;			// user name
	public string comment;		// Profile message
	public int authority;		// Privilege
	public long lasttime;		// Last event time
	public int leader_bid;		// Leader unit ID
	public int pc_bid;			// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;				// Break limit level
	public int fcb;				// FullCBreak level
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
	public int stamina;			// Body strength
}
