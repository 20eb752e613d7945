using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEventDetailBase
{
	public int detail_id;		// Stroy ID of main story
	public int pos_id;			// Set position ID
	public int seiryoku_id;		// Contributing to power ID
	public string seiryoku_name;	// Contributing force name
	public string image;		// object image
	public int story_id;		// story ID
	public int restart_time;	// Resuming remaining time
	public int death_border;	// Slain line
	public int death_max;		// Maximum number of recalls
	public int unit_min;		// Minimum entry count
	public int unit_max;		// Maximum number of units
	public int unit_lv_lower;	// Lower limit of entry level
	public int unit_lv_upper;	// Upper limit of entry level
	public long gauge_max;		// Maximum HP
	public long term_st;		// Start date
	public long term_en;		// Deadline
}
