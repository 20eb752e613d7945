using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// order master
public class SSvCpOrder
{
	public int idx;			// Achievement order position
	/// <summary>
	/// 1 means used, 0 means charge, and 2 means free payment.
	/// </summary>
	public byte	type;		// Prize classification 由usee：1 / charge：0 / freepayment：2
	public string day;		// Acquisition period
	public int num;			// Days until exchange can be made after achieving the order
	public int remain;		// Remaining number of days until exchange
}
