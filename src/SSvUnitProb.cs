/*
 * Pairs an int id with a prob string, no logic.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvUnitProb
{
	public int id;
	public string prob;
}
