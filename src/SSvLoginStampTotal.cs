using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvLoginStampTotal
{
	public int day;				// Login number
	public int navi_id;			// The character ID
	public string msg;			// message
	public SSvPrizepack[] pp;	// Prize pack
	public string cue_sheet;	// Cue Sheet Name
	public string voice;		// Voice Name
}
