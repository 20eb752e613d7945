/// <summary>
/// One entry of the trader's Parts list: the server's data, whether it is new to the player, and
/// the new mark shown for it (a snapshot that later reads do not change).
/// </summary>
public struct TraderPartsItemData
{
	public SSvTraderParts partsInfo;

	public bool isNew;

	public bool isDispNew;
}
