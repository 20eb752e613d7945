using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiEnemy
{
	public int base_id_boss;		// Boss enemy ID
	public int[] base_id_list = null;					// Escort enemy ID
	public SSvGekitaiEnemyDetail[] detail_list = null;	// Arrangement data
}
