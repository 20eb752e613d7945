using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// Prize list
public class SSvPremiumList
{
	public int	type;			// Item type
	public int	pid;			// 1To large（Weapons）/ Medium（armor）/ Subject（Accessories）/ Portrait（Kings）
	public int	num;			// Number of items
	/// <summary>
	/// 1 sends items to retention and 2 to the digital gift box.
	/// </summary>
	public int	box;			// Material destination classification 1To retention / 2:Digital gift box
}
