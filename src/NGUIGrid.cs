/*
 * Lays out child objects in one row or column on demand. AddChild rebuilds itemList from the
 * current transform children plus the new object. Init then reparents every item, resets it to
 * local zero and records its size, taken as the largest widget width or height along the
 * arrangement. RePosition chains each item after the previous one. itemList and itemSizeList stay
 * index-aligned, and TotalSize and GetTotaiSize read them to report extents. RePosition depends on
 * Init having run since the last list change.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 普通の UIGrid だと、手動で呼び出す機能がないようです
/// そこでオリジナルコンポーネント
/// </summary>
public class NGUIGrid : MonoBehaviour
{
	public enum Arrangement {
		Horizontal = 0,
		Vertical = 1,
	}

	/// <summary>
	/// Gap between neighbouring items in local units. TotalSize counts it once per item, and
	/// GetTotaiSize also adds one before the first item.
	/// </summary>
	public float distance;
	public Arrangement arrangement = Arrangement.Vertical;

	private List<GameObject> itemList = new List<GameObject>(); // 保存してるアイテム情報
	private List<float> itemSizeList = new List<float>();		// 保存しているアイテム情報のサイズ

	// グリッドの合計サイズ
	public int TotalSize
	{
		get
		{
			// Example: sizes 100 and 80 with distance 10 give 180 + 2 × 10 = 200.
			float size = 0;
			foreach(float nums in itemSizeList)
			{
				size += nums;
			}
			// 合計サイズから配置された物の個数でスペースの広さを足す
			size += itemSizeList.Count * distance;

			return Mathf.RoundToInt(size);
		}
	}

	public List<float> ItemSizeList { get { return itemSizeList; } }
	public List<GameObject> ChildList { get { return itemList; } }

	/// <summary>
	/// 指定した位置までのトータルスペースサイズを取得する
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public int GetTotaiSize(int index)
	{
		// Starts with one leading gap, then adds each earlier item plus a gap. For index 2 with
		// sizes 100 and 80 and distance 10: 10 + 110 + 90 = 210. An index past the count throws.
		float size = distance;

		for(int i = 0; i < index; ++i)
		{
			size += itemSizeList[i] + distance;
		}

		return Mathf.RoundToInt(size);
	}

	/// <summary>
	/// 子 オブジェクトを登録し、す！
	/// </summary>
	/// <param name="obj"></param>
	public void AddChild(GameObject obj, bool resetPos = true)
	{
		// The list is rebuilt from the transform's children, so items parented by other means are
		// laid out too.
		itemList = GetChilds();
		itemList.Add(obj);

		// 初期化して
		Init();

		// 位置情報設定
		if(resetPos)
		{
			// With resetPos false, every item stays at local zero as Init left it until RePosition
			// runs.
			RePosition();
		}
	}

	/// <summary>
	/// 保有している子情報を全て削除する
	/// </summary>
	public void ClearChild()
	{
		// Iterates a snapshot, so destroying children does not disturb the loop; only children
		// also held in itemList are destroyed, in the same frame.
		foreach(GameObject obj in GetChilds())
		{
			if(itemList.Remove(obj))
			{
				DestroyImmediate(obj);
			}
		}
	}

	[ContextMenu( "Execute" )]
	/// <summary>
	/// 再配置
	/// </summary>
	public void RePosition()
	{
		// Both lists must be filled, which only happens after Init.
		if(itemList == null || itemList.Count <= 0)
		{
			return;
		}
		if(itemSizeList == null || itemSizeList.Count <= 0)
		{
			return;
		}

		for(int i = 0; i < itemList.Count; ++i)
		{
			// The first item keeps its position, local zero after Init, and is only renamed; later
			// items chain from it.
			if(i == 0)
			{
				// 最初のアイテムは何もしない
				itemList[i].name = string.Format("{0:D4}", i);
			}
			else
			{
				// Centre-to-centre step: half of each neighbour plus the gap. Sizes 100 and 80
				// with distance 10 step 50 + 40 + 10 = 100.
				float size = 0f;
				// 今のアイテムの頭までの半径を足す
				size += (itemSizeList[i] * 0.5f);
				// 前アイテムの頭までの半径を足す
				size += (itemSizeList[i - 1] * 0.5f);
				// スペースの広さを足す
				size += distance;

				switch(arrangement)
				{
				case Arrangement.Horizontal:
					Vector3 lp = itemList[i - 1].transform.localPosition;
					lp.x += size;
					itemList[i].transform.localPosition = lp;
					// Zero-padded names such as 0001 make names sort in layout order.
					itemList[i].name = string.Format("{0:D4}", i);
					break;

				case Arrangement.Vertical:
					Vector3 lp2 = itemList[i - 1].transform.localPosition;
					// Vertical layout steps downward by subtracting y; horizontal steps right by
					// adding x.
					lp2.y -= size;
					itemList[i].transform.localPosition = lp2;
					itemList[i].name = string.Format("{0:D4}", i);
					break;
				}
			}
		}
	}

	// 初期化
	private void Init()
	{
		itemSizeList.Clear();

		// 新しく追加された
		foreach(GameObject obj in itemList)
		{
			// Scale and rotation are saved before reparenting and written back after, so the local
			// values survive the parent change.
			Vector3 scale = obj.transform.localScale;
			Vector3 angle = obj.transform.localEulerAngles;
			
			obj.transform.parent = transform;
			obj.transform.localScale = scale;
			obj.transform.localEulerAngles = angle;
			obj.transform.localPosition = Vector3.zero;
			
			List<UIWidget> widgets = GetAllWidget(obj);
			// Objects with no UIWidget add a size of zero, keeping itemSizeList aligned with
			// itemList.
			if(widgets.Count > 0)
			{
				// 一番横幅か縦幅の長いやつ
				int widgetMax = 0;
				// Widgets nested anywhere below the item count, so the item's size is its largest
				// widget.
				foreach(UIWidget widget in widgets)
				{
					switch(arrangement)
					{
					case Arrangement.Horizontal:
						if(widget.width  > widgetMax ) widgetMax = widget.width;
						break;
						
					case Arrangement.Vertical:
						if(widget.height > widgetMax ) widgetMax = widget.height;
						break;
					}
				}
				
				itemSizeList.Add(widgetMax);
			}
			else
			{
				itemSizeList.Add(0f);
			}
		}
	}

	/// <summary>
	/// 子供情報取得
	/// </summary>
	/// <returns></returns>
	private List<GameObject> GetChilds()
	{
		List<GameObject> childs = new List<GameObject>();

		for(int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			childs.Add(t.gameObject);
		}

		return childs;
	}

	/// <summary>
	/// 指定した子のしたに存在する子から UIWidget を取得する
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	private List<UIWidget> GetAllWidget(GameObject target)
	{
		List<UIWidget> widget = new List<UIWidget>();

		// With no includeInactive argument, widgets on inactive descendants are not returned and
		// add no size.
		foreach(UIWidget w in target.GetComponentsInChildren<UIWidget>())
		{
			widget.Add(w);
		}

		return widget;
	}
}
