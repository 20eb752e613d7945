using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvLoginStampDetail
{
	public int id;				// ID
	public int day;				// Continue count
	public int medama;			// Whether the medal flag
	public int navi_id;			// The character ID
	public string msg_today;	// message(today)
	public string msg_tomorrow;	// message(The next day)
	public string msg_next;		// message(The day after tomorrow)
	public SSvPrizepack[] pp;	// Prize pack
	public string cue_sheet;	// Cue Sheet Name
	public string voice;		// Voice Name
}
