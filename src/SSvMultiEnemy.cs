using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiEnemy
{
	public long	id;				// Enemy identification ID
	public int x;               // X value
	public int y;               // Y value
	public int img;             // Image ID
}
