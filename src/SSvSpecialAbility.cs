using UnityEngine;
using Ionic.Zip;

/// <summary>
/// Pairs an entry ID with its Omega skill.
/// </summary>
public class SSvSpecialAbility
{
	public int id;			// ID
	public int skill_id;	// Omega skill ID
}
