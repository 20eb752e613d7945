/*
 * Plain record of a group, rate and prizes.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvOmakeGroup
{
	public int group;
	public string rate;
	/// <summary>
	/// Null by default.
	/// </summary>
	public SSvOmakeList[] prize = null;
}
