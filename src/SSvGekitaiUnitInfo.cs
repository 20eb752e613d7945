using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiUnitInfo
{
	public long	uid;			// unit ID
	public long	last_time;		// Last lost time
	public int	restart_time;	// Resuming time
}
