/*
 * On Awake, creates a sibling GameObject named "Noah" that carries the handler, facade and
 * init-sequence components. It then destroys its own GameObject, so the setup runs only once per
 * instance.
 */
using UnityEngine;

public class NoahInitializer : MonoBehaviour
{
    public string classNameHandler;
    public string classNameFacade;
    public string classNameInitSequence;

    private void Awake()
	{
	    string gameObjectName = "Noah";
	    GameObject target = new GameObject(gameObjectName);
		target.transform.parent = this.transform.parent;
        Component comp = target.AddComponent<SysNoahHandler>();
		comp = target.AddComponent<NoahFacadeHeavenApp>();
		comp = target.AddComponent<NoahInitSequenceHeavenApp>();
		
        Destroy(this.gameObject);
	}
}
