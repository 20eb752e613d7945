/*
 * Builds a grid of rows × columns icon cards under this transform and places them centred on its
 * origin. Index access reads the cards in row-major order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitCardPool : MonoBehaviour
{
	[SerializeField]
	private IconBaseManager cardPrefab;
	[SerializeField]
	private Vector2 size;
	[SerializeField]
	private int rows = 1;
	[SerializeField]
	private int columns = 1;
	[SerializeField]
	private float crevice = 2f;
	private List<IconBaseManager> cardList = new List<IconBaseManager>();

	public int SlotCount
	{
		get{ return rows * columns; }
	}

	public IconBaseManager this[int index]
	{
		get
		{
			// Indices at or past SlotCount return null instead of throwing; a negative index still
			// reaches the list indexer.
			return (index < SlotCount) ? cardList[index] : null;
		}
	}

	public void CreateSlot(bool isPvP, System.Action<IconBaseManager> onCreateCard = null)
	{
		// Clearing drops only the references. Cards made by an earlier CreateSlot stay as children
		// of this transform.
		cardList.Clear();
		for (int i = 0; i < SlotCount; i++)
		{
			IconBaseManager iconBase = ObjectUtils.Instantiate<IconBaseManager>(cardPrefab, transform);
			
			if (iconBase != null)
			{
			    // In PvP each card is shrunk to 70% of the prefab's own scale, while the grid
			    // spacing still comes from size and crevice.
			    if (isPvP) iconBase.transform.localScale *= 0.7f;

				// 生成時点で行いたい処理をデリゲートで渡せるようにしておく
				if (onCreateCard != null) onCreateCard(iconBase);

				cardList.Add(iconBase);
			}
		}
		Reposition();
	}

	public void Reposition()
	{
		// Starts at the top-left cell so the grid is centred. For example, with columns = 3,
		// size.x = 100 and crevice = 2, the start x is −(102 × 2 × 0.5) = −102, which puts the
		// columns at −102, 0 and 102. With rows = 1, y is 0.
		Vector3 start_pos = new Vector3(-((size.x + crevice) * (columns - 1) * 0.5f), (size.y + crevice) * (rows - 1) * 0.5f, 0f);
		
		int num = 0;
		for (int row = 0; row < rows; row++)
		{
			for (int column = 0; column < columns; column++)
			{
				IconBaseManager iconBase = cardList[num];
				if (iconBase != null)
				{
					// Each column moves right and each row moves down by the cell size plus the
					// crevice.
					iconBase.transform.localPosition = new Vector3(start_pos.x + (size.x + crevice) * column, start_pos.y - (size.y + crevice) * row, 0f);
				}
				num++;
			}
		}
	}
}
