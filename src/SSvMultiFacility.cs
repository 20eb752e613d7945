using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// Multiboss scenario master
public class SSvMultiFacility
{
	public long	id;				// Official base camp ID
	public int x;               // Official base camp drawing position X value
	public int y;               // Official base camp drawing position Y value
	public int img;             // 中Official base camp image ID
}
