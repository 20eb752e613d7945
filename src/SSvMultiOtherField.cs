using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// Multiboss scenario master
public class SSvMultiOtherField
{
	public int		uid;		// Unit ID
	public int		cap;		// Unit's team ID
	public int		x;			// World map coordinates:X
	public int		y;			// World map coordinates:Y
	public string	uname;		// Unit name
}
