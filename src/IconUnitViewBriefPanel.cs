using UnityEngine;

/// <summary>
/// Card detail panel (IconUnitViewBriefPanel).
/// </summary>
public partial class IconUnitViewBriefPanel : IconTransformBase
{
	/// <summary>
	/// The sprite of a finisher's weapon attribute (MasterDataTable.skill_finisher_attr): beam and
	/// sonic show the beam icon, the others none (empty).
	/// </summary>
	public static string GetWeaponAttrName(int attr)
	{
		switch (attr)
		{
		case (int)MasterDataTable.skill_finisher_attr.BEAM:		return "card_detail_icon_beam";
		case (int)MasterDataTable.skill_finisher_attr.SONIC:	return "card_detail_icon_beam";
		}
		return string.Empty;
	}
}
