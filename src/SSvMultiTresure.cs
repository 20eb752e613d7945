using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiTresure
{
	public int		x;			// XValue
	public int		y;			// YValue
	public SSvBoxRewardPrize[]	prize_list = null;	// Treasure box acquisition category list
}
