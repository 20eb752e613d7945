using UnityEngine;

/// <summary>
/// Icon of a V part: the picture of its equip slot type (one child per type, type 1 first), its
/// level and the frame of its rarity (one child per rarity, rarity 1 first).
/// </summary>
public class VPartsIcon : MonoBehaviour
{
	[SerializeField]
	private GameObject[] equipIcons;

	[SerializeField]
	private GameObject[] rarityFrames;

	[SerializeField]
	private UILabel txtLv;

	/// <summary>
	/// The level shown.
	/// </summary>
	public int Level
	{
		get { return level; }
		set
		{
			level = value;
			if (txtLv != null)
			{
				txtLv.text = value.ToString();
			}
		}
	}

	private int level;

	public void SetIcon(int equip, int lv, int rarity)
	{
		ShowOne(equipIcons, equip - 1);
		ShowOne(rarityFrames, rarity - 1);
		Level = lv;
	}

	private static void ShowOne(GameObject[] objs, int index)
	{
		if (objs == null)
		{
			return;
		}
		for (int i = 0; i < objs.Length; i++)
		{
			if (objs[i] != null)
			{
				objs[i].SetActive(i == index);
			}
		}
	}
}
