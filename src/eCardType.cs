/// <summary>
/// Kind of a card (SSvCard.type): 0 a unit, 1 a captain's ship, 2 a supporter, as the card lists test it.
/// </summary>
public static class eCardType
{
	public const int Unit = 0;
	public const int Captain = 1;
	public const int Supporter = 2;
}
