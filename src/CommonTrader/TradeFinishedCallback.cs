namespace CommonTrader
{
	/// <summary>
	/// Called when a trade request has finished: whether it succeeded, the items got (null on
	/// failure), whether any card went to the present box, the item traded, and the gasha group id
	/// of the result (0 on failure).
	/// </summary>
	public delegate void TradeFinishedCallback(bool success, GetItem[] gotItems, bool isGotPBCard, CommonTraderItem item, int gachaId);
}
