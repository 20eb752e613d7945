/*
 * Pairs a spawned behaviour with an optional Transform locator, and HasLocator tells callers
 * whether Locator can serve as the spawn point.
 */
using UnityEngine;

public class ObjectInstance<BehaviorType> where BehaviorType : MonoBehaviour
{
	public BehaviorType Behavior;
	public Transform Locator;
	
	public ObjectInstance(BehaviorType behavior, Transform locator)
	{
		Behavior = behavior;
		Locator = locator;
	}

	private ObjectInstance()
	{
	}

	
	public bool HasLocator
	{
		get { return Locator != null; }
	}
}
