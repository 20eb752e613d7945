/*
 * Recolours NGUI widgets by a rarity-style number. SetColor with 6 paints each configured target
 * object's widgets with its own paired colour. Any other number paints every widget on this object
 * and below with one colour picked by GetColor. Both paths collect widgets through
 * GetWidgetFromParent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorStatus : MonoBehaviour
{
	[SerializeField]
	private Color none = Color.clear;
	[SerializeField]
	private Color normal = Color.clear;
	[SerializeField]
	private Color highNormal = Color.clear;
	[SerializeField]
	private Color rare = Color.clear;
	[SerializeField]
	private Color superRare = Color.clear;
	[SerializeField]
	private Color sSupperRare = Color.clear;
	[SerializeField]
	private UrotoraRare urutoRare;

	public void SetColor(int  num = 0)
	{
		// Case 6 pairs targetList[i] with colorList[i], and targets past the end of colorList are
		// left unchanged.
		if(num == 6)
		{
			for(int i = 0; i < urutoRare.targetList.Length; i++)
			{
				if(i < urutoRare.colorList.Length)
				{
					List<UIWidget> l = new List<UIWidget>();
					GetWidgetFromParent(urutoRare.targetList[i], ref l);
					foreach(UIWidget w in l)
					{
						w.color = urutoRare.colorList[i];
					}
				}
			}
		}else{

			UIWidget[] u = GetWidget().ToArray();
			if(u.Length <= 0) return;

			foreach(UIWidget w in u)
			{
				w.color = GetColor(num);
			}
		}
	}

	private List<UIWidget> GetWidget()
	{
		List<UIWidget> list = new List<UIWidget>();
		GetWidgetFromParent(gameObject, ref list);
		return list;
	}

	private void GetWidgetFromParent(GameObject parent, ref List<UIWidget> widget)
	{
		UIWidget p = parent.GetComponent<UIWidget>();
		UIWidget[] ps = parent.GetComponentsInChildren<UIWidget>();

		if(p != null)
		{
			widget.Add(p);
		}

		if(ps != null)
		{
			foreach(UIWidget p2 in ps)
			{
				widget.Add(p2);
			}
		}
	}

	private Color GetColor(int num)
	{
		// Several numbers share a colour: 3, 7 and 8 give rare, and 4, 9 and 10 give superRare.
		// Any number not listed, such as -1 or 11, gives white.
		switch(num)
		{
			case 0:
				return none;

			case 1:
				return normal;

			case 2:
				return highNormal;

			case 3:
			case 7:
			case 8:
				return rare;

			case 4:
			case 9:
			case 10:
				return superRare;

			case 5:
				return sSupperRare;

			default:
				return Color.white;
		}
	}
	[System.Serializable]
	public class UrotoraRare
	{
		public Color[] colorList;
		public GameObject[] targetList;
	}
	
}
