// Stand-in for NGUI's UICenterOnClick: a click on the object centres it through the UICenterOnChild
// of its parents (as a drum roll's entries do). The parents are searched with GetComponents, which
// adds nothing to a placeholder parent.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			UICenterOnChild[] centers = t.GetComponents<UICenterOnChild>();
			if (centers.Length > 0)
			{
				if (centers[0].enabled) centers[0].CenterOn(transform);
				return;
			}
		}
	}
}
