using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリ内課金の基本クラス. The server side (product list, start and completion of a purchase)
/// is left to the subclass; this class holds the products and the store's side of a purchase,
/// through the billing plug-in's Java class: the store describes the products (their price), and
/// a purchase it takes is completed on the server with the store's purchase data as the receipt.
/// It holds no pending transaction.
/// </summary>
public abstract class InAppPurchaseControl : SingletonBase<InAppPurchaseControl>
{
	private const string StoreClass = "com.lib.IAP15.AndroidUnityActivity";

	/// <summary>
	/// サーバの商品情報
	/// </summary>
	public class ProductInfoBase
	{
		public string productID;
		public string name;
		public int cpBuy;			// 購入コンティニューポイント加算
		public int cpFree;			// 無料コンティニューポイント加算
		public string pr_msg;
		public int cam_type;
		public int omake_type;
		public int omake_cnt;
		public int omake_image;
		public SSvPrize[] prizelist;
		public long offer_id;
		public string offer_image;
	}

	/// <summary>
	/// 表示用の商品情報: the server's product with the store's price text.
	/// </summary>
	public class ProductInfo : ProductInfoBase
	{
		public string price;
	}

	public enum PURCHASE_START_RESULT
	{
		FAILURE,
		REJECTED,
		ABORTED,
		DEFERRED,
	}

	public enum PURCHASE_COMPLETE_RESULT
	{
		FAILURE,
		INVALID_RECEIPT,
		RECEIPT_FOR_OTHER_ACCOUNT,
	}

	/// <summary>
	/// Values of the product list state: 0 loading, 1 loaded, -1 failed.
	/// </summary>
	public static class DoingState
	{
		public const int SUCCESS = 1;
	}

	/// <summary>
	/// ストアで購入が中断・保留された時に呼ぶもの
	/// </summary>
	protected Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT> PurchaseAbortedCallback;

	protected InAppPurchase.ProductInfo[] m_productInfo = new InAppPurchase.ProductInfo[0];

	private ProductInfoBase[] m_products;
	private bool m_prepared;
	private InAppPurchase.TransactionInfo m_currentTransaction;

	protected InAppPurchase.TransactionInfo CurrentTransactionInfo
	{
		get { return m_currentTransaction; }
	}

	public abstract bool FetchProductList(Action<ProductInfoBase[]> successCallback, Action failureCallback);

	public abstract bool StartPurchase(string productId, long offerId, Func<string, string, bool> successCallback, Action<PURCHASE_START_RESULT> failureCallback);

	public abstract bool CompletePurchase(string transactionID, string productID, string receiptEncoded, bool isLeftoverTransaction, Action successCallback, Action<PURCHASE_COMPLETE_RESULT> failureCallback);

	/// <summary>
	/// 商品一覧を取得して購入の準備をする
	/// </summary>
	public void StartInitialize()
	{
		m_prepared = false;
		FetchProductList(OnFetchProductList, OnFetchProductListFailure);
	}

	/// <summary>
	/// 準備済みの状態から商品一覧を取り直す
	/// </summary>
	public void Restart()
	{
		StartInitialize();
	}

	public bool IsPrepared()
	{
		return m_prepared;
	}

	/// <summary>
	/// 未処理の取引数
	/// </summary>
	public uint GetTransactionNum()
	{
		return 0u;
	}

	/// <summary>
	/// 表示用の商品一覧を作る
	/// </summary>
	public void GetProductInfo(ref List<ProductInfo> list)
	{
		list.Clear();
		if (m_products == null)
		{
			return;
		}
		foreach (ProductInfoBase product in m_products)
		{
			InAppPurchase.ProductInfo store = default(InAppPurchase.ProductInfo);
			GetProductInfo(ref store, product.productID);
			list.Add(new ProductInfo
			{
				productID = product.productID,
				name = product.name,
				cpBuy = product.cpBuy,
				cpFree = product.cpFree,
				pr_msg = product.pr_msg,
				cam_type = product.cam_type,
				omake_type = product.omake_type,
				omake_cnt = product.omake_cnt,
				omake_image = product.omake_image,
				prizelist = product.prizelist,
				offer_id = product.offer_id,
				offer_image = product.offer_image,
				price = store.valid ? store.numPrice.ToString() + " " + store.currency : string.Empty,
			});
		}
	}

	/// <summary>
	/// ストアの商品情報: left as given (valid false) when the store did not describe the product.
	/// </summary>
	protected void GetProductInfo(ref InAppPurchase.ProductInfo pinfo, string productId)
	{
		foreach (InAppPurchase.ProductInfo info in m_productInfo)
		{
			if (info.productID == productId)
			{
				pinfo = info;
				return;
			}
		}
	}

	/// <summary>
	/// 一覧のindex番目の商品の購入を始める
	/// </summary>
	public bool SelectProductByIndex(int index, long offer_id)
	{
		if (!m_prepared || m_products == null || index < 0 || index >= m_products.Length)
		{
			return false;
		}
		string productId = m_products[index].productID;
		return StartPurchase(productId, offer_id, OnStartPurchase, OnStartPurchaseFailure);
	}

	private void OnFetchProductList(ProductInfoBase[] products)
	{
		// ストアの商品情報: a product the store does not describe stays without a price
		List<InAppPurchase.ProductInfo> described = new List<InAppPurchase.ProductInfo>();
		using (AndroidJavaClass store = new AndroidJavaClass(StoreClass))
		{
			foreach (ProductInfoBase product in products)
			{
				Dictionary<string, object> sku = MiniJSON.Json.Deserialize(store.CallStatic<string>("AndroidIap_GetSkuDetails", product.productID)) as Dictionary<string, object>;
				if (sku != null)
				{
					described.Add(new InAppPurchase.ProductInfo { valid = true, productID = product.productID, currency = (string)sku["price_currency_code"], numPrice = Convert.ToDouble(sku["price_amount_micros"]) / 1000000 });
				}
			}
		}
		m_productInfo = described.ToArray();
		m_products = products;
		m_prepared = true;
	}

	private void OnFetchProductListFailure()
	{
		m_products = null;
		m_prepared = false;
	}

	/// <summary>
	/// サーバが購入を受け付けた: the store is asked to take the payment, with the server's uniq_id as
	/// its payload. Not purchased (no purchase data) returns false; a purchase is completed on the
	/// server with the purchase data as its receipt.
	/// </summary>
	private bool OnStartPurchase(string item_id, string uniq_id)
	{
		string purchase;
		using (AndroidJavaClass store = new AndroidJavaClass(StoreClass))
		{
			purchase = store.CallStatic<string>("AndroidIap_Purchase", item_id, uniq_id);
		}
		Dictionary<string, object> data = MiniJSON.Json.Deserialize(purchase) as Dictionary<string, object>;
		if (data == null)
		{
			return false;
		}
		m_currentTransaction = new InAppPurchase.TransactionInfo
		{
			transactionID = (string)data["orderId"],
			productID = item_id,
			receipt = purchase,
		};
		return CompletePurchase(m_currentTransaction.transactionID, item_id, purchase, false, OnCompletePurchase, OnCompletePurchaseFailure);
	}

	private void OnCompletePurchase()
	{
	}

	private void OnCompletePurchaseFailure(PURCHASE_COMPLETE_RESULT result)
	{
	}

	private void OnStartPurchaseFailure(PURCHASE_START_RESULT result)
	{
	}
}
