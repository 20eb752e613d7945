/*
 * Sends four server requests through ConnectBase.Request: fetching the unit list, setting main and
 * sub units, fetching the user profile and updating the profile. Each request method stores the
 * caller's delegate only when Request reports it was accepted, and its callback keeps the typed
 * response on success, then invokes that delegate once with the success flag and clears it. Three
 * responses stay in public fields for the caller to read after the delegate runs; a failed call
 * leaves the previous response in place.
 */
using System;

public class MainHelperSettingConnector : ConnectBase
{
	// ユニット一覧通信
	private Action<bool> m_dlgGameUnitMain = null;
	/// <summary>
	/// Holds the last successful unit-list response; a failure or a response of another type leaves
	/// it unchanged.
	/// </summary>
	public GameUnitMainResponse m_resGameUnitMain = null;

	// ユニット設定通信
	private Action<bool> m_dlgGameUnitSetMain = null;
	public GameUnitSetMainResponse m_resGameUnitSetMain = null;


	// ユーザープロフィール取得
	private Action<bool> m_dlgGameUserProfile = null;
	public GameUserProfileResponse m_resGameUserProfile = null;

	// ユーザープロフィール更新
	private Action<bool> m_dlgGameUserProfileUpdate = null;

	// ユニット一覧通信 通信
	public bool RequestGameUnitMain( Action<bool> dlgt )
	{
		bool success = Request( GameUnitMainRequest.Create(),
			CallbackGameUnitMain, true );

		// If Request refuses, the delegate is not stored and the false return is the caller's only
		// signal.
		if( success )
		{
			m_dlgGameUnitMain = dlgt;
		}

		return success;
	}

	// ユニット一覧通信 通信コールバック
	private void CallbackGameUnitMain( bool success, ServerWebResponse response )
	{
		if( success )
		{
			// The as cast yields null for a response of another type, which is then ignored
			// although success is still passed on.
			GameUnitMainResponse gameUnitMainRes = response as GameUnitMainResponse;
			if( gameUnitMainRes != null )
			{
				m_resGameUnitMain = gameUnitMainRes;
			}
		}

		if( m_dlgGameUnitMain != null )
		{
			m_dlgGameUnitMain( success );
			m_dlgGameUnitMain = null;
		}
	}

	// メインヘルパー設定通信
	public bool RequestGameUnitSetMain( long main_unit, long sub_unit, Action<bool> dlgt )
	{
		bool success = Request( GameUnitSetMainRequest.Create( main_unit, sub_unit ),
			CallbackGameUnitSetMain, true );

		if( success )
		{
			m_dlgGameUnitSetMain = dlgt;
		}
		
		return success;
	}
	
	// メインヘルパー設定通信 通信コールバック
	private void CallbackGameUnitSetMain( bool success, ServerWebResponse response )
	{
		if( success )
		{
			GameUnitSetMainResponse gameUnitSetMainRes = response as GameUnitSetMainResponse;
			if( gameUnitSetMainRes != null )
			{
				m_resGameUnitSetMain = gameUnitSetMainRes;
			}
		}
		
		if( m_dlgGameUnitSetMain != null )
		{
			m_dlgGameUnitSetMain( success );
			m_dlgGameUnitSetMain = null;
		}
	}

	// ユーザープロフィール取得
	public bool RequestGameUserProfile( Action<bool> dlgt )
	{
		bool success = Request( GameUserProfileRequest.Create(),
			OnFinishedRequestGameUserProfile, true );
		
		if( success )
		{
			m_dlgGameUserProfile = dlgt;
		}
		
		return success;
	}
	
	// ユーザープロフィール取得コールバック
	private void OnFinishedRequestGameUserProfile( bool success, ServerWebResponse response )
	{
		if( success )
		{
			GameUserProfileResponse gameUserProfileRes = response as GameUserProfileResponse;
			if( gameUserProfileRes != null )
			{
				m_resGameUserProfile = gameUserProfileRes;
			}
		}

		if( m_dlgGameUserProfile != null )
		{
			m_dlgGameUserProfile( success );
			m_dlgGameUserProfile = null;
		}
	}

	// ユーザープロフィール更新
	public bool RequestUserProfileUpdate( int baseId_, string comment_, Action<bool> dlgt )
	{
		DataStruct.IDType typeId = baseId_.GetIDType();
		int typeIdx = 0;
		
		// Maps the ID's type to the index sent with the update: Unit 0, Captain 1, Support 2,
		// Reinforce 3, PilotElement 4; any other type keeps the default 0, same as Unit.
		switch( typeId )
		{
			case DataStruct.IDType.Unit:
				typeIdx = 0;
				break;

            case DataStruct.IDType.Reinforce:
                typeIdx = 3;
                break;

            case DataStruct.IDType.Captain:
				typeIdx = 1;
				break;

			case DataStruct.IDType.Support:
				typeIdx = 2;
				break;
				
			case DataStruct.IDType.PilotElement:
				typeIdx = 4;
				break;
		}
		
		bool success = Request( GameUserProfileUpdateRequest.Create(baseId_, typeIdx, comment_),
		                       OnFinishedRequestGameUserProfileUpdate, true );
		
		if( success )
		{
			m_dlgGameUserProfileUpdate = dlgt;
		}
		
		return success;
	}
	
	// ユーザープロフィール更新コールバック
	private void OnFinishedRequestGameUserProfileUpdate( bool success, ServerWebResponse response )
	{
		// Like the other callbacks, this one runs on success and on failure, and is then cleared.
		if( m_dlgGameUserProfileUpdate != null )
		{
			m_dlgGameUserProfileUpdate( success );
			m_dlgGameUserProfileUpdate = null;
		}
	}
}
