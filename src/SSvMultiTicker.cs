using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiTicker
{
	public int	seq;			// Number
	public string	text;		// Ticker delivery character string
}
