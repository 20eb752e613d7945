using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvBoxRewardPrize
{
	public int		box_type;		// Get treasure box points
	public int		plate_type;		// 最初のPrize category（主Use embodiment）
	public SSvRewardPrize	prize;	// Prize details
}
