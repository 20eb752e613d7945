using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiCaptain
{
	public long		uid;		// unitID
	public int		id;			// Trader ID
	public int		lv;			// level
	public int		mp;			// Maximum number of smells
	public int		move;		// Move power
	public int		search;		// Trace distance
}
