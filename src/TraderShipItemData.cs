/// <summary>
/// One entry of the trader's Ship list: the server's data, whether it is new to the player, and
/// the new mark shown for it (a snapshot that later reads do not change).
/// </summary>
public struct TraderShipItemData
{
	public SSvTraderShip shipInfo;

	public bool isNew;

	public bool isDispNew;
}
