/*
 * One entry pairing an int id and cnt with prob stored as text.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvItemProb
{
	public int id;
	public string prob;
	public int cnt;
}
