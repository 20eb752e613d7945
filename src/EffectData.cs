using System;
using UnityEngine;

/// <summary>
/// An effect prefab and the locator it is played at.
/// </summary>
[Serializable]
public class EffectData
{
	public GameObject prefab;
	public Transform locator;
}
