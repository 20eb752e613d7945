using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// Battle menu presentation management table
public class SSvBattleMenuInfo
{
	public int[]	label_id;	// Label ID array
	public string	free_text;	// Collective explanatory text
	public byte	is_close;		// Battle menu close flag
}
