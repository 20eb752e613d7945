/*
 * Holds the shop list from a GameShopSelectResponse and sends purchase requests. The constructor
 * stores the CP balances in UserInfo. It moves entries whose type matches the scene argument
 * "shop_data_type" to the front, sorts the list by priority, and records whether the response
 * counted any campaigns.
 */
using System;

public class GoodsListDatamodel : ConnectBase
{
	private SSvShopList[] shopList;
	
	public bool ShopcCampaign
	{
		get;
		private set;
	}

	public SSvShopList[] ShopList {
		get { return this.shopList; }
		set { this.shopList = value; }
	}
	
	public GoodsListDatamodel(GameShopSelectResponse res)
	{
		shopList = res.list;
		UserInfo.Inst.CpAccounting = res.cp_buy;
		// Free CP is the total minus the paid amount. For example, cp 500 with cp_buy 300 gives
		// 200.
		UserInfo.Inst.CPFree = res.cp - res.cp_buy;

		if( SceneManager.CurrentScene.args != null )
		{
			int val = 0;
			object obj;
			if( SceneManager.CurrentScene.args.TryGetValue( "shop_data_type", out obj ) )
			{
				val = (int)obj;
			}

			if( val != 0 && shopList != null )
			{
				for( int i = 0; i < shopList.Length; i++ )
				{
					if( shopList[ i ] != null && shopList[ i ].type == val )
					{
						// For val of 0 or more, this priority is negative, so the matching entries
						// sort ahead of entries with non-negative priorities, and a larger val
						// sorts earlier.
						shopList[ i ].priority = -1 - shopList[ i ].val;
					}
				}
			}
		}

		if( shopList != null )
		System.Array.Sort( shopList, (SSvShopList x, SSvShopList y) => {
			return x.priority < y.priority ? -1 : 1; 
		});

		ShopcCampaign = res.cs_cnt > 0;
	}

	public bool RequestShopPurchase(int itemId, int num, Action<bool, int> dlg)
	{
		return Request(  GameShopPurchaseRequest.Create(itemId, num),
		                  (bool success, ServerWebResponse response) => {
			if (success) {
				// UserInfo's balances are replaced before dlg runs. dlg receives the requested
				// itemId.
				var resp = response as GameShopPurchaseResponse;
				UserInfo.Inst.CpAccounting = resp.cp_buy;
				UserInfo.Inst.CPFree       = resp.cp_free;
			}
			dlg(success, itemId);
		}, true);
	}
}
