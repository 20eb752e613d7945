/*
 * A quantity picker window for a shop item. Open creates the panel, fills it only once the window
 * reports it has opened, and clears the panel group when it closes. The OK button reports the item
 * id, the chosen quantity and needCp to the caller.
 */
using System;
using Heaven;
using UnityEngine;

public class GoodsNumSelectWin : MonoBehaviour
{
	public WindowBase WinBase
	{
		get
		{
			return this.winBase;
		}
	}

	public string ItemName
	{
		set
		{
			this.itemName.text = value;
		}
	}

	public static void Open(string itemName, int itemId, int needCp, Action<int, int, int> okAction)
	{
		// The panel is instantiated between BeginGroup and EndGroup with no group of its own, so
		// ClosedDelegate can clear it under goods_num_select.
		UIManager.BeginGroup("goods_num_select");
		GoodsNumSelectWin winObj = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Shop/GoodsList/Prefab/panel_num_select.prefab", string.Empty).GetComponent<GoodsNumSelectWin>();
		UIManager.EndGroup();
		winObj.WinBase.OpenedDelegate = delegate(WindowBase winBase)
		{
			winObj.Init(itemName, itemId, needCp, okAction);
		};
		winObj.WinBase.ClosedDelegate = delegate(WindowBase winBase)
		{
			UIManager.ClearGroup("goods_num_select");
		};
		winObj.WinBase.Open(SECommonDef.NONE, true);
	}

	private void Init(string itemName, int itemId, int needCp, Action<int, int, int> okAction)
	{
		this.ItemName = itemName;
		this.itemId = itemId;
		this.needCp = needCp;
		for (int i = 0; i < this.itemNum; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.scrollItemPrefab);
			gameObject.GetComponent<UILabel>().text = string.Format(Localization.Get("SHOP_SELECT_NUM_WIN_ITEM"), i + 1);
			this.grid.AddChild(gameObject, true);
		}
		this.okBtn.onClick = delegate(GameObject go)
		{
			this.winBase.Close(SECommonDef.NONE, true);
			int num = 1;
			if (this.centerOnChild.centeredObject != null)
			{
				// The quantity is the centered child's name parsed as an int, plus one: a name of
				// "4" gives 5. With nothing centered it stays 1.
				num = (int.Parse(this.centerOnChild.centeredObject.name) + 1);
			}
			if (okAction != null)
			{
				okAction(this.itemId, num, this.needCp);
			}
		};
	}

	public UIEventListener okBtn;

	private const string groupName = "goods_num_select";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private int itemNum = 10;

	[SerializeField]
	private GameObject scrollItemPrefab;

	[SerializeField]
	private NGUIGrid grid;

	[SerializeField]
	private UICenterOnChild centerOnChild;

	[SerializeField]
	private UILabel itemName;

	private int itemId;

	private int needCp;
}
