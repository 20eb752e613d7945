using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiEventPoint
{
	public int	x;				// Event position X value
	public int	y;				// Event position Y value
	public int	type;			// Event classification's ID
}
