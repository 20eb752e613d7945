/// <summary>
/// Kind of a card item, as CardDetailManager.ShowCardDetail takes it (the card types,
/// GameDef.CARD_TYPE_*).
/// </summary>
public static class EItemKind
{
	public const int ITEM_KIND_CAPTAIN = GameDef.CARD_TYPE_CAPTAIN;
}
