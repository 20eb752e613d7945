using System.Collections.Generic;

namespace UnitQuest
{
	/// <summary>
	/// Data of the unit quest screen, built from the unit album response: one UnitInfo per unit.
	/// </summary>
	public class UnitQuestData
	{
		public List<UnitInfo> Units = new List<UnitInfo>();

		public UnitQuestData(GameQuestUnitAlbumResponse response)
		{
			if (response != null && response.list != null)
			{
				foreach (SSvQuestUnitAlbum album in response.list)
				{
					if (album == null)
					{
						continue;
					}
					UnitInfo info = new UnitInfo();
					info.unitBaseID = album.uid;
					info.defeatCount = album.cnt;
					Units.Add(info);
				}
			}
		}
	}
}
