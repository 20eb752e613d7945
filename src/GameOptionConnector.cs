/*
 * Sends get and set game-option requests for the logged-in account through ConnectBase.Request.
 * Each reply goes to a one-shot callback from the caller. The get and set paths each keep their
 * own callback field and stored response.
 */
using System;


/// <summary>
/// ゲームオプション通信
/// </summary>
public class GameOptionConnector : ConnectBase 
{
	/// <summary>
	/// ゲームオプション取得完了時の処理
	/// </summary>
	private Action<bool> m_dlgGameOptionGet = null;

	/// <summary>
	/// ゲームオプション取得結果
	/// </summary>
	public GameOptionGetResponse	m_resGameOptionGet		= null;							// ゲームオプション取得結果

	/// <summary>
	/// ゲームオプション設定完了時の処理
	/// </summary>
	private Action<bool> m_dlgGameOptionSet = null;

	/// <summary>
	/// ゲームオプション設定結果
	/// </summary>
	public GameOptionSetResponse	m_resGameOptionSet		= null;
	



	/**
	 * ゲームオプション取得
	 */
	public bool RequestGameOptionGet(Action<bool> dlgt)
	{
		bool hasCreated = false;
		// Nothing is sent and false is returned when SaveContext.loginAccount is empty.
		if (SaveContext.loginAccount != string.Empty) 
		{
			// dlgt is kept only if Request reports that the request was created; otherwise it is
			// never called.
			hasCreated = Request( GameOptionGetRequest.Create( SaveContext.loginAccount ), CallbackGameOptionGet, true );

			if(hasCreated){
				m_dlgGameOptionGet = dlgt;
			}
		}
		
		return hasCreated;
	}
	
	/// <summary>
	/// サーバからのレスポンスをハンドリング
	/// </summary>
	private void CallbackGameOptionGet(bool success, ServerWebResponse response)
	{
		// 結果を取得
		if (success) 
		{
			GameOptionGetResponse res = response as GameOptionGetResponse;
			if (null != res) 
			{
				// A failed or differently typed response leaves the previous result in place.
				m_resGameOptionGet = res;
			}
		}
		
		if(m_dlgGameOptionGet != null)
		{
			m_dlgGameOptionGet(success);
			// Cleared after the call, so a later reply cannot run the same callback twice.
			m_dlgGameOptionGet = null;
		}
	}


	/**
	 * ゲームオプション設定
	 */
	public bool RequestGameOptionSet(string param, Action<bool> dlgt)
	{
		bool hasCreated = false;
		if (SaveContext.loginAccount != string.Empty) 
		{
			// Follows the same flow as the get request, with param sent together with the account.
			hasCreated = Request( GameOptionSetRequest.Create( SaveContext.loginAccount ,param), CallbackGameOptionSet, true );

			if(hasCreated){
				m_dlgGameOptionSet = dlgt;
			}
		}
		
		return hasCreated;
	}
	
	/// <summary>
	/// サーバからのレスポンスをハンドリング
	/// </summary>
	private void CallbackGameOptionSet(bool success, ServerWebResponse response)
	{
		// 結果を取得
		if (success) 
		{
			GameOptionSetResponse res = response as GameOptionSetResponse;
			if (null != res) 
			{
				m_resGameOptionSet = res;
			}
		}
		
		if(m_dlgGameOptionSet != null)
		{
			m_dlgGameOptionSet(success);
			m_dlgGameOptionSet = null;
		}
	}
}
