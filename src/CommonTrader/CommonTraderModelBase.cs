using System.Collections.Generic;

namespace CommonTrader
{
	/// <summary>
	/// Data of a trader screen: its offers (ItemList), and the trade request, which each kind of
	/// trader sends through its own request (TradeStart).
	/// </summary>
	public abstract class CommonTraderModelBase : ConnectBase
	{
		protected List<CommonTraderItem> itemList = new List<CommonTraderItem>();

		/// <summary>
		/// The offers shown now.
		/// </summary>
		public virtual List<CommonTraderItem> ItemList
		{
			get { return itemList; }
		}

		/// <summary>
		/// Trades changeNum times for item; onFinished is called when the request has finished,
		/// also on failure. False when the request could not be sent.
		/// </summary>
		public abstract bool TradeStart(CommonTraderItem item, int changeNum, TradeFinishedCallback onFinished);
	}
}
