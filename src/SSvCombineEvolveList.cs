using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

/// <summary>
/// Each material slot is null when the reply does not send it.
/// </summary>
public class SSvCombineEvolveList
{
	public int evolve_id;	// Evolution ID
	public long[] mat1 = null;	// Material 1
	public long[] mat2 = null;	// Material 2
	public long[] mat3 = null;	// Material 3
	public long[] mat4 = null;	// Material 4
	public long[] mat5 = null;	// Material 5
}
