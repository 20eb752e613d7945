/*
 * Shows a dialog with two BP recovery items, each with an icon, a name, a count and a use button.
 * Awake fills in the icon, the name and a click handler for both slots from fixed item IDs.
 * SetItemCount only stores the counts and sets a flag. The next Update writes the count labels and
 * enables a use button only when its count is above zero, and onClickItem receives the clicked
 * item's ID.
 */
using UnityEngine;

public class EventRaidUseBpRecoverDialog : WindowBase
{
	public enum Item
	{
		BpRecoverMini = 0,
		BpRecover = 1
	}

	[System.Serializable]
	public class RecoveryItemInfo
	{
		public UITexture tex;

		public UILabel name;

		public UILabel num;

		public UIEventListener useEvent;
	}

	public delegate void DelegateOnClick(int itemDef);

	public DelegateOnClick onClickItem;

	[SerializeField]
	private UILabel txtTitle;

	[SerializeField]
	private UILabel txtSubTitle;

	[SerializeField]
	private UILabel txtMessage;

	[SerializeField]
	private RecoveryItemInfo[] itemList;

	/// <summary>
	/// Sized to itemList in Awake, but SetItemCount writes indexes 0 and 1, so itemList needs at
	/// least two entries and Awake must run first.
	/// </summary>
	private int[] itemCount;

	private bool isUpdateCount;

	/// <summary>
	/// Item IDs for each slot, in the same order as SetItemCount's arguments.
	/// </summary>
	private int[] listItemDef = new int[2] { 400, 2 };

	public void SetItemCount(int numBpRecoverMin, int numBpRecover)
	{
		itemCount[0] = numBpRecoverMin;
		itemCount[1] = numBpRecover;
		isUpdateCount = true;
	}

	protected override void Awake()
	{
		base.Awake();
		itemCount = new int[itemList.Length];
		for (int i = 0; i < 2; i++)
		{
			SetItemInfo(i, listItemDef[i], ItemContext.GetItemName(listItemDef[i]));
		}
	}

	protected override void Update()
	{
		base.Update();
		// Because the work is deferred to Update, several SetItemCount calls in one frame are
		// applied once, using the latest values.
		if (isUpdateCount)
		{
			isUpdateCount = false;
			SetCount(0, itemCount[0]);
			SetCount(1, itemCount[1]);
		}
	}

	private void SetItemInfo(int index, int itemDef, string itemName)
	{
		TextureLoader.SetID(itemList[index].tex, TextureUtil.Path.ITEM_ICON, itemDef, null, false);
		itemList[index].name.text = itemName;
		itemList[index].useEvent.onClick = delegate
		{
			if (onClickItem != null)
			{
				onClickItem(itemDef);
			}
		};
	}

	private void SetCount(int index, int count)
	{
		itemList[index].num.text = count.ToString();
		// A count of 0 switches the use button off, and any positive count switches it on.
		itemList[index].useEvent.GetComponent<NGUIWidgetSwitch>().SetActive(count > 0, false);
	}
}
