/*
 * Readies in-app purchases through a state machine stepped once per frame. Init restarts an
 * InAppPurchaseControl that is already prepared; otherwise it starts initialising and polls
 * WaitInit. Either path then waits in CheckUnprocessedTransaction until no transactions remain. At
 * that point IsPurchaseReady becomes true, stepping stops and the "in_app_purchase_init" scene is
 * removed. IsPurchaseReady is static and set back to false on each singleton awake.
 */
using UnityEngine;

public class InAppPurchaseInitMain : SingletonBase<InAppPurchaseInitMain>
{
	private Procedure m_Proc = new Procedure();

	public static bool IsPurchaseReady
	{
		get;
		set;
	}

	private void Start()
	{
		m_Proc.Func = Init;
	}

	private void Update()
	{
		m_Proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		IsPurchaseReady = false;
	}

	protected override void OnSingletonDestroy()
	{
	}

	private void SendCompleteFadein()
	{
	}

	private void SendCompleteConnect()
	{
	}

	private void SendCompleteAssetBundle()
	{
	}

	private void SendCompleteFadeout()
	{
	}

	private void SendMessageBack()
	{
	}

	private void Init()
	{
		if (SingletonBase<InAppPurchaseControl>.Instance.IsPrepared())
		{
			SingletonBase<InAppPurchaseControl>.Instance.Restart();
			m_Proc.Func = CheckUnprocessedTransaction;
			return;
		}
		SingletonBase<InAppPurchaseControl>.Instance.StartInitialize();
		m_Proc.Func = WaitInit;
	}

	private void WaitInit()
	{
		if (SingletonBase<InAppPurchaseControl>.Instance.IsPrepared())
		{
			m_Proc.Func = CheckUnprocessedTransaction;
		}
	}

	private void CheckUnprocessedTransaction()
	{
		// Stays in this step on every frame while any transaction is still unprocessed.
		if (SingletonBase<InAppPurchaseControl>.Instance.GetTransactionNum() <= 0u)
		{
			IsPurchaseReady = true;
			m_Proc.Func = null;
			SceneManager.RemoveScene("in_app_purchase_init");
		}
	}
}
