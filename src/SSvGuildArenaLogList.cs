using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildArenaLogList
{
	public long logid;			// Battle log ID
	public int user_id;			// user ID
	public string name;			// user name
	public int uid;				// Unit ID
	public int pc_bid;			// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int lb;				// Break limit level
	public int fcb;				// FullCBreak level
	public int rank;			// rank
	public int win_pt;			// Win point
	public int rslt;			// outcome
	public int reve;			// Revenge flag
	public int medal;			// Medal
	public int bonus;			// medal bonus
	public string ts;			// time stamp
	public int skl_omega;		// Omega skill level
	public int skl_xomega;		// Exceed Omega Skill Level
}
