using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// NAPilotChip main list
public class SSvPilotChipMainList
{
	/// <summary>
	/// ID of the pilot chip.
	/// </summary>
	public int id;			// PilotchipのID
	public int p_bid;		// Pilotchip's BID
	/// <summary>
	/// BID of the character.
	/// </summary>
	public int bid;			// キャラクターのBID
	public long start;		// Holding start time
	public long end;		// Holding End Date
}
