namespace SortAndFilterDef
{
	/// <summary>
	/// Material kind of a card, for the MATERIA filter: a base unit card is BASE, a reinforce card
	/// takes its base data's type (GameDef.REINFORCE_MATERIAL_NOMAL, _BREAK, _SHIFT), and anything
	/// else is NONE.
	/// </summary>
	public enum MATERIATYPE
	{
		NONE = -1,
		NOMAL = 0,
		BREAK = 1,
		SHIFT = 2,
		BASE = 3
	}
}
