/*
 * Runs an in-app currency purchase scene that is loaded additively over the current scene and is
 * created by one of three static factories: the normal product list, a special-offer list or a
 * premium-pack list. Each frame, Update calls whatever step method m_proc.Func currently holds.
 * RequestPurchaseInfo starts the store fetch, GetProductList waits for the asset bundle and the
 * product data, and WaitTouch turns the pending m_btn_state into the matching window: product
 * list, age input, age confirm, age error, guardian consent, result dialog or web view. Button
 * handlers and the callbacks of the InAppPurchaseControlHeavenApp singleton talk back only by
 * setting m_btn_state and m_proc.Func, so the window opens on the next frame. Only one panel
 * exists at a time in nowDialogPanel_ and nowWindow_. ExitScene reports the held CP to OnEndScene
 * before the scene is removed.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InAppPurchase;

public class PurchaseCpMain : SingletonBase<PurchaseCpMain>
{
	#region For user module

	/// <summary>
	/// Receives the CP count held when the scene ends. ExitScene passes haveCP_, and the offer
	/// factories pass UserInfo.Inst.Cp when they decline to build a scene.
	/// </summary>
	public delegate void DelegateEndScene(int numCP);
	public DelegateEndScene OnEndScene = null;

	/// <summary>
	/// Receives an offer id after a purchase or free claim. OnPurchaseSuccess raises it only when
	/// an offer list exists; EndFreePack raises it on a successful free claim.
	/// </summary>
	public delegate void DelegateSuccessPurchaseOffer(long purchase_offer_id);
	public DelegateSuccessPurchaseOffer OnSuccessPurchaseOffer = null;

	/// <summary>
	/// 追加プレハブでシーンを生成した場合にtrueを返します。
	/// </summary>
	public static bool ExistPurchaseScene
	{
		get 
		{
			return SceneManager.IsExistScene(SceneManager.SceneList.PurchaseCP);
		}
	}

	/// <summary>
	/// Builds the normal list. limitedProductList stays null, so WaitTouch opens the standard
	/// six-slot window and PurchaseProduct sends offer id 0.
	/// </summary>
	public static PurchaseCpMain CreateAdditiveScene(DelegateEndScene dlgtEndScene)
	{
		PurchaseCpMain scene = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.PurchaseCP).GetComponent<PurchaseCpMain>();
		scene.OnEndScene = dlgtEndScene;
		return scene;
	}

	/// <summary>
	/// With a null or empty offerList no scene is built: dlgtEndScene is called at once with the
	/// current CP and the method returns null, so callers must accept a null result.
	/// </summary>
	public static PurchaseCpMain CreateAdditiveSceneSpecialOffer(SSvCpProductDataOffer[] offerList, DelegateEndScene dlgtEndScene, DelegateSuccessPurchaseOffer dlgtPurchaseComplete)
	{
		if(offerList != null && offerList.Length > 0)
		{
			PurchaseCpMain scene = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.PurchaseCP).GetComponent<PurchaseCpMain>();
			scene.OnEndScene = dlgtEndScene;
			scene.OnSuccessPurchaseOffer = dlgtPurchaseComplete;

			// A copy is stored so that OnPurchaseSuccess can change remain and drop sold-out
			// entries without touching the caller's array.
			scene.limitedProductList = OfferListClone(offerList);
			return scene;
		}
		else
		{
			if(dlgtEndScene != null)
			{
				dlgtEndScene(UserInfo.Inst.Cp);
			}
			return null;
		}
	}

	/// <summary>
	/// Same as the special-offer factory, except that IsPremiumPack makes WaitTouch open the
	/// premium window and makes every successful purchase end the scene.
	/// </summary>
	public static PurchaseCpMain CreateAdditiveScenePremiumPack(SSvCpProductDataOffer[] offerList, SSvPremiumBonus[] premiumBonus, DelegateEndScene dlgtEndScene, DelegateSuccessPurchaseOffer dlgtPurchaseComplete)
	{
		if(offerList != null && offerList.Length > 0)
		{
			PurchaseCpMain scene = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.PurchaseCP).GetComponent<PurchaseCpMain>();
			scene.OnEndScene = dlgtEndScene;
			scene.OnSuccessPurchaseOffer = dlgtPurchaseComplete;

			scene.limitedProductList = OfferListClone(offerList);
			// The bonus array is stored as passed, not copied. Each pack button looks up its entry
			// here by offer_id when the button is drawn.
			scene.premiumBonusList = premiumBonus;
			scene.IsPremiumPack = true;
			return scene;
		}
		else
		{
			if(dlgtEndScene != null)
			{
				dlgtEndScene(UserInfo.Inst.Cp);
			}
			return null;
		}
	}

	/// <summary>
	/// Builds a new element for each entry and carries over only the fields listed, so a field
	/// added to the type must also be added here to survive the copy. A null or empty input returns
	/// null.
	/// </summary>
	private static SSvCpProductDataOffer[] OfferListClone(SSvCpProductDataOffer[] offerList)
	{
		SSvCpProductDataOffer[] result = null;
		if(offerList != null && offerList.Length > 0)
		{
			result = new SSvCpProductDataOffer[offerList.Length];
			for(int idx = 0; idx < offerList.Length; idx++)
			{
				result[idx] = new SSvCpProductDataOffer 
				{
					offer_id = offerList[idx].offer_id,
					product_id = offerList[idx].product_id,
					price = offerList[idx].price,
					add_cp_buy = offerList[idx].add_cp_buy,
					add_cp_free = offerList[idx].add_cp_free,
					image = offerList[idx].image,
					pp = offerList[idx].pp,
					time = offerList[idx].time,
					remain = offerList[idx].remain,
					name = offerList[idx].name,
				};
			}
		}
		return result;
	}

	/// <summary>
	/// Write-only property. ShowIndicator is called only when the value actually changes, so
	/// repeated true or false assignments from the step methods don't show or hide it again.
	/// </summary>
	private bool Indicator
	{
		set
		{
			if (indicator != value)
			{
				indicator = value;
				SystemFunction.ShowIndicator(value, true);
			}
		}
	}


	#endregion

	//プライベート
	static readonly DateTime cm_unix_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Tracks the asset bundle load for GetProductList: NONE keeps it waiting, FAIL exits the
	/// scene, and SUCECSS and LOADED both let it continue.
	/// </summary>
	private enum AB_STATE
	{
		NONE,
		SUCECSS,
		FAIL,
		LOADED,
	}

	/// <summary>
	/// A pending UI request that WaitTouch consumes on its next run. Every handled branch resets it
	/// to NULL so a window opens only once; NULL and MAX trigger nothing.
	/// </summary>
	private enum BTN_STATE
	{
		NULL,
		PURCHASE_LIST,
		PURCHASE_RESULT_SUCCESS,
		PURCHASE_RESULT_SUCCESS_END,
		PURCHASE_RESULT_ERROR,
		PURCHASE_RESULT_ERROR_END,
		CHARGE_AGE_1,
		CHARGE_AGE_2,
		CHARGE_AGE_3,
		CHARGE_AGE_4,
		OPEN_ACT_ON_SETTLEMENT,
		OPEN_SPECIFIED_COMMERCIAL_TRANSACTION_ACT,
		OPEN_USE_POLICY,
		MAX
	}

	/// <summary>
	/// Written by button handlers and purchase callbacks. Read by WaitTouch, and by
	/// Open_ResultDialog to choose its message, so it must still hold the result state when that
	/// dialog is built.
	/// </summary>
	private BTN_STATE m_btn_state;
	/// <summary>
	/// Update calls Func every frame. Setting it to null halts the step chain until some handler
	/// assigns a step again.
	/// </summary>
	private Procedure m_proc = new Procedure();

	/// <summary>
	/// CP shown in the windows and handed to OnEndScene. Seeded from UserInfo in Start and replaced
	/// by the total reported on purchase success.
	/// </summary>
	private int haveCP_ = 0;

	/// <summary>
	/// 選択されている年
	/// </summary>
	int year_ = 1985;
	/// <summary>
	/// 選択されている月
	/// </summary>
	int month_ = 1;
	/// <summary>
	/// 選択されている日
	/// </summary>
	int day_ = 1;

	/// <summary>
	/// Stays -1 until PurchaseProduct runs. The age-confirm flow reads it to retry the same product
	/// after the birthday is sent.
	/// </summary>
	int selectedProductIdx_ = -1; // 購入しようとしているアイテムのインデックス

	/// <summary>
	/// Filled by GetProductInfo. Slot i of the normal list, the index given to SelectProductByIndex
	/// and this index all refer to the same product. Offer windows instead match entries by
	/// productID to find price labels.
	/// </summary>
	private List<InAppPurchaseControl.ProductInfo> productList_ = new List<InAppPurchaseControl.ProductInfo>();

	//ハードコード注意
	private const float TimeOutGetProductList = 30.0f; //この秒数経っても購入プロダクトリストを受け取れなかったらタイムアウトとみなす
	/// <summary>
	/// Seconds accumulated by GetProductList since RequestPurchaseInfo reset it to 0, compared with
	/// TimeOutGetProductList.
	/// </summary>
	private float timeoutTime = 0.0f;
	private bool indicator = false;
	
	/// <summary>
	/// Null in normal-list mode; non-empty means offer or premium mode. It shrinks as offers sell
	/// out or fail, and its index matches both the scroll item add_index and the product index
	/// passed to PurchaseProduct.
	/// </summary>
	private SSvCpProductDataOffer[] limitedProductList = null;
	private SSvPremiumBonus[] premiumBonusList = null;
	private bool IsPremiumPack = false;
	/// <summary>
	/// Offer id of the purchase in progress; 0 when none is in progress or the product is a normal
	/// one. Both purchase callbacks clear it.
	/// </summary>
	private long requestOfferID = 0;

	//アセットバンドル関連
	private string purchaseUniqId_ = String.Empty; // 未成年者アラート表示時会話で使う
	/// <summary>
	/// Reset in OnSingletonAwake and set by callbackAssetBundleLoad, or set to LOADED directly when
	/// no load is started.
	/// </summary>
	private AB_STATE assetBundleState = AB_STATE.NONE;

	/// <summary>
	/// Every window of the scene is built inside this UI group, so OnSingletonDestroy can clear
	/// them all at once. ExitScene also checks this name to decide between going back and removing
	/// the scene.
	/// </summary>
	private const string m_groupName = "purchase_cp";
	private const string m_patn_coin_charge = "Assets/Design/MenuUI/MenuFlow/Shop/CoinCharge/Prefab/";

	//プレハブ
	private const string m_prefabCoinChargeName = "panel_point_charge_list";
	/// <summary>
	/// The bare prefab name doubles as the UIManager lookup key for an already built panel and as
	/// the root of child paths such as name + "/anc_center/...".
	/// </summary>
	private const string m_prefabCoinChargeFile = m_patn_coin_charge + m_prefabCoinChargeName + ".prefab";

	private const string m_prefabLimitedChargeName = "panel_limited_offer_win";
	private const string m_prefabLimitedChargeFile = m_patn_coin_charge + m_prefabLimitedChargeName + ".prefab";

	/// <summary>
	/// Same prefab name as the limited-offer window. The premium window is told apart only by the
	/// scroll item prefab it installs.
	/// </summary>
	private const string m_prefabPremiumPackChargeName = "panel_limited_offer_win";
	private const string m_prefabPremiumPackChargeFile = m_patn_coin_charge + m_prefabPremiumPackChargeName + ".prefab";

	private const string m_prefabCoinChargeName3 = "panel_point_charge_pop";
	private const string m_prefabCoinChargeFile3 = m_patn_coin_charge + m_prefabCoinChargeName3 + ".prefab";

	private const string m_prefabCoinAgeName = "panel_point_age1";
	private const string m_prefabCoinAgeFile = m_patn_coin_charge + m_prefabCoinAgeName + ".prefab";

	private const string m_prefabCoinAgeName2 = "panel_point_age2_confirm";
	private const string m_prefabCoinAgeFile2 = m_patn_coin_charge + m_prefabCoinAgeName2 + ".prefab";

	private const string m_prefabCoinAgeName3 = "panel_point_age3_error";
	private const string m_prefabCoinAgeFile3 = m_patn_coin_charge + m_prefabCoinAgeName3 + ".prefab";

	private const string m_prefabCoinAgeName4 = "panel_point_age4_consent";
	private const string m_prefabCoinAgeFile4 = m_patn_coin_charge + m_prefabCoinAgeName4 + ".prefab";

	private const string m_prefabWebView = "Assets/Resources/MenuUI/LoginFlow/LoginNews/Prefab/panel_login_news.prefab";

	/// <summary>
	/// Set by OnNeedParentConfirm and called by the guardian consent window, with purchaseUniqId_
	/// as the argument.
	/// </summary>
	private InAppPurchaseControlHeavenApp.ConfirmAcceptDelegate confirmAcceptDlg_ = null;
	private InAppPurchaseControlHeavenApp.ConfirmDenyDelegate confirmDenyDlg_ = null;

	/// <summary>
	/// Runs after OnSingletonAwake has started the asset load. It caches the current CP and starts
	/// the step chain at RequestPurchaseInfo.
	/// </summary>
	private void Start()
	{
		haveCP_ = UserInfo.Inst.Cp;
		m_proc.Func = RequestPurchaseInfo;
		requestOfferID = 0;
	}

	private void Update()
	{
		// Drives the whole flow. Nothing advances while m_proc.Func is null.
		m_proc.Execute();
	}

	private void SendMessageBack()
	{
	}

	/// <summary>
	/// Starts the purchase asset-bundle load. When LoadPurchaseAsset returns false no callback is
	/// awaited, and the state is marked LOADED so GetProductList can go on.
	/// </summary>
	protected override void OnSingletonAwake ()
	{
		base.OnSingletonAwake();

		assetBundleState = AB_STATE.NONE;
		if(!AssetBundleManager.LoadPurchaseAsset(callbackAssetBundleLoad))
		{
			assetBundleState = AB_STATE.LOADED;
		}

		// Paired with the Pop in OnSingletonDestroy.
		StaticManager.Push( gameObject ); //普通はこれ使わないでください

		//タッチ止め
		UIManager.BeginGroup( "purchase_cptouch" ); //シーン名
		UIPanel rejec_panel = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab") ).GetComponent<UIPanel>();
		UIManager.EndGroup();

		//ログ開始
		Heaven.ToolLog.SetLogAction((int)ActionID.START_SHOP);
	}

	/// <summary>
	/// Undoes the awake setup. It drops both external callbacks first, so a late purchase event
	/// can't reach a caller that has gone, then clears both UI groups and unloads the bundle.
	/// </summary>
	protected override void OnSingletonDestroy ()
	{
		base.OnSingletonDestroy();

		Indicator = false;
		OnEndScene = null;
		OnSuccessPurchaseOffer = null;

		UIManager.ClearGroup(m_groupName);

		// タッチ止め
		UIManager.ClearGroup( "purchase_cptouch" ); //シーン名
		StaticManager.Pop( gameObject ); //普通はこれ使わないでください

		AssetBundleManager.UnloadPurchaseAsset();
	}

	private void callbackAssetBundleLoad(bool success)
	{
		// Any success lets GetProductList proceed; a failure makes its next run call ExitScene.
		assetBundleState = (success ? AB_STATE.SUCECSS : AB_STATE.FAIL );
	}

	/// <summary>
	/// The callback is raised before the scene is torn down, using haveCP_ as it stands, which
	/// after a success is the total reported by the store callback.
	/// </summary>
	private void ExitScene()
	{
		if (OnEndScene != null)
		{
			OnEndScene(haveCP_);
		}

		//否の場合はシーンを消去するだけ
		if( SceneManager.IsCurrentScene(m_groupName) )
		{
			SceneManager.BackScene();
		}
		else
		{
			SceneManager.RemoveScene(SceneManager.SceneList.PurchaseCP);
		}

		//ログ終了
		Heaven.ToolLog.SetLogAction((int)ActionID.COMPLETE_SHOP);
	}

	/// <summary>
	/// Also re-entered after a non-final result dialog closes and after several purchase failures,
	/// so each call restarts the product fetch and the 30-second count from zero.
	/// </summary>
	private void RequestPurchaseInfo()
	{
		InAppPurchaseControlHeavenApp iap = SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp;
		// Failures while the list is loading are routed to FailGetPurchaseList. GetProductList and
		// FailGetPurchaseList remove this subscription again.
		iap.PurchaseFailureDelegate += FailGetPurchaseList;

		// Passes the offer array, or null in normal mode, so the store layer initializes the
		// products that matter for this mode.
		iap.StartInitializeProduct(limitedProductList);
		Indicator = true;
		m_proc.Func = GetProductList;
		timeoutTime = 0.0f;
	}

	/// <summary>
	/// Handles a failure while the list is loading. It unsubscribes itself, aborts the connection,
	/// shows a dialog whose button exits the scene and stops the step chain. It always returns
	/// true.
	/// </summary>
	public bool FailGetPurchaseList(InAppPurchase.TransactionInfo? tinfo, int error_code, Exception exception) 
	{
		bool finished = true;

		InAppPurchaseControlHeavenApp iap = SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp;
		iap.PurchaseFailureDelegate -= FailGetPurchaseList;
		iap.AbortConnection();
		Indicator = false;
		CommonDialog.ShowOKDialog(
			null
			, Localization.Get("PURCHASE_CP_TIME_OUT_GET_LIST_MESSAGE")
			, Localization.Get("PURCHASE_CP_TIME_OUT_GET_LIST_BUTTON")
			, null
			, () => 
				{ 
					ExitScene();
		}, null, false, null);
		m_proc.Func = null;
		return finished;
	}

	/// <summary>
	/// iOSのストアから課金アイテム一覧の取得(タイムアウトあり)
	/// </summary>
	private void GetProductList()
	{
		if(assetBundleState == AB_STATE.NONE)
		{
			return;
		}
		else if (assetBundleState == AB_STATE.FAIL)
		{
			ExitScene();
			return;
		}

		InAppPurchaseControlHeavenApp iap = SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp;

		//タイムアウト関連
		timeoutTime += Time.deltaTime;

		if( iap.StateProductList != InAppPurchaseControlHeavenApp.DoingState.SUCCESS )
		{
			return;
		}


		if( !SingletonBase<InAppPurchaseControl>.Instance.IsPrepared() )
		{
			if( timeoutTime > TimeOutGetProductList )
			{
				// On timeout the chain is stopped and the dialog's button is the only way out of
				// the scene.
				iap.AbortConnection();
				Indicator = false;
				CommonDialog.ShowOKDialog(
					null
					, Localization.Get("PURCHASE_CP_TIME_OUT_GET_LIST_MESSAGE")
					, Localization.Get("PURCHASE_CP_TIME_OUT_GET_LIST_BUTTON")
					, null
					, () => 
					{ 
						ExitScene();
					}, null, false, null);
				m_proc.Func = null;
			}
			// Removing a handler that is no longer subscribed leaves the delegate unchanged, so
			// repeating this on every waiting frame does no harm.
			iap.PurchaseFailureDelegate -= FailGetPurchaseList;
			return;
		}
		iap.PurchaseFailureDelegate -= FailGetPurchaseList;

		// Replaces the list contents through the ref argument. Slot order in the windows follows
		// the order returned here.
		iap.GetProductInfo(ref productList_);

		m_btn_state = BTN_STATE.PURCHASE_LIST;
		// WaitTouch is called directly so the list window opens in this frame, instead of one
		// frame later through m_proc.
		WaitTouch();
		
		m_proc.Func = WaitTouch;
		Indicator = false;
	}

	/// <summary>
	/// Dispatches on m_btn_state, one branch per frame. The web view branches also stop the chain,
	/// because OpenWebView's close callback restarts it with a return state: the policy page
	/// returns to age input, the legal pages to the list.
	/// </summary>
	private void WaitTouch()
	{
		if ( m_btn_state == BTN_STATE.PURCHASE_LIST )
		{
			if( limitedProductList != null && limitedProductList.Length > 0)
			{
				if(IsPremiumPack)
				{
					// ログ出力
					Heaven.ToolLog.SetLogAction((int)ActionID.PREMIUM_PACK_LIST);
					Open_PremiumPackWindow();
				}
				else
				{
					// ログ出力
					Heaven.ToolLog.SetLogAction((int)ActionID.SPECIAL_OFFER_LIST);
					Open_LimitedPurchaseList();
				}
			}
			else
			{
				// ログ出力
				Heaven.ToolLog.SetLogAction((int)ActionID.NORMAL_LIST);
				Open_PurchaseList();
			}
			m_btn_state = BTN_STATE.NULL;
		}
		else if ( m_btn_state == BTN_STATE.PURCHASE_RESULT_SUCCESS || m_btn_state == BTN_STATE.PURCHASE_RESULT_SUCCESS_END
		          || m_btn_state == BTN_STATE.PURCHASE_RESULT_ERROR || m_btn_state == BTN_STATE.PURCHASE_RESULT_ERROR_END)
		{
			// True for the two _END states. Closing the result window then exits the scene instead
			// of fetching the list again.
			Open_ResultDialog( (m_btn_state == BTN_STATE.PURCHASE_RESULT_ERROR_END || m_btn_state == BTN_STATE.PURCHASE_RESULT_SUCCESS_END ));	//第1引数はCPの影響をうけるかどうか
			m_btn_state = BTN_STATE.NULL;
		}	
		else if ( m_btn_state == BTN_STATE.CHARGE_AGE_1 )
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.CONFIRM_AGE);
			Open_AgeInput();
			m_btn_state = BTN_STATE.NULL;
		}
		else if ( m_btn_state == BTN_STATE.CHARGE_AGE_2 )
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.CONFIRM_AGE_OK);
			Open_AgeConfirm();
			m_btn_state = BTN_STATE.NULL;
		}
		else if ( m_btn_state == BTN_STATE.CHARGE_AGE_3 )
		{
			Open_AgeError();
			m_btn_state = BTN_STATE.NULL;
		}
		else if ( m_btn_state == BTN_STATE.CHARGE_AGE_4 )
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.MINOR_AGREEMENT);
			Open_ParentAgreement();
			m_btn_state = BTN_STATE.NULL;
		}
		else if( m_btn_state == BTN_STATE.OPEN_ACT_ON_SETTLEMENT)
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.SCHEDULEDTYPE_TRANSACTION);
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null;
			OpenWebView(Localization.Get("PURCHASE_CP_LIST_ACT_ON_SETTLEMENT"), NetworkContext.settlementWebURL, BTN_STATE.PURCHASE_LIST);
		}
		else if( m_btn_state == BTN_STATE.OPEN_SPECIFIED_COMMERCIAL_TRANSACTION_ACT)
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.COMMERCIAL_TRANSACTION);
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null;
			OpenWebView(Localization.Get("PURCHASE_CP_LIST_SPECIFIED_COMMERCIAL_TRANSACTION_ACT"), NetworkContext.transactionWebURL, BTN_STATE.PURCHASE_LIST);
		}
		else if( m_btn_state == BTN_STATE.OPEN_USE_POLICY)
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.TERMS_OF_USE);
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null;
			OpenWebView(Localization.Get("PURCHASE_CP_INPUT_AGE_BTN_POLICY"), NetworkContext.policyWebURL, BTN_STATE.CHARGE_AGE_1);
		}

	}

	#region isuu
	/// <summary>
	/// The single panel currently built. Each Open_* method removes the previous one before it
	/// instantiates its own, and SetDialogEnable acts on whatever is stored here.
	/// </summary>
	private GameObject nowDialogPanel_ = null; // nullable
	private WindowBase nowWindow_ = null; // nullable

	/// <summary>
	/// Locks or unlocks the window and switches every BoxCollider under the panel except the one
	/// named spr_coli_bg. It does nothing when no panel exists, and it expects nowWindow_ to be set
	/// whenever the panel is.
	/// </summary>
	private void SetDialogEnable(bool bl)
	{
		if (nowDialogPanel_)
		{
			nowWindow_.Locked = !bl; // Openしてないと消えない

			BoxCollider[] coli = nowDialogPanel_.GetComponentsInChildren<BoxCollider>();
			if (coli != null)
			{
				for (int index = 0; index < coli.Length; index++)
				{
					if (coli[index].name == "spr_coli_bg")
						continue;
					coli[index].enabled = bl;
				}
			}
		}
	}

	/// <summary>
	/// Returns the first WindowBase found under the panel, or null when the panel is missing.
	/// </summary>
	private WindowBase GetWindowBase(ref GameObject panelBase)
	{
		WindowBase window = null;
		if (panelBase)
		{
			window = panelBase.GetComponentInChildren<WindowBase>();
		}
		return window;
	}


	private void Open_PurchaseList()
	{
		// A non-null result means the list panel from an earlier visit still exists. It is then
		// only reopened, and its slots, labels and prices keep the values from the first build.
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinChargeName);
		if (cacheObj == null)
		{
			// 現在表示していたら削除
			if (nowDialogPanel_ != null)
			{
				UIManager.RemoveUIObject(nowDialogPanel_);
			}

			UIManager.BeginGroup(m_groupName); // グループここから

			// 通信前に生成しないようにしてnullを防止
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinChargeFile));
			UIManager.EndGroup();
			nowWindow_ = GetWindowBase(ref nowDialogPanel_);

			// 空所持CP
			UILabel _txt_point = UIManager.GetUIObject(m_prefabCoinChargeName + "/anc_center/null_charge_list/spr_window_bg/txt_point").GetComponent<UILabel>();
			if (_txt_point)
			{
				_txt_point.text = haveCP_.ToString();
			}
			
			// バナー読み込み
			List<SSvBannerBaseData> banner_list = DataContext.GetBannerData( 8 ); // 現在デバイスのActionIDがiOSかAndroidかただしくない仕様になってるので現在端末差分無しで固定表示
			GameObject normal_banner_go = UIManager.GetUIObject(m_prefabCoinChargeName + "/anc_center/null_charge_list/tex_store_banner_01");
			UIEventListener normal_banner_event = normal_banner_go.GetComponent<UIEventListener>();
			// Cleared before the search so that, when no banner qualifies, tapping the empty
			// banner area does nothing.
			normal_banner_event.onClick = null; // 非表示の場合はクリック出来ないように
			if( banner_list != null && banner_list.Count > 0 )
			{
				// Sorted by ascending id, and the loop stops at the first banner that qualifies,
				// so the lowest-id valid banner wins.
				banner_list.Sort((SSvBannerBaseData a, SSvBannerBaseData b) =>
				                 {
					if(a.id < b.id)
					{
						return -1;
					}
					else if(a.id > b.id)
					{
						return 1;
					}
					return 0;
				});

				for( int idx = 0; idx < banner_list.Count; idx++ )
				{
					SSvBannerBaseData banner = banner_list[idx];
					bool isBanner = false; // 期間内判定

					// start and end are divided by 1000 before they are compared with
					// TimeManager.CurrentTime, so they are millisecond values against seconds. For
					// example, start 1700000000000 becomes 1700000000. A zero bound leaves that
					// side open.
					if( banner.start != 0 || banner.end != 0 ) 
					{ // 上書き
						long epoch_now = TimeManager.CurrentTime;
						isBanner = true;
						if( banner.start != 0 && (epoch_now < (banner.start / 1000)) )
						{
							isBanner = false;
						}
						if( banner.end != 0 && ((banner.end/1000) < epoch_now) )
						{
							isBanner = false;
						}
					} else if( banner.wk_start != -1 && banner.wk_start != -1 ) { // 曜日指定
						if( EnableDayOfWeek(banner.wk_start, banner.wk_end) )
						{
							isBanner = true;
						} 
					} else { // 期間無し常時表示
						isBanner = true;
					}

					// バナー名ない場合は何も出来ないので触れなくしておく
					if( isBanner && string.IsNullOrEmpty(banner.image) == false )
					{
						UITexture normal_banner = normal_banner_go.GetComponent<UITexture>();
						TextureLoader.SetBasename(normal_banner, TextureUtil.Path.BANNER, banner.image);
						// The closure captures this iteration's banner local, so the click acts on
						// the banner that is actually shown.
						normal_banner_event.onClick = delegate(GameObject go2)
						{
							BannerAction.DoBannreAction(banner);
						};
						break;
					}
				}
			}
			
			// 閉じるボタンの設定
			nowWindow_.CloseButtonDelegate =
				delegate(GameObject btnObj)
			{
				// ログ出力
				Heaven.ToolLog.SetLogAction((int)ActionID.EXIT_SHOP);
				// Closing does not exit at once. It stops the chain and sets ClosedDelegate, so
				// ExitScene runs only after the window has finished closing; the delegate clears
				// itself first so it can't fire twice.
				m_btn_state = BTN_STATE.NULL;
				m_proc.Func = null; // 一度タイムアウトしていた場合停止している為消しておく

				// ウインドウを閉じる
				nowWindow_.ClosedDelegate = delegate(WindowBase winbase) {
					nowWindow_.ClosedDelegate = null;
					ExitScene();
				}; // コールバックは設定しないとすぐ削除されない
			};
			
			// 「各種法令に関する表記」ボタン
			UIManager.GetUIObject(m_prefabCoinChargeName + "/anc_center/null_charge_list/btn_agreement").GetComponent<UIEventListener>().onClick += 
				delegate (GameObject go2)
			{
				// WaitTouch opens the web view on the next frame. The list stays disabled until
				// the web view's close callback reopens it through PURCHASE_LIST.
				m_btn_state = BTN_STATE.OPEN_SPECIFIED_COMMERCIAL_TRANSACTION_ACT;
				m_proc.Func = WaitTouch;
				SetDialogEnable(false);
			};

			// 決済代行会社
			UIManager.GetUIObject(m_prefabCoinChargeName + "/anc_center/null_charge_list/btn_agreement_b").GetComponent<UIEventListener>().onClick += 
				delegate (GameObject go2)
			{
				m_btn_state = BTN_STATE.OPEN_ACT_ON_SETTLEMENT;
				m_proc.Func = WaitTouch;
				SetDialogEnable(false);
			};
			

			// 各ボタンの設定
			GameObject go3 = UIManager.GetUIObject(m_prefabCoinChargeName + "/anc_center/null_charge_list/null_btn_root");
			Transform tr3 = go3.transform;
			// Exactly six slots. For i = 0 the names are btn_cont_crystal_01 and
			// btn_cont_crystal_01_b, from the {0:00} format. Slots beyond productList_.Count have
			// both variants hidden.
			for (int i = 0; i < 6; ++i)
			{
				InAppPurchaseControl.ProductInfo pinfo = null;
				if (i < productList_.Count)
				{
					pinfo = productList_[i];
				}

				// 通常商品の場合と拡張タイプの場合でGUIを切り替える
				UIEventListener btn0 = tr3.Find(string.Format("btn_cont_crystal_{0:00}", (i+1))).GetComponent<UIEventListener>();
				UIEventListener btn1 = tr3.Find(string.Format("btn_cont_crystal_{0:00}_b", (i+1))).GetComponent<UIEventListener>();
				if( pinfo == null )
				{ //データ読めてない場合とかに
					btn0.gameObject.SetActive(false);
					btn1.gameObject.SetActive(false);
				} else if( isBonusProduct(i) ) {
					btn0.gameObject.SetActive(false);
					btn1.gameObject.SetActive(true);
					drawBtnInfo_Bonus(btn1, i);
				} else {
					btn0.gameObject.SetActive(true);
					btn1.gameObject.SetActive(false);
					drawBtnInfo_Normal(btn0, i);
				}
			}
		}
		else
		{
			if(nowWindow_)
			{
				// Reopening keeps the product buttons' original onClick handlers; only the close
				// handler is bound again.
				nowWindow_.Open();
				
				// nowWindow_.Open()では反映してもらえないため、オープンしてCloseされた時に呼ばれるコールバックを差し替え
				nowWindow_.CloseButtonDelegate=
					delegate(GameObject btnObj)
					{
						// ログ出力
						Heaven.ToolLog.SetLogAction((int)ActionID.EXIT_SHOP);
						
						m_btn_state = BTN_STATE.NULL;
						m_proc.Func = null; // 一度タイムアウトしていた場合停止している為消しておく
						
						// ウインドウを閉じる
						nowWindow_.ClosedDelegate = delegate(WindowBase winbase) {
							nowWindow_.ClosedDelegate = null;
							ExitScene();
						}; 
					};
			}
			
			// Re-enables the colliders that were switched off when the user left the list.
			SetDialogEnable(true);
		}
	}

	/// <summary>
	/// Returns false for a null entry, for no prizes, for omake_type 0, and for types 2 to 7 when
	/// omake_cnt is 0. Type 1 and any other type with prizes return true. Example: type 3 with
	/// omake_cnt 0 gives false, so the normal button is drawn. The caller must keep index below
	/// productList_.Count.
	/// </summary>
	private bool isBonusProduct(int index)
	{
		InAppPurchaseControl.ProductInfo pinfo = productList_[index];
		if(pinfo == null)
		{
			return false;
		}
		
		// ご褒美が設定されていないのは対して変化がないので情報が無い方
		if(pinfo.prizelist == null)
		{
			return false;
		}
		if(pinfo.prizelist.Length == 0)
		{
			return false;
		}

		switch(pinfo.omake_type) {
		// サーバー側定義 1:ご褒美（常時）、2:ご褒美（回数限定）、3:ご褒美（期間限定）
		case 0:
			return false;
		
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
			if(pinfo.omake_cnt == 0)
			{
				return false;
			}
			break;
		}
		
		return true;
	}

	// 普通のセルを表示する場合
	private void drawBtnInfo_Normal(UIEventListener btn, int index)
	{
		// The same index feeds PurchaseProduct, so the slot position must match the position of
		// the store product.
		InAppPurchaseControl.ProductInfo pinfo = productList_[index];

		// ボタンの設定
		btn.onClick =
			delegate(GameObject go2) {
			// On true the window is closed and input disabled while the purchase callbacks take
			// over. On false the window stays open and nothing else changes.
			if( PurchaseProduct(index) )
			{
				nowWindow_.Close(); // Closed発生させないと全面白いままになる
				SetDialogEnable(false);
			} // else 失敗した場合でもtouch待機している為ここに固執せず続行
		};
		
		// ボタン内容読み込み
		// 項目名
		btn.transform.Find("txt_crystal_01").GetComponent<UILabel>().text = pinfo.name;
		// 値段
		btn.transform.Find("txt_crystal_01_price").GetComponent<UILabel>().text = pinfo.price;
		// 詳細説明文
		btn.transform.Find("txt_crystal_01_explain").GetComponent<UILabel>().text = pinfo.pr_msg;

		UISprite icon = btn.transform.Find("spr_icon_crystal_label").GetComponent<UISprite>();
		icon.enabled = false;
		icon.gameObject.SetActive(false);
		// cam_type 0 hides the label, and values 1 to 4 each pick a sprite. Any other non-zero
		// value shows the icon with the sprite it already has in the prefab.
		if (pinfo.cam_type != 0)
		{
			icon.gameObject.SetActive(true);
			icon.enabled = true;
			switch (pinfo.cam_type)
			{
			case 1:
				icon.spriteName = "store_label_txt_04";
				break;
			case 2:
				icon.spriteName = "store_label_txt_01";
				break;
			case 3:
				icon.spriteName = "store_label_txt_02";
				break;
			case 4:
				icon.spriteName = "store_label_txt_03";
				break;
			default:
				break;
			}
		}
	}
	private void drawBtnInfo_Bonus(UIEventListener btn, int index)
	{
		InAppPurchaseControl.ProductInfo pinfo = productList_[index];

		// ボタンの設定
		btn.onClick =
			delegate(GameObject go2) {
			// Log
			Heaven.ToolLog.SetLogAction((int)ActionID.NORMAL_ITEM_AND_BONUS);

			if( PurchaseProduct(index) )
			{
				nowWindow_.Close(); // Closed発生させないと全面白いままになる
				SetDialogEnable(false);
			} // else 失敗した場合でもtouch待機している為ここに固執せず続行
		};
		
		// ボタン内容読み込み
		// 項目名
		btn.transform.Find("txt_crystal_01").GetComponent<UILabel>().text = pinfo.name;
		// 値段
		btn.transform.Find("txt_crystal_01_price").GetComponent<UILabel>().text = pinfo.price;

		// 品物欄の初期化
		Transform nul_base1 = btn.transform.Find("null_pos_item1");
		Transform nul_base2 = btn.transform.Find("null_pos_item2");
		Transform nul_base3 = btn.transform.Find("null_pos_item3");
		// All three prize rows are hidden first, and at most one is shown again below.
		nul_base1.gameObject.SetActive(false);
		nul_base2.gameObject.SetActive(false);
		nul_base3.gameObject.SetActive(false);

		Transform nul_base = null;
		// Picks the row layout. A positive omake_image uses row 1 with a single image. Otherwise
		// the prize count picks row 1, 2 or 3, and counts above 3 use row 3. Example: 4 prizes use
		// null_pos_item3, and the lookup for tex_item4 is skipped if the prefab has no such child,
		// because of the null checks.
		int omake_image = pinfo.omake_image;
		if( omake_image > 0 )
		{
			nul_base = nul_base1;
		} else {
			switch( pinfo.prizelist.Length )
			{
			case 1:
				nul_base = nul_base1;
				break;
			case 2:
				nul_base = nul_base2;
				break;
			case 3:
				nul_base = nul_base3;
				break;
			default:
				if( pinfo.prizelist.Length > 3 ) {
					nul_base = nul_base3;
				}
				break;
			}
		}
		// 欄が作られていれば行う
		if( nul_base != null )
		{
			//新規GUI部品表示
			nul_base.gameObject.SetActive(true);

			// 画像は特別なもののため最初のアイテム欄にのみ表示
			if( omake_image > 0 )
			{
				UITexture img = nul_base.Find(string.Format("tex_item{0}", 1)).GetComponent<UITexture>();
				if( img )
				{
					TextureLoader.Set(img, TextureUtil.Path.PURCHSE_CP_ICON, string.Format("purchase_cp_omake_{0}.png", omake_image), null, true);
				}
			} else {
				//アイコン差し替え
				for( int idx = 0; idx < pinfo.prizelist.Length; idx++ )
				{
					Transform sp_null_item = nul_base.Find(string.Format("tex_item{0}", (idx+1)));
					UITexture sp_item = null;
					if( sp_null_item ) {
						sp_item = sp_null_item.GetComponent<UITexture>();
					}
					if( sp_item )
					{
						// Type 6 uses p_id as the image number, types 7 and 5 use fixed images,
						// and every other type is loaded through ItemContext by type and id.
						switch( pinfo.prizelist[idx].p_type )
						{
						case 6:
							TextureLoader.Set(sp_item, TextureUtil.Path.PURCHSE_CP_ICON, string.Format("purchase_cp_omake_{0}.png", pinfo.prizelist[idx].p_id), null, false);
							break;
						case 7:
							TextureLoader.Set(sp_item, TextureUtil.Path.PURCHSE_CP_ICON, string.Format("purchase_cp_omake_{0}.png", 40), null, false);
							break;
						case 5:
							TextureLoader.Set(sp_item, TextureUtil.Path.PURCHSE_CP_ICON, string.Format("purchase_cp_omake_{0}.png", 41), null, false);
							break;
						default:
							ItemContext.LoadTexture( sp_item, pinfo.prizelist[idx].p_type, pinfo.prizelist[idx].p_id ); // スクリプトの都合を考えサーバ側で設定達うのを利用して読み込みを行う
							break;
						}
					}
				}
			}

			// 詳細説明文
			btn.transform.Find("txt_crystal_01_explain").GetComponent<UILabel>().text = pinfo.pr_msg;

		}

		Transform plate_kaisura = btn.transform.Find("spr_number_of_times_plate"); // 常時(回数付
		Transform plate_limit = btn.transform.Find("spr_number_of_times_limit_plate"); // 期間限定
		
		UILabel limit_time = null;
		// Both plates show omake_cnt: the count plate for types 2 and 5, the limit plate for types
		// 3, 4, 6 and 7. Types outside 0 to 7 leave both plates as they are in the prefab.
		switch( pinfo.omake_type )
		{
		case 0: // 特に何もない
		case 1: // everyday プレゼントなし
			// 非表示
			plate_limit.gameObject.SetActive(false);
			plate_kaisura.gameObject.SetActive(false);
			break;
		case 2:// everyday ご褒美 (回数限定) 購入回数
		case 5: // 常時 ご褒美 (回数限定) 週間パック限定	
			// 常時回数表示
			plate_limit.gameObject.SetActive(false);
			plate_kaisura.gameObject.SetActive(true);
			limit_time = plate_kaisura.Find("txt_number_of_times").GetComponent<UILabel>();
			limit_time.text = pinfo.omake_cnt.ToString();
			break;
		case 3:// term    ご褒美 (期間限定)
		case 4: // everyday ご褒美 (期間限定) 常時だが期限がある商品の為基本 3 と同じ
		case 6:// term  ご褒美 (期間限定) サマーパック限定
		case 7:// term  ご褒美 (期間限定) スペシャルパック限定
			// 残り時間表示
			plate_limit.gameObject.SetActive(true);
			plate_kaisura.gameObject.SetActive(false);
			limit_time = plate_limit.Find("txt_number_of_times_limit").GetComponent<UILabel>();
			limit_time.text = pinfo.omake_cnt.ToString();
			break;
		}
	}

	/// <summary>
	/// 期間限定ウインドウの表示
	/// </summary>
	private void Open_LimitedPurchaseList()
	{
		// Built once per call, so the build path and the reopen path install the same close
		// behaviour.
		const string prefabName = m_prefabLimitedChargeName;
		const string prefabFile = m_prefabLimitedChargeFile; // スペシャルオファー
		
		
		// 閉じるボタンの設定
		System.Action<GameObject> backDelegate =
			delegate(GameObject btnObj)
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.EXIT_SPECIAL_OFFER_LIST);
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null; // 一度タイムアウトしていた場合停止している為消しておく
			
			// ウインドウを閉じる
			nowWindow_.ClosedDelegate = delegate(WindowBase winbase) {
				nowWindow_.ClosedDelegate = null;
				ExitScene();
			}; // コールバックは設定しないとすぐ削除されない
		};
		
		// The premium window uses the same key, so whichever offer window was built first is the
		// one reused here.
		GameObject cacheObj = UIManager.GetUIObject(prefabName);
		if (cacheObj == null)
		{
			// 現在表示していたら削除
			if( nowDialogPanel_ != null )
			{
				UIManager.RemoveUIObject( nowDialogPanel_ ); // 内部でDestroyしているはずなので4.6では使ってはならない
			}
			
			UIManager.BeginGroup( m_groupName ); // グループ開始
			
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(prefabFile) );
			UIManager.EndGroup();
			nowWindow_ = GetWindowBase( ref nowDialogPanel_ );
			{ // 開かれるまではタッチ反応無効にしておく
				// Taps are ignored until OpenedDelegate fires, so a click can't reach the buttons
				// before the window has finished opening.
				nowWindow_.Locked = true;
				nowWindow_.OpenedDelegate = delegate(WindowBase wb)
				{
					nowWindow_.Locked = false;
				};
			}

			// 他panel_point_charge_popと共通なはずだ
			LimitedOfferWindow win_file = nowWindow_.GetComponent<LimitedOfferWindow>();
			// Chooses the limited-offer item prefab before UpdateLimitedWindow loads the items;
			// the premium path sets a different prefab on the same component.
			win_file.ScrollPanel.ItemPrefab = win_file.scrollItemLimitedOffer;
			
			nowWindow_.CloseButtonDelegate = backDelegate;

			UpdateLimitedWindow(nowWindow_.GetComponent<LimitedOfferWindow>());
		}
		else
		{
			// JOSがらみで半年くらいは必要な処理
			UpdateLimitedWindow(nowWindow_.GetComponent<LimitedOfferWindow>());

			// ウインドウを開く
			if(nowWindow_)
			{
				// The contents were refreshed just before this, so the reopened window reflects
				// offers that were removed or decremented after a purchase.
				nowWindow_.Open();
				nowWindow_.CloseButtonDelegate = backDelegate; // nowWindow_.Open()では反映してもらえないため、オープンしてCloseされた時に呼ばれるコールバックを差し替え
			}
			SetDialogEnable(true);
			
			// 通常導線とは違い開く必要があるため、開かれるまではタッチ反応無効にしておく
			nowWindow_.Locked = true;
			// SetDialogEnable(true) has just unlocked the window, so the lock is set again until
			// the window reports that it is open.
			nowWindow_.OpenedDelegate = delegate(WindowBase wb)
			{
				nowWindow_.Locked = false;
			};
		}
	}

	/// <summary>
	/// Sets the CP label and sends the two legal links through WaitTouch. It then installs a
	/// ReplaceDelegate that fills each scroll item from limitedProductList[add_index], resets the
	/// scroll, reloads one item per offer and centres the grid when it can't scroll.
	/// </summary>
	private void UpdateLimitedWindow(LimitedOfferWindow offerWin)
	{
		if (offerWin != null) // nowWindow_.GetComponent<LimitedOfferWindow>
		{
			offerWin.SetCp(haveCP_);
			offerWin.OnAction = delegate (LimitedOfferWindow.Action act)
			{
				if( act == LimitedOfferWindow.Action.CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT )
				{
					m_btn_state = BTN_STATE.OPEN_SPECIFIED_COMMERCIAL_TRANSACTION_ACT;
					m_proc.Func = WaitTouch;
					SetDialogEnable(false);
				} else if( act == LimitedOfferWindow.Action.CLICK_ACT_ON_SETTLEMENT ) {
					m_btn_state = BTN_STATE.OPEN_ACT_ON_SETTLEMENT;
					m_proc.Func = WaitTouch;
					SetDialogEnable(false);
				}
			};

			offerWin.ScrollPanel.ReplaceDelegate = 
				delegate(int del_index, int add_index, GameObject go)
			{
				LimitedOfferButton offer = go.GetComponentInChildren<LimitedOfferButton>();
				if (offer)
				{
					LimitedOfferButton.MarkType type = LimitedOfferButton.MarkType.None;
					long end_time = limitedProductList[add_index].time;
					// remain 3 shows a LimitedCount mark with 3. Zero or a negative value,
					// including the -1 set when an offer sells out, shows no mark.
					int last_add_num = limitedProductList[add_index].remain;

					// Remainは１以上の場合のみ表示する様に
					if (last_add_num > 0)
					{
						type = LimitedOfferButton.MarkType.LimitedCount;
					}
					
					// MEMO: jsonではms値になってるが、PHPからもらう際にはs値にしてくれる
					offer.SetEndTime(end_time);
					offer.SetMark(type, last_add_num);
					TextureLoader.SetBasename( offer.Texture, TextureUtil.Path.LIMITED_PURCHASE, limitedProductList[add_index].image);
					offer.Button.onClick = delegate(GameObject go2)
					{
						Heaven.ToolLog.SetLogAction((int)ActionID.NORMAL_ITEM_AND_BONUS);

						// add_index both selects the offer id inside PurchaseProduct and is passed
						// to SelectProductByIndex as the product index, so offer order and store
						// product order must line up.
						if( PurchaseProduct(add_index) )
						{
							nowWindow_.Close(); // Closed発生させないと全面白いままになる
							SetDialogEnable(false);
						} // else 失敗した場合でもtouch待機している為ここに固執せず続行
					};
				}

				//購入できる商品があるかの確認(あるならレートを表示)
				Transform nul = go.transform.Find("tex_limited_offer_img/txt_price");
				if( nul )
				{
					UILabel rate = nul.GetComponent<UILabel>();
					if( rate )
					{
						// The price comes from the store product with the same productID; if there
						// is none, the label is left empty.
						InAppPurchaseControl.ProductInfo found = productList_.Find((InAppPurchaseControl.ProductInfo a) => a.productID == limitedProductList[add_index].product_id);

						if( found != null )
						{
							rate.text = found.price;
						}
						else
						{
							rate.text = String.Empty;
						}
					}
				}
			};

			UIScrollView scrollView = offerWin.ScrollPanel.GetComponent<UIScrollView>();
			// Scrolls back to the start before the items are cleared and reloaded.
			scrollView.SetDragAmount(0, 0, true);

			offerWin.ScrollPanel.ClearItem();
			offerWin.ScrollPanel.StartLoad(limitedProductList.Length, 0);

			if (offerWin.ScrollPanel.IsEnableScroll == false && limitedProductList.Length > 0 )
			{
				// Centres a grid that doesn't scroll. Example: 3 items with cellWidth 200 give x =
				// -(200*2)/2 = -200, which puts the middle cell at the origin.
				offerWin.ScrollPanel.Grid.transform.localPosition = new Vector3(-(offerWin.ScrollPanel.Grid.cellWidth * (limitedProductList.Length - 1)), 0, 0) / 2;
			}
		}
	}

	/// <summary>
	/// プレミアムパックウインドウの表示
	/// </summary>
	private void Open_PremiumPackWindow()
	{
		// Shares the prefab and its lookup key with the limited-offer window; only the scroll item
		// prefab and the fill delegate differ.
		const string prefabName = m_prefabLimitedChargeName;
		const string prefabFile = m_prefabLimitedChargeFile; // プレミアムパック
		
		
		// 閉じるボタンの設定
		System.Action<GameObject> backDelegate =
			delegate(GameObject btnObj)
		{
			// ログ出力
			Heaven.ToolLog.SetLogAction((int)ActionID.EXIT_PREMIUM_PACK_LIST);
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null; // 一度タイムアウトしていた場合停止している為消しておく
			
			// ウインドウを閉じる
			nowWindow_.ClosedDelegate = delegate(WindowBase winbase) {
				nowWindow_.ClosedDelegate = null;
				ExitScene();
			}; // コールバックは設定しないとすぐ削除されない
		};
		
		GameObject cacheObj = UIManager.GetUIObject(prefabName);
		if (cacheObj == null)
		{
			// 現在表示していたら削除
			if( nowDialogPanel_ != null )
			{
				UIManager.RemoveUIObject( nowDialogPanel_ ); // 内部でDestroyしているはずなので4.6では使ってはならない
			}
			
			UIManager.BeginGroup( m_groupName ); // グループ開始
			
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(prefabFile) );
			UIManager.EndGroup();
			nowWindow_ = GetWindowBase( ref nowDialogPanel_ );
			{ // 開かれるまではタッチ反応無効にしておく
				nowWindow_.Locked = true;
				nowWindow_.OpenedDelegate = delegate(WindowBase wb)
				{
					nowWindow_.Locked = false;
				};
			}
			
			// 他panel_point_charge_popと共通なはずだ
			LimitedOfferWindow win_file = nowWindow_.GetComponent<LimitedOfferWindow>();
			// The premium item prefab carries the PremiumPackButton that the premium fill delegate
			// looks for.
			win_file.ScrollPanel.ItemPrefab = win_file.scrollItemPremiumPack;

			nowWindow_.CloseButtonDelegate = backDelegate;

			UpdatePurchasePremiumPackWindow(nowWindow_.GetComponent<LimitedOfferWindow>());
		}
		else
		{
			// JOSがらみで半年くらいは必要な処理
			UpdatePurchasePremiumPackWindow(nowWindow_.GetComponent<LimitedOfferWindow>());

			// ウインドウを開く
			if(nowWindow_)
			{
				nowWindow_.Open();
				nowWindow_.CloseButtonDelegate = backDelegate; // nowWindow_.Open()では反映してもらえないため、オープンしてCloseされた時に呼ばれるコールバックを差し替え
			}
			SetDialogEnable(true);
			
			// 通常導線とは違い開く必要があるため、開かれるまではタッチ反応無効にしておく
			nowWindow_.Locked = true;
			nowWindow_.OpenedDelegate = delegate(WindowBase wb)
			{
				nowWindow_.Locked = false;
			};
		}
	}
	
	/// <summary>
	/// Mirrors UpdateLimitedWindow, but fills PremiumPackButton items with price or free label,
	/// bonus data, end time, a detail link and a buy or claim action.
	/// </summary>
	private void UpdatePurchasePremiumPackWindow(LimitedOfferWindow offerWin)
	{
		if (offerWin != null)  // nowWindow_.GetComponent<LimitedOfferWindow>
		{
			offerWin.SetCp (haveCP_);
			offerWin.OnAction = delegate (LimitedOfferWindow.Action act) {
				if (act == LimitedOfferWindow.Action.CLICK_SPECIFIED_COMMERCIAL_TRANSACTION_ACT) {
					m_btn_state = BTN_STATE.OPEN_SPECIFIED_COMMERCIAL_TRANSACTION_ACT;
					m_proc.Func = WaitTouch;
					SetDialogEnable (false);
				} else if (act == LimitedOfferWindow.Action.CLICK_ACT_ON_SETTLEMENT) {
					m_btn_state = BTN_STATE.OPEN_ACT_ON_SETTLEMENT;
					m_proc.Func = WaitTouch;
					SetDialogEnable (false);
				}
			};

			offerWin.ScrollPanel.ReplaceDelegate = 
				delegate(int del_index, int add_index, GameObject go)
			{
				PremiumPackButton pp_button = go.GetComponentInChildren<PremiumPackButton>();
				if (pp_button)
				{
					// This local holds the array current when the item is drawn, and the click
					// closures capture it, so a later reassignment of limitedProductList doesn't
					// change which offer a drawn button acts on.
					SSvCpProductDataOffer[] tmplist = limitedProductList;
					// Null when no bonus entry has this offer_id; every use below checks for that.
					SSvPremiumBonus tmp_bonus = System.Array.Find(premiumBonusList, (SSvPremiumBonus a) => a.offer_id == tmplist[add_index].offer_id);
					// A non-empty name marks a free pack. Its price label becomes FREE_PACK_LABEL,
					// and a tap goes to ExecFreePack, which also shows the name as the confirm
					// message.
					bool isFree = (string.IsNullOrEmpty(tmplist[add_index].name) == false); // 金額0で全員使えるようにしてしまった時用

					if (isFree == false)
					{
						InAppPurchaseControl.ProductInfo found = productList_.Find((InAppPurchaseControl.ProductInfo a) => a.productID == tmplist[add_index].product_id);
						pp_button.Price = (found != null ? found.price : string.Empty);
					}
					else
					{
						pp_button.Price = Localization.Get("FREE_PACK_LABEL");
					}

					TextureLoader.SetBasename( pp_button.Texture, TextureUtil.Path.LIMITED_PURCHASE, limitedProductList[add_index].image);

					// ボーナス付与状態保存
					long bonus_time = (tmp_bonus != null ? tmp_bonus.time : 0);
					pp_button.LimitBonusPurchase = bonus_time;

					// ボーナス総数
					int limitBonusNum = 0;
					// Only the first prize's p_num is shown as the bonus count.
					if (tmp_bonus != null && tmp_bonus.prize != null && tmp_bonus.prize.Length > 0)
					{
						limitBonusNum = tmp_bonus.prize[0].p_num;
					}
					pp_button.BonusNum = limitBonusNum;

					// ボーナス終了時間
					long end_time = limitedProductList[add_index].time;
					pp_button.SetEndTime(end_time);
					
					//「商品内容を詳しく説明する」ボタン
					pp_button.ButtonDetail.onClick = delegate(GameObject go2)
					{
						Heaven.ToolLog.SetLogAction ((int)ActionID.PREMIUM_PACK_DETAIL);

						// ウェブビュー
						SetDialogEnable (false);
						// The web view's close callback only re-enables the window; the step chain
						// is not touched.
						WebViewWin.Open (Localization.Get ("PREMIUM_PACK_PURCHASE_DETAIL_TITLE"), NetworkContext.premiumPackWebURL, null, () => SetDialogEnable (true));
					};

					pp_button.Button.onClick = delegate(GameObject go2)
					{
						Heaven.ToolLog.SetLogAction((int)ActionID.NORMAL_ITEM_AND_BONUS);
						
						if (isFree)
						{
							ExecFreePack(tmplist[add_index]);
						}
						else if (PurchaseProduct(add_index))
						{
							nowWindow_.Close(); // Closed発生させないと全面白いままになる
							SetDialogEnable(false);
						} // else 失敗した場合でもtouch待機している為ここに固執せず続行
					};
				}
			};
			
			UIScrollView scrollView = offerWin.ScrollPanel.GetComponent<UIScrollView>();
			scrollView.SetDragAmount(0, 0, true);
			
			offerWin.ScrollPanel.ClearItem();
			// One scroll item per remaining offer; the ReplaceDelegate above fills each one.
			offerWin.ScrollPanel.StartLoad(limitedProductList.Length, 0);
			
			if (offerWin.ScrollPanel.IsEnableScroll == false && limitedProductList.Length > 0 )
			{
				// Same centring rule as the limited window: with 3 items of width 200 the grid
				// moves to x = -200.
				offerWin.ScrollPanel.Grid.transform.localPosition = new Vector3(-(offerWin.ScrollPanel.Grid.cellWidth * (limitedProductList.Length - 1)), 0, 0) / 2;
			}			
		}
	}

	/// <summary>
	/// Confirms, then claims a free pack without the store. On Yes it closes the dialog and the
	/// window and sends the claim. A failed claim goes straight to EndFreePack; a successful one
	/// first shows a success dialog, and EndFreePack runs when that dialog is closed.
	/// </summary>
	private void ExecFreePack(SSvCpProductDataOffer offer)
	{
		string title = Localization.Get("FREE_PACK_CONFIRM_TITLE");
		string message = offer.name;
		string button_cancel = Localization.Get("FREE_PACK_CONFIRM_NO");
		string button_ok = Localization.Get("FREE_PACK_CONFIRM_YES");
		
		CommonDialog.ShowYesNo(title, message, ButtonColor.Red, button_cancel, null, ButtonColor.Green,
		                       button_ok, () =>
		{
			CommonDialog.ClosePeekDialog(false);
			nowWindow_.Close();
			SetDialogEnable(false);
			new PremiumPackConnector()
				.RequestFreePack(offer.offer_id,
				                 (bool state) =>
				{
					if (!state)
					{
						EndFreePack(offer, state);
					}
					else
					{
						CommonDialog.ShowOKDialog(Localization.Get("FREE_PACK_SUCCESS_TITLE"), Localization.Get("FREE_PACK_SUCCESS_MESSAGE"), Localization.Get("FREE_PACK_SUCCESS_OK"), null,
						                          () =>
						{
							EndFreePack(offer, state);
						});
					}
				});
		});
	}

	/// <summary>
	/// On failure it reuses OnPurchaseFailuer with code 50201 and a plain Exception. That falls
	/// through to the last branch, which re-runs RequestPurchaseInfo and removes the purchase
	/// handlers. On success it marks SUCCESS_END, raises the offer callback and exits at once, with
	/// no result dialog.
	/// </summary>
	private void EndFreePack(SSvCpProductDataOffer offer, bool state)
	{
		if (!state)
		{
			OnPurchaseFailuer(null, 50201, new System.Exception());
		}
		else
		{
			m_btn_state = BTN_STATE.PURCHASE_RESULT_SUCCESS_END;
			
			if (OnSuccessPurchaseOffer != null)
			{
				OnSuccessPurchaseOffer(requestOfferID);
			}
			ExitScene();
		}
	}

	/// <summary>
	/// 年齢入力表示
	/// </summary>
	private void Open_AgeInput()
	{
		// An existing panel is only reopened, and it keeps the date labels and handlers from its
		// first build.
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinAgeName);
		if (cacheObj == null)
		{
			UIManager.BeginGroup(m_groupName);
			{
				// 現在表示していたら削除
				if (nowDialogPanel_ != null)
				{
					UIManager.RemoveUIObject(nowDialogPanel_); // 内部でDestroyしているはずなので4.6では使ってはならない
				}
				
				// MEMO:確認ウィンドウ流用
				
				// プレハブからオブジェクト作成
				nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinAgeFile));
				nowWindow_ = GetWindowBase(ref nowDialogPanel_);


				// UIパーツ類を取得
				UILabel txtY = UIManager.GetUIObject(m_prefabCoinAgeName + "/anc_center/null_age1/null_age_input/spr_year_base/txt_year").GetComponent<UILabel>();
				UILabel txtM = UIManager.GetUIObject(m_prefabCoinAgeName + "/anc_center/null_age1/null_age_input/spr_month_base/txt_month").GetComponent<UILabel>();
				UILabel txtD = UIManager.GetUIObject(m_prefabCoinAgeName + "/anc_center/null_age1/null_age_input/spr_day_base/txt_day").GetComponent<UILabel>();
				// Seeds the labels from the stored fields, 1985/1/1 on a first visit, or the last
				// date that passed validation.
				txtY.text = year_.ToString();
				txtM.text = month_.ToString();
				txtD.text = day_.ToString();


				// ウインドウを閉じる時は何かできることがあるのか他と共通化しないとダメ?
				// 子供アラートに関しては子供を証明するまでは商品を見せるべきでは無い？
				nowWindow_.CloseButtonDelegate = go =>
				{
					// Cancelling returns to the product list; the purchase that asked for the age
					// is not retried.
					Heaven.ToolLog.SetLogAction((int)ActionID.CANCEL_AGE_INPUT);
					SetDialogEnable(false);
					m_btn_state = BTN_STATE.PURCHASE_LIST;
					m_proc.Func = WaitTouch;
				};

				// 「各種法令に関する表記」ボタン
				UIManager.GetUIObject(m_prefabCoinAgeName + "/anc_center/null_age1/btn_agreement").GetComponent<UIEventListener>().onClick +=
					delegate(GameObject go)
				{
					// The policy page returns to CHARGE_AGE_1 on close, which reopens this window.
					m_btn_state = BTN_STATE.OPEN_USE_POLICY;
					m_proc.Func = WaitTouch;
					SetDialogEnable(false);
				};

				// 次へボタンを押した時の動作
				UIManager.GetUIObject(m_prefabCoinAgeName + "/anc_center/null_age1/btn_next").GetComponent<UIEventListener>().onClick +=
					delegate(GameObject go)
				{
					Heaven.ToolLog.SetLogAction((int)ActionID.CONTINUE_AGE_INPUT);

					// ウインドウを閉じる
					nowWindow_.Close(); // 警告防止の為捨てもとしていたが、この場合は残しておく必要がある
					SetDialogEnable(false);
					
					// いったん年月日該当日取得
					int iTmpYear = 0, iTmpMonth = 0, iTmpDay = 0;
					try
					{
						iTmpYear =  int.Parse(txtY.text);
						iTmpMonth =  int.Parse(txtM.text);
						iTmpDay =  int.Parse(txtD.text);

						DateTime tmpBirthDay =  new DateTime(iTmpYear, iTmpMonth, iTmpDay);
						DateTime nowDate = TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime);
						// The lower bound lies 120 years before the server date, on the same month
						// and day. Birthdays earlier than that count as invalid.
						DateTime demiurgeDate = new DateTime( nowDate.Year - 120, nowDate.Month, nowDate.Day );

						// ユニックスタイム変換し配比較を行う為UTC化しておく
						if (tmpBirthDay.Kind != DateTimeKind.Utc)
						{
							// An Unspecified date from the constructor is treated as local time by
							// ToUniversalTime, so the birthday is taken as local midnight.
							tmpBirthDay = tmpBirthDay.ToUniversalTime();
						}
	
						if (demiurgeDate.Kind != DateTimeKind.Utc )
						{
							demiurgeDate = demiurgeDate.ToUniversalTime();
						}

						// ユニックス時間変換し現在時間より経過しているかor120歳より前の場合にはファイルエラーを返す
						long birthTime = ( long )( tmpBirthDay - cm_unix_epoch ).TotalSeconds;
						if( birthTime > TimeManager.CurrentTime // 未来の年月日にした瞬間
						   || tmpBirthDay < demiurgeDate )
						{

							// エラーウインドウの表示
							m_btn_state = BTN_STATE.CHARGE_AGE_3;
							m_proc.Func = WaitTouch;
							return;
						}
					}
					catch(Exception e)
					{
						if( e != null )
						{
							// エラーウインドウの表示
							m_btn_state = BTN_STATE.CHARGE_AGE_3;
							m_proc.Func = WaitTouch;
							return;
						}
					}
					// The fields change only after validation passes, so the confirm window always
					// shows a date that passed the checks.
					this.year_ =  iTmpYear;
					this.month_ =  iTmpMonth;
					this.day_ =  iTmpDay;	
					
					// 確認処理へ
					m_btn_state = BTN_STATE.CHARGE_AGE_2;
					m_proc.Func = WaitTouch;
				};
			}
			UIManager.EndGroup();
		}
		else
		{
			nowWindow_.Open();
			SetDialogEnable(true);
		}
	}

	/// <summary>
	/// 年齢確認表示
	/// </summary>
	private void Open_AgeConfirm()
	{
		// Shows the validated date. Close goes back to age input. Yes sends the birthday through
		// StartUserAgeChange and, on success, retries the product in selectedProductIdx_.
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinAgeName2);
		if (cacheObj == null)
		{
			UIManager.BeginGroup(m_groupName);

			// 現在表示していたら削除
			if (nowDialogPanel_ != null)
			{
				UIManager.RemoveUIObject(nowDialogPanel_);
			}

			// MEMO:確認ウィンドウ流用

			// プレハブからオブジェクト作成
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinAgeFile2));
			nowWindow_ = GetWindowBase(ref nowDialogPanel_);
			// UIパーツ類を取得
			UIManager.GetUIObject( m_prefabCoinAgeName2 + "/anc_center/null_age2/spr_window_bg/txt_year" ).GetComponent<UILabel>().text = year_.ToString();
			UIManager.GetUIObject( m_prefabCoinAgeName2 + "/anc_center/null_age2/spr_window_bg/txt_month" ).GetComponent<UILabel>().text = month_.ToString();;
			UIManager.GetUIObject( m_prefabCoinAgeName2 + "/anc_center/null_age2/spr_window_bg/txt_day" ).GetComponent<UILabel>().text = day_.ToString();
			// ウインドウを閉じる時は何かできることがあるのか他と共通化しないとダメ?
			nowWindow_.CloseButtonDelegate = delegate(GameObject btnObj)
			{
				// Going back reopens the age input with the same stored date.
				Heaven.ToolLog.SetLogAction((int)ActionID.REINPUT_AGE);

				SetDialogEnable(false);

				m_btn_state = BTN_STATE.CHARGE_AGE_1;
				m_proc.Func = WaitTouch;
			};


			UIManager.GetUIObject( m_prefabCoinAgeName2 + "/anc_center/null_age2/btn_yes" ).GetComponent<UIEventListener>().onClick += 
				delegate (GameObject go2)
			{
				// ログ出力
				Heaven.ToolLog.SetLogAction((int)ActionID.CONFIRMATION_AGE_INPUT);
	
				SetDialogEnable(false);
				
				InAppPurchaseControlHeavenApp iap = (SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp);
				if( iap.StartUserAgeChange(year_, month_, day_, 
					                       delegate(bool success, ServerWebResponse res)
					{
						if( success )
						{
							// Runs only when the server accepted the birthday. The birthday is
							// saved locally only if this retry is accepted.
							if( PurchaseProduct(selectedProductIdx_) ) // 2回目
							{
								nowWindow_.Close(); // Closed発生させないと全面白いままになる
								
								// 反映
								SaveContext.StrBirthday = year_.ToString("0000") + "." + month_.ToString("00") + "." + day_.ToString("00");
							}
						}
						else
						{
							NetworkExceptionDialog.Request(
								NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
								res.exception,
								delegate()
								{
									// After the network error dialog the user returns to age
									// input.
									m_btn_state = BTN_STATE.CHARGE_AGE_1;
									m_proc.Func = WaitTouch; // touch待機
								});
						}
					},
					delegate(ServerWebResponse response)
					{
						return true; // デフォルトのエラーダイアログは出さない プロキシエラーの制御でチャージが弾かれる為
					})
				)
				{ // プロキシエラーの処理で呼ばれる
					m_btn_state = BTN_STATE.NULL; // 先の通信で無限エラーになってコールバックが二回以上呼ばれた時用
				}
			};

			UIManager.EndGroup();
		}
		else
		{
			nowWindow_.Open();
			SetDialogEnable(true);
		}
	}

	/// <summary>
	/// 年齢エラー表示
	/// </summary>
	private void Open_AgeError()
	{
		// Has only a close action, which returns to age input for a new entry.
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinAgeName3);
		if (cacheObj == null)
		{
			UIManager.BeginGroup(m_groupName);
			
			// 現在表示していたら削除
			if (nowDialogPanel_ != null)
			{
				UIManager.RemoveUIObject(nowDialogPanel_);
			}
			
			// プレハブからオブジェクト作成
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinAgeFile3));
			nowWindow_ = GetWindowBase(ref nowDialogPanel_);
			
			// ウインドウを閉じる時は何かできることがあるのか他と共通化しないとダメ?
			nowWindow_.CloseButtonDelegate = delegate(GameObject btnObj)
			{
				SetDialogEnable(false);
				
				m_btn_state = BTN_STATE.CHARGE_AGE_1;
				m_proc.Func = WaitTouch;
			};
			
			UIManager.EndGroup();
		}
		else
		{
			nowWindow_.Open();
			SetDialogEnable(true);
		}
	}

	/// <summary>
	/// 保護者同意表示
	/// </summary>
	private void Open_ParentAgreement()
	{
		// Shown when the store layer asks for guardian consent; it uses the delegates and id saved
		// by OnNeedParentConfirm.
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinAgeName4);
		if (cacheObj == null)
		{
			UIManager.BeginGroup(m_groupName);
			
			// 現在表示していたら削除
			if (nowDialogPanel_ != null)
			{
				UIManager.RemoveUIObject(nowDialogPanel_);
			}
			
			// プレハブからオブジェクト作成
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinAgeFile4));
			nowWindow_ = GetWindowBase(ref nowDialogPanel_);
			
			// ウインドウを閉じる時は何かできることがあるのか他と共通化しないとダメ?
			nowWindow_.CloseButtonDelegate = go =>
			{
				Heaven.ToolLog.SetLogAction((int)ActionID.MINOR_AGREEMENT_BACK);

				if(confirmDenyDlg_ != null)
				{
					// Tells the store layer that consent was refused for this transaction id
					// before returning to the list.
					confirmDenyDlg_(purchaseUniqId_);
				}
				m_btn_state = BTN_STATE.PURCHASE_LIST;
				m_proc.Func = WaitTouch;
			};

			// 同意ボタンを押した場合のハンドル
			UIManager.GetUIObject( m_prefabCoinAgeName4 + "/anc_center/null_age4/btn_buy" ).GetComponent<UIEventListener>().onClick += 
				delegate (GameObject go2)
			{
				Heaven.ToolLog.SetLogAction((int)ActionID.MINOR_AGREEMENT_ACCEPT);

				SetDialogEnable(false);
				
				if(confirmAcceptDlg_ != null)
				{
					// Hands control back to the store layer; the purchase handlers subscribed in
					// PurchaseProduct receive the result.
					confirmAcceptDlg_(purchaseUniqId_); // 警告防止の為捨てもとしていたが、この場合は残しておく必要がある
				}
				else
				{
					//データ不正?
					m_btn_state = BTN_STATE.PURCHASE_LIST;
					m_proc.Func = WaitTouch;
				}
			};
			
			UIManager.EndGroup();
		}
		else
		{
			if(nowWindow_)
			{
				nowWindow_.Open();
			}
			SetDialogEnable(true);
		}
	}

	/// <summary>
	/// WaitTouch calls this before resetting m_btn_state, which is why the state can still pick the
	/// success or failure message here. isEnd decides what the close button does.
	/// </summary>
	private void Open_ResultDialog(bool isEnd)
	{
		GameObject cacheObj = UIManager.GetUIObject(m_prefabCoinChargeName3);
		if (cacheObj == null)
		{
			UIManager.BeginGroup(m_groupName);

			// 現在表示していたら削除
			if (nowDialogPanel_ != null)
			{
				UIManager.RemoveUIObject(nowDialogPanel_); // 内部でDestroyしているはずなので4.6では使ってはならない
			}
			
			nowDialogPanel_ = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabCoinChargeFile3));
			nowWindow_ = GetWindowBase(ref nowDialogPanel_);
			// Locked until OpenWait releases it, so the dialog can't be dismissed the moment it
			// appears.
			nowWindow_.Locked = true;
			SetDialogEnable(false);
			
			// 閉じるボタンの設定
			nowWindow_.CloseButtonDelegate =
				delegate(GameObject btnObj)
				{
					SetDialogEnable(false);
					
					// Final results exit the scene. Any other result restarts the product fetch,
					// which rebuilds the list with fresh data.
					if( isEnd )
					{
						nowWindow_.CloseButtonDelegate = null;
						ExitScene();
					} else {
						m_proc.Func = RequestPurchaseInfo;
					}
					m_btn_state = BTN_STATE.NULL;
				};

			string finalmessage_key = "PURCHASE_CP_RESULT_FAILED";
			if( m_btn_state == BTN_STATE.PURCHASE_RESULT_SUCCESS || m_btn_state == BTN_STATE.PURCHASE_RESULT_SUCCESS_END )
			{
				finalmessage_key = "PURCHASE_CP_RESULT_SUCCESS";
			}

			UIManager.GetUIObject( m_prefabCoinChargeName3 + "/anc_center/null_charge_pop/spr_window_bg/txt_message" ).GetComponent<UILabel>().text = Localization.Get(finalmessage_key);
			
			UIManager.EndGroup();
		}
		else if(nowWindow_)
		{
			nowWindow_.Locked = true;
			SetDialogEnable(false);
			nowWindow_.Open();
		}

		// Started on both paths, so the dialog always unlocks after the fixed wait.
		StartCoroutine(OpenWait());
	}

	/**
	 * なんか拡張内容でOpenがしっかり制約されないので仕方なく強制待ちをかける
	 */
	private IEnumerator OpenWait()
	{
		// After half a second it unlocks whatever window nowWindow_ holds at that moment and
		// re-enables its colliders.
		yield return new WaitForSeconds(0.5f);
		nowWindow_.Locked=false;
		SetDialogEnable(true);
	}
	#endregion

	/// <summary>
	/// ウェブビュー表示
	/// </summary>
	private void OpenWebView(string title, string url, BTN_STATE backState)
	{
		// Stops the chain while the page is open; the close callback restores backState and
		// restarts WaitTouch.
		m_proc.Func = null;
		
		// Built inside the scene's group, so clearing the group also removes an open web view.
		UIManager.BeginGroup(m_groupName);
		WebViewWin.Open( title, url, null, ()=>
		                {
			m_btn_state = backState;
			m_proc.Func = WaitTouch;
		});
		UIManager.EndGroup();
	}

	// 商品購入関連
	private bool PurchaseProduct(int productIdx)
	{
		// Remembered for the age-confirm retry. The offer id is taken from limitedProductList at
		// the same index, or 0 in normal mode or when the index is past its end.
		selectedProductIdx_ = productIdx;

		InAppPurchaseControlHeavenApp iap = (SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp);
		long offer_id = ( limitedProductList != null && 0 < limitedProductList.Length
						 && productIdx < limitedProductList.Length) ? limitedProductList[productIdx].offer_id : 0;
		requestOfferID = offer_id;

		// When the store layer accepts the selection, the three handlers are subscribed and the
		// chain is stopped, because from here the callbacks drive the flow. On false nothing is
		// subscribed and the caller's window stays usable.
		if(iap.SelectProductByIndex(productIdx, offer_id))
		{
			// Each accepted call adds one subscription of each handler. The success and failure
			// handlers remove all three.
			iap.ConfirmPurchaseDelegate += OnNeedParentConfirm;
			iap.PurchaseSuccessDelegate += OnPurchaseSuccess;
			iap.PurchaseFailureDelegate += OnPurchaseFailuer;

			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = null; // Wait()中止

			return true;
		}

		return false;
	}

	/// <summary>
	/// The purchase is still pending here, so the handlers stay subscribed. It only saves the
	/// consent delegates and transaction id and asks WaitTouch for the consent window.
	/// </summary>
	private void OnNeedParentConfirm(InAppPurchase.ProductInfo pinfo, 
	                                 string uniq_id,
	                                 InAppPurchaseControlHeavenApp.ConfirmAcceptDelegate acceptDlgt,
	                                 InAppPurchaseControlHeavenApp.ConfirmDenyDelegate denyDlgt)
	{
		m_btn_state = BTN_STATE.CHARGE_AGE_4;
		m_proc.Func = WaitTouch; // touch待機

		confirmAcceptDlg_ = acceptDlgt;
		confirmDenyDlg_ = denyDlgt;
		purchaseUniqId_ = uniq_id;
	}

	// アプリ内課金成功時にアポーン
	private void OnPurchaseSuccess(InAppPurchase.TransactionInfo? tinfo, int cp, int destination)
	{
		// cp is the new total. Example: cp 500 with CPFree 120 sets CpAccounting to 380.
		haveCP_ = cp;

		UserInfo.Inst.CpAccounting = haveCP_ - UserInfo.Inst.CPFree;
		UserInfo.Inst.Cp = haveCP_;

		//一時的な特別オファー購入の結果次の遷移先を決定する
		m_btn_state = BTN_STATE.PURCHASE_RESULT_SUCCESS;
		if( limitedProductList != null && limitedProductList.Length > 0 )
		{
			// Filters with side effects on the copied offers. The bought offer with remain 1 is
			// set to -1 and dropped; with remain above 1 it is decremented and kept; with remain 0
			// or less it is kept unchanged. Example: remain 2 becomes 1, and the next purchase
			// removes it.
			limitedProductList = Array.FindAll(limitedProductList, (SSvCpProductDataOffer ssvoffer) =>
				{
				if(ssvoffer.offer_id == requestOfferID)
				{
					if(ssvoffer.remain == 1) {
						//バグ防止、隠し処理
						ssvoffer.remain = -1;
						return false;
					} else if(ssvoffer.remain > 1) {
						ssvoffer.remain--;
						return true;
					}
				}
					return true;
				});

			// An empty list after filtering, or premium mode, makes the result dialog final, so
			// closing it exits the scene.
			m_btn_state = ((limitedProductList != null && limitedProductList.Length > 0) ? BTN_STATE.PURCHASE_RESULT_SUCCESS : BTN_STATE.PURCHASE_RESULT_SUCCESS_END);
			if(IsPremiumPack)
			{
				m_btn_state = BTN_STATE.PURCHASE_RESULT_SUCCESS_END;
			}

			// Raised only in offer mode, with the id of the offer just bought, before
			// requestOfferID is cleared.
			if (OnSuccessPurchaseOffer != null)
			{
				OnSuccessPurchaseOffer(requestOfferID);
			}

		}
		
		// WaitTouch opens the result dialog on the next frame.
		m_proc.Func = WaitTouch;

		InAppPurchaseControlHeavenApp iap = (SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp);
		iap.ConfirmPurchaseDelegate -= OnNeedParentConfirm;
		iap.PurchaseSuccessDelegate -= OnPurchaseSuccess;
		iap.PurchaseFailureDelegate -= OnPurchaseFailuer;

		requestOfferID = 0;
	}

	// アプリ内課金失敗時にアポーン
	private bool OnPurchaseFailuer(TransactionInfo? tinfo, int error_code, Exception exception)
	{
		// Returns true only for the age-limit code and for code 50301 when no offers remain; every
		// other case returns false.
		bool finished = false;

		if( error_code == 50208 )
		{ // 年齢によるチャージ制限に引っかかった際にアポーン
			m_btn_state = BTN_STATE.CHARGE_AGE_1;
			m_proc.Func = WaitTouch;
			finished = true;
		} else if( error_code == 50301 ) { // シリアル情報が見つからなかたのでリストからはじいて作り直す
			long offer_id = ( tinfo.HasValue && tinfo.Value.transactionID == "offer" ) ? long.Parse(tinfo.Value.receipt) : 0;

			// In offer mode the offer with requestOfferID is dropped. If others remain the list is
			// fetched again, otherwise an error dialog leads out of the scene.
			if( limitedProductList != null && limitedProductList.Length > 0)
			{
				limitedProductList = Array.FindAll(limitedProductList, (SSvCpProductDataOffer ssvoffer) => 
				                                   ssvoffer.offer_id != requestOfferID
				                                   );
				if( limitedProductList != null && limitedProductList.Length > 0 )
				{ // 他にあるので再チャレンジさせる
					m_btn_state = BTN_STATE.NULL;
					m_proc.Func = RequestPurchaseInfo;
				} else {
					// ダメなので戻る事にしておく
					requestOfferID = 0;
					NetworkExceptionDialog.Request(
						NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
						new ServerWebResponseException(exception.Message, error_code),
						delegate()
						{
							// コールバック
							ExitScene();
						});
					finished = true;
				}
			}
		} else if(exception != null && exception is InAppPurchaseException ) {
			var chargeEx =(exception as InAppPurchaseException);
			// ErrorCode 3, 4 and 1 show the failure result dialog, whose close fetches the list
			// again. Any other code restarts the fetch directly.
			if(chargeEx.ErrorCode == 3)
			{
				m_btn_state = BTN_STATE.PURCHASE_RESULT_ERROR;
				m_proc.Func = WaitTouch; // touch待機
			}
			else if(chargeEx.ErrorCode == 4)
			{
				m_btn_state = BTN_STATE.PURCHASE_RESULT_ERROR;
				m_proc.Func = WaitTouch; // touch待機
			}
			else if(chargeEx.ErrorCode == 1)
			{
				m_btn_state = BTN_STATE.PURCHASE_RESULT_ERROR;
				m_proc.Func = WaitTouch; // touch待機
			}
			else //N.A.
			{
				m_btn_state = BTN_STATE.NULL;
				m_proc.Func = RequestPurchaseInfo;
			}
		} else {
			
			//エラー表示してからコールバックすると
			//表示したエラーダイアログですぐに購入処理が進むので呼ばず、エラーダイアログを消すときにやる
			m_btn_state = BTN_STATE.NULL;
			m_proc.Func = RequestPurchaseInfo;
		}

		// All three handlers are removed in every branch, so the next PurchaseProduct starts from
		// a clean subscription.
		InAppPurchaseControlHeavenApp iap = (SingletonBase<InAppPurchaseControl>.Instance as InAppPurchaseControlHeavenApp);
		iap.PurchaseSuccessDelegate -= OnPurchaseSuccess;
		iap.PurchaseFailureDelegate -= OnPurchaseFailuer;
		iap.ConfirmPurchaseDelegate -= OnNeedParentConfirm;
		requestOfferID = 0; //バグ防止
	
		return finished;
	}

	/// <summary>
	/// Both arguments use Monday 0 to Sunday 6, and ranges include both ends. Example: (1,3) covers
	/// Tuesday to Thursday. A start above the end wraps over the week end: (5,1) is swapped to 1..5
	/// and passes when today is 1 or less or 5 or more, that is Monday, Tuesday, Saturday and
	/// Sunday.
	/// </summary>
	private static bool EnableDayOfWeek(int startWeekTerm, int endWeekTerm)
	{
		// 開始日/終了日が-1の時は表示しない
		if( startWeekTerm == -1 || endWeekTerm == -1 )
		{
			return false;
		}

		//JSONに書いた開始〜終了が反転してた(日曜日〜金曜日みたいな感じ)かどうかの判定
		bool rangeReversed = false;
		int todayDateWeek = -1;
		if(startWeekTerm > endWeekTerm)
		{
			rangeReversed = true;
			int buf = endWeekTerm;
			endWeekTerm = startWeekTerm;
			startWeekTerm = buf;
		}
		
		// サーバー時刻のみ参照する
		DateTime todyNowTime = TimeUtil.ServerTime2DateTime( TimeManager.CurrentTime );
		
		// 今日の曜日を指し示す値作成
		if( todyNowTime.DayOfWeek == DayOfWeek.Monday )
		{
			// Maps Monday to 0 rather than using the DayOfWeek enum value, in which Sunday is 0.
			todayDateWeek = (int) 0;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Tuesday ) {
			todayDateWeek = (int) 1;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Wednesday ) {
			todayDateWeek = (int) 2;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Thursday ) {
			todayDateWeek = (int) 3;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Friday ) {
			todayDateWeek = (int) 4;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Saturday ) {
			todayDateWeek = (int) 5;
		} else if( todyNowTime.DayOfWeek == DayOfWeek.Sunday ) {
			todayDateWeek = (int) 6;
		}
		
		if( rangeReversed )
		{
			if( startWeekTerm >= todayDateWeek || todayDateWeek >= endWeekTerm )
			{
				return true;
			}
		}
		else
		{
			if( startWeekTerm <= todayDateWeek && todayDateWeek <= endWeekTerm )
			{ // 範囲内
				return true;
			}
		}
		
		return false;
	}
}
