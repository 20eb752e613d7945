/// <summary>
/// An on/off flag of the base data (for example a card's album_hidden): 1 is on.
/// </summary>
public enum OFF
{
	ON = 1,
}
