using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

/// <summary>
/// Record of a premium offer exchange and its prizes.
/// </summary>
public class SSvPremiumBonus
{
	public long offer_id;		// Offer ID
	public long time;			// Exchange execution time
	public SSvPrizepack[]	prize;	// Prize list
}
