using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiBossPoint
{
	public int	x;				// X value
	public int	y;				// Y value
	/// <summary>
	/// Image number.
	/// </summary>
	public int	img;			// 画像番号
	public int	range;			// Appearance range 
}
