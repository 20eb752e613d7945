/*
 * Awake creates a sibling object named gameObjectName with an AtomManagerHeavenApp component, then
 * destroys its own object.
 */
using UnityEngine;

public class AtomInitializer : MonoBehaviour {

	public string gameObjectName;
	public string classNameManager;
	
	void Awake()
	{
		GameObject go = new GameObject(gameObjectName);
		go.transform.parent = transform.parent;
		var managerComponent = go.AddComponent<AtomManagerHeavenApp>();
		GameObject.Destroy(gameObject);
	}

}
