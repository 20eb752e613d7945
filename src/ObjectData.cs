/*
 * Serializable pair of a prefab and a locator transform, set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectData
{
	public GameObject prefab;
	public Transform locator;
}
