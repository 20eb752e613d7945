/// <summary>
/// Mana (core) type ids as PlayerManager.AddMana takes them. Only the all-colour (rainbow) core is
/// named by the code; its id is 10, the same number as PlayerManager.ManaStockNumMax and the
/// wildcard element Constants.ConvertToElementType gives.
/// </summary>
public enum ManaType
{
	all = 10,
}
