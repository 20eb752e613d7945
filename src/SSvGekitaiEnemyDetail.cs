using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEnemyDetail
{
	public int pos_id;				// Location ID
	public int type_id;				// Type of enemy
	public int base_id;				// Enemy ID
}
