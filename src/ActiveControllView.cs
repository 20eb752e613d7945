/*
 * Turns every object in the active list on, then every object in the deactive list off, so an
 * object listed in both ends up inactive.
 */
using UnityEngine;

public class ActiveControllView : MonoBehaviour {

	public GameObject[] activeTargetList;
	public GameObject[] deactiveTargetList;

	private void UpdateStatus()
	{
		for(int i = 0; i < activeTargetList.Length; ++i)
		{
			activeTargetList[i].SetActive(true);
		}
		for(int i = 0; i < deactiveTargetList.Length; ++i)
		{
			deactiveTargetList[i].SetActive(false);
		}
	}
}
