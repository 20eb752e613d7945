/// <summary>
/// The game's link to its install and event attribution service (an ad tracker): it reports the
/// end of the tutorial and each completed purchase. Ad services are inert here, so both reports
/// are sent nowhere.
/// </summary>
public class AdjustHeavenApp : SingletonBase<AdjustHeavenApp>
{
	/// <summary>
	/// Reports a completed purchase of num items of productID at price in currency.
	/// </summary>
	public void TrackSendPayment(string productID, int num, string currency, double price, string transactionID)
	{
	}

	/// <summary>
	/// Reports that the player finished the tutorial.
	/// </summary>
	public void TrackTutorialEnd()
	{
	}
}
