// Stand-in for Unity's UnityEngine.ScriptableObject: a data object not attached to a GameObject.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
