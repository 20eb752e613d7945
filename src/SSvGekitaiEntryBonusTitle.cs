using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEntryBonusTitle
{
	public int title_id;				// Title acquisition bonus ID
	public string title_name;			// Title acquisition bonus display name
	public SSvGekitaiEntryBonusUnit[] unit_list = null;	// Title acquisition plush unit list
}
