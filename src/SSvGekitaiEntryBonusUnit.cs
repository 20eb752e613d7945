using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEntryBonusUnit
{
	public int bonus_id;			// Title acquisition bonus ID
	public int rarity;				// Title acquisition plush unit rarity
	public string m_name;			// Title acquisition plush unit name (boy)
	public string m_code;			// Title acquisition plush unit code (boy)
	public string p_name;			// Title acquisition plush unit name (girl)
	public string p_code1;			// Title acquisition plush unit code (girl)
}
