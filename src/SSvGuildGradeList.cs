using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;

public class SSvGuildGradeList
{
	public int rank;			// Guild rank
	public int open_point;		// Guild Power
}
