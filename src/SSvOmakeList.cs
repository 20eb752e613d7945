/*
 * One element of SSvOmakeGroup.prize, holding type, pid, num and name.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvOmakeList
{
	public int type;
    public int pid;
	public int num;
	public string name;
}
