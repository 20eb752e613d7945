/*
 * Runs the step after login: it shows the notice page in a web view, and once that closes it loads
 * the in-app purchase init scene additively and waits under a connecting indicator. When
 * purchasing is ready or 30 seconds have passed, a reward check runs, and its callback returns to
 * the LoginBonus scene.
 */
using System;
using UnityEngine;

// LoginNewsフロー
/*
 概要
 LoginNews部分のマネージャクラス
 お知らせ表示の後、Purchase初期化の監視を行い
 ログボ画面へ遷移する
*/
public class LoginNewsMain : SingletonBase<LoginNewsMain>
{	
	//プロシージャ
	private Procedure procedure = new Procedure();
	private float checkTime;
	
	private static Action mta = null;

	
//------------------------------------------------------------------------
//	MonoBehaviourの基本メソッド
//------------------------------------------------------------------------
	void Update()
	{
		if(procedure.Func != null)
		{
			procedure.Func();
		}
	}
	void Start()
	{
		Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LogActionAPI.LOGINNEWS);
		WebViewWin.Open(Localization.Get("LOGIN_NEWS_NOTIFICATION"), NetworkContext.noticeWebURL, null,
			() =>
			{
				PurchaseInit();
			});
	}
	
	
//------------------------------------------------------------------------
//	シングルトン管理
//------------------------------------------------------------------------
	//Destroy
	protected override void OnSingletonDestroy()
	{
		//つないでた場合は、コネクション終了
		if(procedure.Func == WaitPurchaseInit)
		{
			// Only while the wait is still running is PurchaseInit's indicator on, so it is
			// stopped here.
			Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
		}
	}

	
//------------------------------------------------------------------------
//	Purchase
//------------------------------------------------------------------------
	private void PurchaseInit()
	{
		SceneManager.LoadAdditive("in_app_purchase_init");
		
		checkTime = Time.time;
		procedure.Func = WaitPurchaseInit;
		Indicator.StartActivityIndicator(Indicator.IndicatorType.Connecting, true);
	}
	
	//Purchase
	private void WaitPurchaseInit()
	{
		// Time.time counts seconds, so the wait moves on 30 seconds after PurchaseInit even if
		// purchasing never becomes ready.
		if(InAppPurchaseInitMain.IsPurchaseReady || checkTime + 30.0f < Time.time)
		{
			Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
			
			// Cleared before CheckAtom so the check runs once rather than every frame.
			procedure.Func = null;
			
			CheckAtom();
		}
	}
	
	//Check
	private void CheckAtom()
	{
		
		AtomManagerHeavenApp atomManager = SingletonBase<AtomManager>.Instance as AtomManagerHeavenApp;
		atomManager.CheckReward(() => {
			SceneManager.ReturnToScene(SceneManager.SceneList.LoginBonus, SceneManager.Type.Object, false);
		});
		
	}
}
