/// <summary>
/// Facing of a unit on the field; the capitalised and upper-case names are the same facings.
/// </summary>
public enum eDirectionType
{
	Left = 0,
	Right = 1,
	DOWN = 2,
	LEFT = Left,
	RIGHT = Right,
}
