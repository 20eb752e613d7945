using UnityEngine;
using Ionic.Zip;

public class SSvNotice
{
	public string subject;		// Title
	public string message;		// message
	public string linkurl;		// URL
}
