using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvPointRewardPrize
{
	public long	pt;			// Battle record
	public SSvRewardPrize	prize;	// Prize details
}
