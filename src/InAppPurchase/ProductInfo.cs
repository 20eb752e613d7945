namespace InAppPurchase
{
	/// <summary>
	/// ストアの商品情報: valid is false for a product the store did not describe.
	/// </summary>
	public struct ProductInfo
	{
		public bool valid;
		public string productID;
		public string currency;		// 通貨コード
		public double numPrice;		// 価格(数値)
	}
}
