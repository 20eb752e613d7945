using System;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvGekitaiResultInfoBase
{
	public int user_hp_max;	// Maximum HP of the user side
	public long enemy_hp;		// HP of enemy
}
