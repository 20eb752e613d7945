namespace InAppPurchase
{
	/// <summary>
	/// ストアの取引: the store's transaction id, the product bought and its receipt.
	/// </summary>
	public struct TransactionInfo
	{
		public string transactionID;
		public string productID;
		public string receipt;
	}
}
