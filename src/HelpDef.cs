/// <summary>
/// Help pages of the screens that name theirs through HelpDef. A Type is passed where the menu bar
/// takes a help type id (0 shows no help button).
/// </summary>
public static class HelpDef
{
	public struct Type
	{
		private readonly int id;

		private Type(int id)
		{
			this.id = id;
		}

		public static implicit operator int(Type type)
		{
			return type.id;
		}

		// The help ids of these two pages are not known here; 0 keeps the help button hidden.
		public static readonly Type DEFEAT_TEAM_FORMATION = new Type(0);

		public static readonly Type DEFEAT_UNIT_SELECT_LIST = new Type(0);
	}
}
