using UnityEngine;
using Ionic.Zip;

public class SSvGachaStepup
{
	public int id;				// ガチャグループID
	public int seq;				// Sequence number
}
