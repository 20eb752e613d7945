using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiResultInfo
{
	public int info_type;			// Information type
	public int text1_id;			// Message 1 ID
	public int text2_id;			// Message 2 ID
	public int base_id;				// Main factor ID
	public long uniq_id;			// ID of personal decision
	public string param1_str;		// Parameter 1 Character
	public string param2_str;		// Parameter 2 Character
}
