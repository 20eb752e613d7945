/*
 * A grid entry holding one target level; Setup stores it and shows it in the localized label.
 */
using UnityEngine;

public class VPartsSelectEnhanceContainer : MonoBehaviour
{
	[SerializeField]
    private UILabel txt;

	private int num;

	public int Num { get { return num; } }

	public void Setup(int num)
	{
		this.num = num;
		txt.text = string.Format(Localization.Get("V_PARTS_ENHANCE_SELECT_LV_CON"), num);
	}
}
