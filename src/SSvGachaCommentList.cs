using UnityEngine;
using Ionic.Zip;

public class SSvGachaCommentList
{
	public int ggid;		// Cumulative point group ID
	public string comment;	// comment
}
