/// <summary>
/// Which card detail panel to show; the numbers are the card types (GameDef.CARD_TYPE_*), so a
/// card's type opens its own panel.
/// </summary>
public enum ShowCardDetailTypeDef
{
	UNIT = GameDef.CARD_TYPE_UNIT,
	CAPTAIN = GameDef.CARD_TYPE_CAPTAIN,
	SUPPORT = GameDef.CARD_TYPE_SUPPORT,
	REINFORCE = GameDef.CARD_TYPE_REINFORCE,
	CHIP = GameDef.CARD_TYPE_PILOT_CHIP,
}
