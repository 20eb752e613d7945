using System;
using UnityEngine;
using System.Linq;
using Ionic.Zip;

// Event scenario master
public class SSvEventScenario
{
	public int id;			// Event ID
	public string name;		// Event name
}
