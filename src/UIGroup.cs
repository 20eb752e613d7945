/*
 * Holds a group name that IsEqualGroup matches through string.Compare, and Awake disables the
 * component, so it never updates.
 */
using UnityEngine;

public class UIGroup : MonoBehaviour {

	[SerializeField]
	private string m_Group = default(string);
	public string Group{
		get{
			return m_Group;
		}
		set{
			m_Group = value;
		}
	}

	void Awake(){
		enabled = false;
	}

	public bool IsEqualGroup(string group){
		if(string.Compare(group, m_Group) == 0){
			return true;
		}
		return false;
	}
}
