using UnityEngine;
using Ionic.Zip;

public class SSvGachaSakabaList
{
	public int id;			// Gacha group ID
	public string name;		// Sakaba image name
	public int[] ids = null;			// ID array
}
