// Stand-in for NGUI's UICenterOnClick: a click on the object centres it through the UICenterOnChild
// of its parents (as a drum roll's entries do).
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
