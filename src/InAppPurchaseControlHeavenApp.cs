/*
 * Runs in-app purchases against the game server: listing products, starting a purchase and
 * completing it each send one request through a shared ConnectBase and finish in a matching
 * response or error handler. Each public entry point stores its success and failure callbacks in
 * fields, so a second call before the reply replaces the callbacks of the first. StartPurchase
 * records the product and offer id, which CompletePurchase and the start error handler read later.
 * Start and completion failures, and aborts raised by the base class, are passed to
 * PurchaseFailureDelegate when one is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class InAppPurchaseControlHeavenApp : InAppPurchaseControl
{
	/// <summary>
	/// Store settings sent with every server request, built by GetPurchaseConfig and cached by
	/// PurchaseConfigInfo.
	/// </summary>
	public class PurchaseConfig
	{
		public int language;

		public int platform_id;

		public int store_id;

		public string bundle_id;
	}

	/// <summary>
	/// Called when the server asks for parental confirmation. Calling acceptDlgt with the uniq_id
	/// sends the under-age confirmation request, and calling denyDlgt reports REJECTED to the start
	/// failure callback.
	/// </summary>
	public delegate void ConfirmDelegate(InAppPurchase.ProductInfo pinfo, string uniq_id, ConfirmAcceptDelegate acceptDlgt, ConfirmDenyDelegate denyDlgt);

	public delegate void ConfirmAcceptDelegate(string uniq_id);

	public delegate void ConfirmDenyDelegate(string uniq_id);

	public delegate void SuccessDelegate(InAppPurchase.TransactionInfo? tinfo, int cp, int destination);

	/// <summary>
	/// Its return value is returned by OnPurchaseFailure, and so by the start and completion error
	/// handlers to the connector.
	/// </summary>
	public delegate bool ErrorDelegate(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception);

	private static readonly string Andrid_IAPDef_publickey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

	/// <summary>
	/// Callbacks from the latest call of each entry point. The server handlers read these fields,
	/// so each kind of request can only have one caller waiting at a time.
	/// </summary>
	private Action<InAppPurchaseControl.ProductInfoBase[]> FetchProductListSuccessCallback;

	private Action FetchProductListFailureCallback;

	private Func<string, string, bool> StartPurchaseSuccessCallback;

	private Action<InAppPurchaseControl.PURCHASE_START_RESULT> StartPurchaseFailureCallback;

	private Action CompletePurchaseSuccessCallback;

	private Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> CompletePurchaseFailureCallback;

	private ConnectBase m_connector = new ConnectBase();

	protected PurchaseConfig m_purchaseConfig;

	protected ConfirmDelegate m_confirmDlgt;

	protected SuccessDelegate m_successDlgt;

	protected ErrorDelegate m_errorDlgt;

	/// <summary>
	/// Product and offer id of the latest StartPurchase, reset to empty and 0 on awake.
	/// </summary>
	public string productId_startReq;

	public long offerId_startReq;

	/// <summary>
	/// Offers supplied by StartInitializeProduct. When this array is non-empty, FetchProductList
	/// builds the list from it instead of asking the server.
	/// </summary>
	private SSvCpProductDataOffer[] limitedPurchase;

	public PurchaseConfig PurchaseConfigInfo
	{
		get
		{
			// Built on first access and kept for the life of the object.
			if (m_purchaseConfig == null)
			{
				m_purchaseConfig = GetPurchaseConfig();
			}
			return m_purchaseConfig;
		}
	}

	public ConfirmDelegate ConfirmPurchaseDelegate
	{
		get
		{
			return m_confirmDlgt;
		}
		set
		{
			m_confirmDlgt = value;
		}
	}

	public SuccessDelegate PurchaseSuccessDelegate
	{
		get
		{
			return m_successDlgt;
		}
		set
		{
			m_successDlgt = value;
		}
	}

	public ErrorDelegate PurchaseFailureDelegate
	{
		get
		{
			return m_errorDlgt;
		}
		set
		{
			m_errorDlgt = value;
		}
	}

	/// <summary>
	/// Set to 0 when a fetch starts, 1 after the list is delivered and -1 after a fetch error.
	/// </summary>
	public int StateProductList { get; set; }

	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();
		AppPreference.IAPDefinition_setBase64encodedpublickey(Andrid_IAPDef_publickey);
		AndroidUnityActivity.IabSetup();
		// Routes aborts reported by the base class to the error delegate. OnSingletonDestroy
		// removes the subscription again; Delegate.Remove matches by target and method, so a new
		// delegate instance removes this one.
		PurchaseAbortedCallback = (Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT>)Delegate.Combine(PurchaseAbortedCallback, new Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT>(OnPurchaseAborted));
		productId_startReq = string.Empty;
		offerId_startReq = 0L;
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();
		PurchaseAbortedCallback = (Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT>)Delegate.Remove(PurchaseAbortedCallback, new Action<InAppPurchase.TransactionInfo?, PURCHASE_START_RESULT>(OnPurchaseAborted));
	}

	private bool OnPurchaseFailure(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception)
	{
		// Returns false when no error delegate is set.
		bool result = false;
		if (m_errorDlgt != null)
		{
			result = m_errorDlgt(tinfo, error_code, exception);
		}
		return result;
	}

	private void OnPurchaseAborted(InAppPurchase.TransactionInfo? tinfo, InAppPurchaseControl.PURCHASE_START_RESULT result_status)
	{
		if (m_errorDlgt != null)
		{
			int num = 0;
			// ABORTED maps to code 3 and DEFERRED to code 4. Any other status keeps code 0. The
			// error_code argument is always 0, and the delegate's return value is dropped.
			switch (result_status)
			{
			case InAppPurchaseControl.PURCHASE_START_RESULT.ABORTED:
				num = 3;
				break;
			case InAppPurchaseControl.PURCHASE_START_RESULT.DEFERRED:
				num = 4;
				break;
			}
			m_errorDlgt(tinfo, 0, new InAppPurchaseException(num, string.Empty));
		}
	}

	public override bool FetchProductList(Action<InAppPurchaseControl.ProductInfoBase[]> successCallback, Action failureCallback)
	{
		FetchProductListSuccessCallback = successCallback;
		FetchProductListFailureCallback = failureCallback;
		bool result = false;
		// Reset before either path, so a caller polling this sees 0 until the reply arrives.
		StateProductList = 0;
		if (limitedPurchase != null && limitedPurchase.Length > 0)
		{
			// Offer entries fill only the id, cp amounts, offer id, image and prize list. Name and
			// promotion fields stay at their defaults.
			InAppPurchaseControl.ProductInfoBase[] productBaseList = Array.ConvertAll(limitedPurchase, (SSvCpProductDataOffer ssvoffer) => new InAppPurchaseControl.ProductInfoBase
			{
				productID = ssvoffer.product_id,
				cpBuy = ssvoffer.add_cp_buy,
				cpFree = ssvoffer.add_cp_free,
				offer_id = ssvoffer.offer_id,
				offer_image = ssvoffer.image,
				prizelist = ssvoffer.pp
			});
			// Delivered through a 0.1 second coroutine wait, so the success callback runs after
			// FetchProductList has returned, as it does on the server path.
			StartCoroutine(ExecAfterWait(delegate
			{
				StateProductList = 1;
				FetchProductListSuccessCallback(productBaseList);
			}, 0.1f));
			result = true;
		}
		else
		{
			PurchaseConfig purchaseConfigInfo = PurchaseConfigInfo;
			// Only reports whether the request was sent. The list arrives later in
			// productList_dlgt or productList_ErrHandler.
			result = m_connector.Request(IapCpProductListRequest.Create(purchaseConfigInfo.platform_id, purchaseConfigInfo.store_id), productList_dlgt, false, productList_ErrHandler);
		}
		return result;
	}

	public override bool StartPurchase(string productId, long offerId, Func<string, string, bool> successCallback, Action<InAppPurchaseControl.PURCHASE_START_RESULT> failureCallback)
	{
		StartPurchaseSuccessCallback = successCallback;
		StartPurchaseFailureCallback = failureCallback;
		bool result = false;
		PurchaseConfig purchaseConfigInfo = PurchaseConfigInfo;
		result = m_connector.Request(IapGoogleStartIapPurchaseGoogleRequest.Create(purchaseConfigInfo.language, purchaseConfigInfo.platform_id, purchaseConfigInfo.store_id, BundleVersion.GetBundleIdentifier(), productId, offerId), startPurchaseGoogle_dlgt, false, startPurchase_ErrHandler);
		// Stored even when Request returns false. CompletePurchase and startPurchase_ErrHandler
		// read these values later.
		productId_startReq = productId;
		offerId_startReq = offerId;
		return result;
	}

	public override bool CompletePurchase(string transactionID, string productID, string receiptEncoded, bool isLeftoverTransaction, Action successCallback, Action<InAppPurchaseControl.PURCHASE_COMPLETE_RESULT> failureCallback)
	{
		CompletePurchaseSuccessCallback = successCallback;
		CompletePurchaseFailureCallback = failureCallback;
		bool result = false;
		string transactionId = transactionID;
		// The offer id sent is the one from the latest StartPurchase. For example, StartPurchase
		// with offer 42 followed by CompletePurchase sends offerId 42.
		long num = offerId_startReq;
		string token = receiptEncoded;
		// Sent to the server as 1 for a leftover transaction and 0 otherwise.
		int leftover = isLeftoverTransaction ? 1 : 0;
		long offerId = num;
		PurchaseConfig purchaseConfigInfo = PurchaseConfigInfo;
		result = m_connector.Request(IapGoogleCompleteIapPurchaseGoogleRequest.Create(purchaseConfigInfo.language, purchaseConfigInfo.platform_id, purchaseConfigInfo.store_id, purchaseConfigInfo.bundle_id, transactionId, token, leftover, offerId), completePurchaseGoogle_dlgt, false, completePurchase_ErrHandler);
		return result;
	}

	public bool StartUserAgeChange(int year, int month, int day, Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errHandler)
	{
		// Responses and errors go straight to the caller's handlers. No state in this class
		// changes.
		return m_connector.Request(IapUserAgeChangeExecRequest.Create(year, month, day), dlgt, true, errHandler);
	}

	public void AbortConnection()
	{
		m_connector.Abort();
	}

	public void StartInitializeProduct(SSvCpProductDataOffer[] productList)
	{
		limitedPurchase = productList;
		StartInitialize();
	}

	public void CancelOffer(long[] list_offerId)
	{
		// A null or empty list sends nothing. The response is ignored, and both error handlers
		// return true.
		if (list_offerId != null && list_offerId.Length > 0)
		{
			m_connector.Request(GameNotifyCpShopOfferConfirmedRequest.Create(list_offerId), delegate
			{
			}, false, (ServerWebResponse errorRes) => true, (ServerWebResponse fatalRes) => true);
		}
	}

	/// <summary>
	/// Returns a new instance on every call. PurchaseConfigInfo keeps the first one.
	/// </summary>
	public static PurchaseConfig GetPurchaseConfig()
	{
		return new PurchaseConfig
		{
			language = 0,
			platform_id = 2,
			store_id = 2,
			bundle_id = BundleVersion.GetBundleIdentifier()
		};
	}

	private void productList_dlgt(bool success, ServerWebResponse res)
	{
		// On a failed or unsuccessful reply that reaches this handler, nothing is called and
		// StateProductList stays at 0.
		if (success && res.IsSuccess())
		{
			IapCpProductListResponse iapCpProductListResponse = res as IapCpProductListResponse;
			InAppPurchaseControl.ProductInfoBase[] productBaseList = Array.ConvertAll(iapCpProductListResponse.product_list, delegate(SSvCpProductData id)
			{
				InAppPurchaseControl.ProductInfoBase productInfoBase = new InAppPurchaseControl.ProductInfoBase
				{
					productID = id.product_id,
					name = id.item_name,
					cpBuy = id.add_cp_buy,
					cpFree = id.add_cp_free,
					pr_msg = id.pr_msg,
					cam_type = id.cam_type,
					omake_type = id.omake_type,
					omake_cnt = id.omake_cnt,
					omake_image = id.omake_image,
					prizelist = id.pp
				};
				// Entries marked with this item_name carry offer data in other fields. pr_msg
				// holds the offer image and cam_type holds the offer id. For example, cam_type 15
				// becomes offer_id 15, after which cam_type is set to 0 and pr_msg is cleared.
				if (id.item_name == "SSvCpProductDataOffer")
				{
					productInfoBase.offer_image = productInfoBase.pr_msg;
					productInfoBase.offer_id = productInfoBase.cam_type;
					productInfoBase.cam_type = 0;
					productInfoBase.pr_msg = string.Empty;
					id.item_name = string.Empty;
				}
				return productInfoBase;
			});
			StateProductList = 1;
			FetchProductListSuccessCallback(productBaseList);
		}
	}

	private bool productList_ErrHandler(ServerWebResponse res)
	{
		// Marks the fetch as failed before calling the failure callback.
		StateProductList = -1;
		FetchProductListFailureCallback();
		return true;
	}

	private void startPurchaseGoogle_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess())
		{
			IapGoogleStartIapPurchaseGoogleResponse iapGoogleStartIapPurchaseGoogleResponse = res as IapGoogleStartIapPurchaseGoogleResponse;
			// A nonzero need_parental_confirm sends the flow through the confirmation delegate
			// before the purchase can proceed.
			startPurchaseCommon(iapGoogleStartIapPurchaseGoogleResponse.need_parental_confirm != 0, iapGoogleStartIapPurchaseGoogleResponse.item_id, iapGoogleStartIapPurchaseGoogleResponse.uniq_id);
		}
	}

	private void startPurchaseCommon(bool need_parental_confirm, string item_id, string uniq_id)
	{
		if (need_parental_confirm)
		{
			// Without a confirmation delegate, the purchase is rejected at once.
			if (ConfirmPurchaseDelegate != null)
			{
				InAppPurchase.ProductInfo pinfo = default(InAppPurchase.ProductInfo);
				GetProductInfo(ref pinfo, item_id);
				ConfirmPurchaseDelegate(pinfo, uniq_id, ConfirmUnderAgeAccepted, ConfirmUnderAgeDenied);
			}
			else
			{
				StartPurchaseFailureCallback(PURCHASE_START_RESULT.REJECTED);
			}
		}
		else if (!StartPurchaseSuccessCallback(item_id, uniq_id))
		{
			OnPurchaseFailure(null, 0, new InAppPurchaseException(1, string.Empty));
		}
	}

	private bool startPurchase_ErrHandler(ServerWebResponse res)
	{
		// The failure callback runs first, then the error delegate. For an offer purchase, the
		// transaction info is marked with transactionID "offer" and carries the offer id as
		// receipt text, so offer 42 gives receipt "42".
		StartPurchaseFailureCallback(PURCHASE_START_RESULT.FAILURE);
		if (offerId_startReq > 0)
		{
			return OnPurchaseFailure(new InAppPurchase.TransactionInfo
			{
				transactionID = "offer",
				productID = productId_startReq,
				receipt = offerId_startReq.ToString()
			}, res.res, new InAppPurchaseException(2, res.exception.Message));
		}
		return OnPurchaseFailure(null, res.res, new InAppPurchaseException(2, res.exception.Message));
	}

	private void ConfirmUnderAgeAccepted(string uniq_id)
	{
		// Continues in confirmPurchase_dlgt, which resumes at the same success-callback step as a
		// purchase that needed no confirmation.
		m_connector.Request(IapConfirmIapUnderAgeRequest.Create(uniq_id), confirmPurchase_dlgt, true);
	}

	private void ConfirmUnderAgeDenied(string uniq_id)
	{
		StartPurchaseFailureCallback(PURCHASE_START_RESULT.REJECTED);
	}

	private void confirmPurchase_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess())
		{
			IapConfirmIapUnderAgeResponse iapConfirmIapUnderAgeResponse = res as IapConfirmIapUnderAgeResponse;
			if (!StartPurchaseSuccessCallback(iapConfirmIapUnderAgeResponse.item_id, iapConfirmIapUnderAgeResponse.uniq_id))
			{
				OnPurchaseFailure(null, 0, new InAppPurchaseException(1, string.Empty));
			}
		}
	}

	private void completePurchaseGoogle_dlgt(bool success, ServerWebResponse res)
	{
		if (success && res.IsSuccess())
		{
			IapGoogleCompleteIapPurchaseGoogleResponse iapGoogleCompleteIapPurchaseGoogleResponse = res as IapGoogleCompleteIapPurchaseGoogleResponse;
			// Reads the base class's current transaction at reply time. Tracking runs first, then
			// the completion callback, then the success delegate with the server's cp and
			// destination 0.
			InAppPurchase.TransactionInfo currentTransactionInfo = CurrentTransactionInfo;
			PartyTrack_SendPayment(currentTransactionInfo);
			Adjust_SendPayment(currentTransactionInfo);
			CompletePurchaseSuccessCallback();
			if (m_successDlgt != null)
			{
				m_successDlgt(currentTransactionInfo, iapGoogleCompleteIapPurchaseGoogleResponse.cp, 0);
			}
		}
	}

	private bool completePurchase_ErrHandler(ServerWebResponse res)
	{
		InAppPurchase.TransactionInfo currentTransactionInfo = CurrentTransactionInfo;
		PURCHASE_COMPLETE_RESULT failure = PURCHASE_COMPLETE_RESULT.FAILURE;
		// Server code 301 maps to INVALID_RECEIPT, 302 to RECEIPT_FOR_OTHER_ACCOUNT, and any other
		// code to FAILURE. The server exception is passed on unchanged.
		if (res.res == 301)
		{
			failure = PURCHASE_COMPLETE_RESULT.INVALID_RECEIPT;
		}
		else if (res.res == 302)
		{
			failure = PURCHASE_COMPLETE_RESULT.RECEIPT_FOR_OTHER_ACCOUNT;
		}
		CompletePurchaseFailureCallback(failure);
		return OnPurchaseFailure(currentTransactionInfo, res.res, res.exception);
	}

	private bool completePurchase_FatalErrorHandler(ServerWebResponse res)
	{
		return false;
	}

	/// <summary>
	/// Waits in scaled game time, then invokes func once.
	/// </summary>
	private IEnumerator ExecAfterWait(Action func, float wait)
	{
		yield return new WaitForSeconds(wait);
		func();
	}

	private void PartyTrack_SendPayment(InAppPurchase.TransactionInfo info)
	{
	}

	private void Adjust_SendPayment(InAppPurchase.TransactionInfo info)
	{
		// Array.Find returns a default ProductInfo when no product matches. Its valid flag is then
		// false, so nothing is sent to AdjustHeavenApp.
		InAppPurchase.ProductInfo pinfo = Array.Find(m_productInfo, (InAppPurchase.ProductInfo product) => product.productID == info.productID);
		if (pinfo.valid)
		{
			// Reports one unit at the product's numeric price and currency, keyed by the
			// transaction id.
			SingletonBase<AdjustHeavenApp>.Instance.TrackSendPayment(pinfo.productID, 1, pinfo.currency, pinfo.numPrice, info.transactionID);
		}
	}
}
