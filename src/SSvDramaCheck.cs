using UnityEngine;
using Ionic.Zip;

/// <summary>
/// A drama check pairs a drama ID with its title.
/// </summary>
public class SSvDramaCheck
{
	public int		id;			// Drama ID
	public string	title;		// Drama title
}
