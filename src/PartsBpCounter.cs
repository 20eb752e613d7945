/*
 * Lights the first bpCount BP mark sprites every frame and dims the rest. The count follows the
 * user's current BP unless DisableBpUpdate is set, in which case the value callers assign to
 * BpCount is shown.
 */
using UnityEngine;

public class PartsBpCounter : MonoBehaviour
{
	[SerializeField]
	private UILabel textTitle;

	[SerializeField]
	private UISprite[] sprBpMark;

	private int bpCount;

	public int BpCount
	{
		get
		{
			return bpCount;
		}
		set
		{
			bpCount = value;
		}
	}

	public bool DisableBpUpdate { get; set; }

	private void Awake()
	{
		bpCount = UserInfo.Inst.CurrentBp;
	}

	private void Update()
	{
		if (!DisableBpUpdate)
		{
			bpCount = UserInfo.Inst.CurrentBp;
		}
		Refresh();
	}

	private void Refresh()
	{
		for (int i = 0; i < sprBpMark.Length; i++)
		{
			// With 5 marks and bpCount 3, marks 0 to 2 are on and marks 3 and 4 are off. A count
			// at or above the number of marks lights all of them, and zero or a negative count
			// lights none.
			sprBpMark[i].spriteName = ((i < bpCount) ? "icon_bg_on" : "icon_bg_off");
		}
	}
}
