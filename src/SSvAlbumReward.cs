using UnityEngine;
using System.Collections.Generic;
using Ionic.Zip;

public class SSvAlbumReward
{
	public string		title;	// Prize title
	public SSvPrize[]	prize;	// Prize List
}
