/*
 * Groups trader units under one title id and name, and counts and saves their new-item flags.
 */
using System.Collections.Generic;

namespace UnitTrader
{
	public class TitleUnitData
	{
		public int TitelID;
		public string TitleName;
		public List<UnitData> UnitList;

		/// <summary>
		/// Takes the name from title master data only for ITEM_CARD units and uses a localized
		/// category name for other kinds; the list starts with this one unit.
		/// </summary>
		public TitleUnitData( int titleID, UnitData unit )
		{
			this.TitelID = titleID;
			// 強化アイテムの場合の特別措置(titleID=0 でアクセスすると例外を吐く)
			if ( unit.ItemType == (int) SSEItemKind.ITEM_CARD ) {
				SSvMessageTitleBaseData titleData = DataContext.GetTitleBaseData( titleID, false );
				this.TitleName = titleData.title;
			}
			else {
				this.TitleName = Localization.Get( "UNIT_TRADER_CATEGORY_REINFORCE" );
			}
			this.UnitList = new List<UnitData>();
			this.UnitList.Add( unit );
		}

		public TitleUnitData( int titleID )
		{
			this.TitelID = titleID;
			SSvMessageTitleBaseData titleData = DataContext.GetTitleBaseData( titleID, false );
			this.TitleName = titleData.title;
			this.UnitList = null;
		}

		public TitleUnitData()
		{
		}

		/// <summary>
		/// Counts the IsNew units; returns 0 when UnitList is null, as the id-only constructor
		/// leaves it.
		/// </summary>
		public int GetNewCount()
		{
			if ( this.UnitList == null ) {
				return 0;
			}

			int count = 0;
			foreach ( var w in this.UnitList ) {
				if ( w.IsNew ) {
					count++;
				}
			}
			return count;
		}

		public void SaveTitleShowFlag()
		{
			foreach ( var w in this.UnitList ) {
				w.SaveShowFlag();
			}
		}
	}
}
