using UnityEngine;
using Ionic.Zip;

public class SSvGachaStepupInfo
{
	public int sgid;		// Step up group ID
	public string url;		// Image SURL
	public SSvGachaStepInfo[] step_info = null;	// Acquisition conditions and rewards list
	/// <summary>
	/// 1 means the bonus gacha is unavailable and 0 means it can be used.
	/// </summary>
	public byte is_no_bonus;	// Bonus gacha use flag(1：Use unavailable / 0:Use is possible)
    public string note;     // Remarks
}
