using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

public class SSvMultiSimpleParty
{
	public int	user_id;	// User ID
	/// <summary>
	/// Party number, from 1 to 3.
	/// </summary>
	public int	pt_no;		// Party No.(1 to be specified, 2,3)
	public long	leader;		// Captain UID（Quality improvement）
	public SSvMultiSimplePartyUnit[]	unit = null;	// unitID
}
