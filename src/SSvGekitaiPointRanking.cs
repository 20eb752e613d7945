using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiPointRanking
{
	public int uid;					// ユーザID
	public string name;				// Trainer name
	public int rank;				// Today's ranking
	public long time;				// Ranking Time
	public int l_bid;				// Leader unit ID
	public long l_uid;				// Captain unique ID (in tower mode)
	public int l_lv;				// Captain level (in tower mode)
	public int lb;					// Break limit level
	public int rk;					// Ranking
	public int pt;					// Victory / defeat point
	public int pc_bid;				// Uniform ID
	public int pc_personalize_id;	// Personalized ID of uniform
	public int fcb;					// FullCBreak level
	public int skl_omega;			// Omega skill level
	public int skl_xomega;			// Exceed Omega Skill Level
	public SSvEmblemList[] emblem = null;	// Aura list
}
