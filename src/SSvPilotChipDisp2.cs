/*
 * Plain record pairing an image string with an integer parameter.
 */
using UnityEngine;
using System.Collections.Generic;

public class SSvPilotChipDisp2
{
	public string image;
	public int param;
}
