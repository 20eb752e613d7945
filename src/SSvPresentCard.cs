/*
 * Plain record of three int fields, each 0 until set.
 */
using UnityEngine;
using Ionic.Zip;

public class SSvPresentCard
{
	public int id;
	public int type;
	public int is_new;
}
