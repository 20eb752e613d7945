using UnityEngine;
using Ionic.Zip;

public class SSvGachaCntList
{
	public int id;			// Gacha group ID
	public int cnt;			// Number of drawings made
}
