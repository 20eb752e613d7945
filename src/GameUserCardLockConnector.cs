/// <summary>
/// Sends card and pilot chip lock requests through the inherited Request method and reports the
/// result to a caller-supplied callback. Each request type has its own callback field, set only
/// when Request accepts the request. When the response arrives, a successful, correctly typed
/// response is stored in the public response field, the callback is invoked with the success flag
/// and then cleared, so it runs at most once per request. A failed or mistyped response leaves the
/// earlier stored response in place.
/// </summary>
public class GameUserCardLockConnector : ConnectBase
{
	/// <summary>
	/// リクエスト時に渡されて
	/// 結果を通知するデリゲート
	/// </summary>
	private System.Action< bool > m_dlgGameUserCardLock;

    /// <summary>
    /// リクエスト結果の解析済みデータのインスタンス
    /// </summary>
	public GameUserCardLockResponse m_resGameUserCardLock;


    /// <summary>
	/// リクエスト時に渡されて
	/// 結果を通知するデリゲート
	/// </summary>
	private System.Action< bool > m_dlgGameUserPilotChipLock;

	/// <summary>
	/// リクエスト結果の解析済みデータのインスタンス
	/// </summary>
	public GameUserPilotChipLockResponse m_resGameUserPilotChipLock;

	public bool RequestGameUserCardLock(
		long uniq_id ,
		System.Action< bool > dlgt
	)	
	{
		bool isRequested = Request(
			GameUserCardLockRequest.Create(
				uniq_id ),
				CallbackGameUserCardLock,
				true);

		if ( isRequested == true )
		{
			m_dlgGameUserCardLock = dlgt;
		}

		return isRequested;
	}

	/// <summary>
	/// リクエスト結果を受け取るコールバック
	/// </summary>
	private void CallbackGameUserCardLock(bool success, ServerWebResponse response)
	{
		if (success) 
		{
			GameUserCardLockResponse res = ( response as GameUserCardLockResponse );
			if ( res != null )
			{
				m_resGameUserCardLock = res;
			}
		}

		// 通知
		if ( m_dlgGameUserCardLock != null )
		{
			m_dlgGameUserCardLock ( success );
			m_dlgGameUserCardLock = null;
		}
	}


	public bool RequestGameUserPilotChipLock(
		long uniq_id , 
		System.Action< bool > dlgt
	)	
	{
		bool isRequested = Request(
			GameUserPilotChipLockRequest.Create(
				uniq_id ),
				CallbackGameUserPilotChipLock,
				true);

		if ( isRequested == true )
		{
			m_dlgGameUserPilotChipLock = dlgt;
		}

		return isRequested;
	}

	private void CallbackGameUserPilotChipLock(bool success, ServerWebResponse response)
	{
		if (success) 
		{
			GameUserPilotChipLockResponse res = ( response as GameUserPilotChipLockResponse );
			if ( res != null )
			{
				m_resGameUserPilotChipLock = res;
			}
		}

		// 通知
		if ( m_dlgGameUserPilotChipLock != null )
		{
			m_dlgGameUserPilotChipLock ( success );
			m_dlgGameUserPilotChipLock = null;
		}
	}
}
