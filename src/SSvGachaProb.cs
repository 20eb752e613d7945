/*
 * Gacha rate data: a count, one float rate per rarity field from ssr to i, and unit and item
 * probability lists.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvGachaProb
{
	public int num;
	public float ssr;
	public float sr;
	public float r;
	public float uc;
	public float c;
	public float i;
	public SSvUnitProb[] unit = null;
	public SSvItemProb[] item = null;
}
