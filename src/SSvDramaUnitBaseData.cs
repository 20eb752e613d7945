using UnityEngine;
using Ionic.Zip;

public class SSvDramaUnitBaseData
{
	public int id;		// drama ID
	public int timing;	// Execution timing
	public string	story;	// story
}
