using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

/// <summary>
/// Event header; term_st and term_en bound the period it runs.
/// </summary>
public class SSvGekitaiEvent
{
	public int gekitai_id;	// View data ID
	public int pickup_unit_id;// Pick-up unit
	public int prologue_id;	// Pro log stroy ID
	public string web_url;	// Offering URL
	public long term_st;	// Start date
	public long term_en;	// Deadline
}
