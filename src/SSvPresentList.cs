using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvPresentList
{
	public long	uid;		// unitで標Heaven unitID
	public string	text;	// Card messages
	public int	type;		// Item type
	public int	pid;		// Item ID
	public int	num;		// Gift quantity
	public long	r_time;		// Grant time
	public int	vid;		// Campaign VID
}
