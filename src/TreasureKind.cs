/// <summary>
/// What a treasure holds (ItemDetail.type); the four card kinds are the only ones the code names.
/// Nothing in the code fixes their numbers: they run in order.
/// </summary>
public enum TreasureKind
{
	chara,
	chara_rf,
	weapon_rf,
	weapon_ev,
}
