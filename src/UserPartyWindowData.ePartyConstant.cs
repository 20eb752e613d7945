/// <summary>
/// Party window data: the sizes of a party's columns.
/// </summary>
public partial class UserPartyWindowData
{
	/// <summary>
	/// MAX_CHARA: the unit columns (4 main, 2 sub); MAX_ITEM: those and the ship column after them.
	/// </summary>
	public enum ePartyConstant
	{
		MAX_CHARA = m_unit_max,
		MAX_ITEM = m_unit_max + 1,
	}
}
