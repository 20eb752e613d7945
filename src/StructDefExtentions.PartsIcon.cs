/// <summary>
/// Sprite names of a part (強化パーツ): its type icon, the icons of its effects and its slot mark.
/// The atlas names are not in the code; these follow the type and slot numbers.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// index 0: the part's type (GameDef.PARTS_TYPE_*); 1-5: the type of its effect p1-p5. Empty
	/// when that type is 0.
	/// </summary>
	public static string GetPartsIconName(this SSvPartsBaseData parts, int index = 0)
	{
		int type;
		switch (index)
		{
		case 0:		type = parts.type;		break;
		case 1:		type = parts.p1_type;	break;
		case 2:		type = parts.p2_type;	break;
		case 3:		type = parts.p3_type;	break;
		case 4:		type = parts.p4_type;	break;
		case 5:		type = parts.p5_type;	break;
		default:	type = 0;				break;
		}
		if (type <= 0)
		{
			return string.Empty;
		}
		return (index == 0 ? "parts_icon_type_" : "parts_icon_effect_") + type;
	}

	public static string GetPartsSlotName(this SSvPartsBaseData parts)
	{
		return "parts_icon_slot_" + parts.slot;
	}
}
