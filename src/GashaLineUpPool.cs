/*
 * Lays out a fixed rows-by-columns grid of lineup unit slots under this transform. CreateSlot
 * rebuilds the list from the prefab and lets a callback configure each new slot. It then calls
 * Reposition, which centers the grid on the pool's origin.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GashaLineUpPool : MonoBehaviour
{	
	[SerializeField]private GashaLineUpUnitContainer lineUpPrefab;
	[SerializeField]private Vector2 size;
	[SerializeField]private int rows = 1;
	[SerializeField]private int columns = 1;
	[SerializeField]private float crevice = 2f;
	
	private List<GashaLineUpUnitContainer> lineupList = new List<GashaLineUpUnitContainer>();
	
	public int SlotCount { get { return rows * columns; } }
	
	public GashaLineUpUnitContainer this[ int index ]
	{
		// An index at or past SlotCount returns null instead of reading the list.
		get { return index < SlotCount ? lineupList[ index ] : null; }
	}
	
	public void CreateSlot( Action<GashaLineUpUnitContainer> onCreateCard = null )
	{
		lineupList.Clear();
		for( int i = 0; i < SlotCount; i++ )
		{
			GashaLineUpUnitContainer container = ObjectUtils.Instantiate( lineUpPrefab, this.transform );
			if( container != null )
			{
				if( onCreateCard != null )
				{
					onCreateCard( container );
				}
				lineupList.Add( container );
			}
		}
		Reposition();
	}

	public void Reposition()
	{
		// With columns 3, rows 2, size (100, 120) and crevice 2, origin is (-102, 61). Slots land
		// at x -102, 0 and 102 and at y 61 and -61, centered on this transform.
		Vector3 origin = new Vector3( -1.0f * ( size.x + crevice ) * ( columns - 1 ) * 0.5f, ( size.y + crevice ) * ( rows - 1 ) * 0.5f, 0.0f );
		int index = 0;
		for( int rowCnt = 0; rowCnt < rows; rowCnt++ )
		{
			for( int colCnt = 0; colCnt < columns; colCnt++ )
			{
				// Expects one list entry per slot, as CreateSlot fills it. Entries are walked row
				// by row, so index = row * columns + column.
				GashaLineUpUnitContainer target = lineupList[ index ];
				if( target != null )
				{
					target.transform.localPosition = new Vector3( origin.x + ( size.x + crevice ) * colCnt, origin.y - ( size.y + crevice ) * rowCnt, 0.0f );
				}
				index++;
			}
		}
	}
}
