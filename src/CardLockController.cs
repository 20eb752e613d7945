/*
 * Drives a lock toggle button for either a card or a pilot chip. Init sets the button sprite from
 * an integer lock state and, for a positive uid, wires the click to the matching lock request on
 * GameUserCardLockConnector. When the request succeeds, the response's is_lock value is written
 * into the matching entry of UserInfo's card or pilot chip list, the sprite is refreshed and the
 * listener set through SetActionLockChg is notified. Any request still pending when the object is
 * destroyed is aborted.
 */
using UnityEngine;

public class CardLockController : MonoBehaviour
{
	/// <summary>
	/// カテゴリタイプ
	/// </summary>
	public enum LOCK_TYPE
	{
		/// <summary>
		/// Selects which lock API a click sends.
		/// </summary>
		CARD = 0,
		PILOT_CHIP = 1,
	}

	/// <summary>
	/// ロック状態.
	/// </summary>
	public enum LockStateType
	{
		/// <summary>
		/// The integer values (0, 1, 2) are the lockState and is_lock values used by Init and the
		/// server responses.
		/// </summary>
		UnLock = (int)0,
		Lock,
		Favorite,
	}

	public UIEventListener m_lockBtn;
	private System.Action<LockStateType> m_on_lock_state_change;

    /// <summary>
    /// ロック状態.
    /// </summary>
	public LockStateType LockState { get; set; }

	/// <summary>
	/// Each controller owns its own connector, so its pending request and cached response belong to
	/// this button alone.
	/// </summary>
	private GameUserCardLockConnector m_UpdateConnector = new GameUserCardLockConnector ();

	/// <summary>
	/// Stays -1 until Init receives a positive uid; the click handlers and list lookups use this
	/// value.
	/// </summary>
	private long	m_request_uid		= -1;

	void Awake ()
	{

	}
	
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
   	}

    void OnDestroy()
	{
		if ( m_UpdateConnector != null &&
		     m_UpdateConnector.IsConnecting )
		{
			// Cancels an in-flight lock request when the button goes away.
			m_UpdateConnector.Abort ();
		}
	}

	public void Init(LOCK_TYPE lock_type , long uid , int lockState , System.Action on_press = null )
	{
		// The sprite is updated even when uid is not positive. In that case the click handler and
		// the button's active state are left as they were.
		UpdateBtnSprite ( lockState );

		if (uid > 0) 
		{
			m_request_uid = uid;
			if (lock_type == LOCK_TYPE.CARD) 
			{
				m_lockBtn.onClick = ( btn ) =>
				{
					// Each click sends a new request for the stored uid; the result arrives
					// through the callback below.
					m_UpdateConnector.RequestGameUserCardLock(m_request_uid , callback_WaitRequestGameUserCardLock);
				};
			} 
			else if (lock_type == LOCK_TYPE.PILOT_CHIP) 
			{
				m_lockBtn.onClick = ( btn ) =>
				{
					m_UpdateConnector.RequestGameUserPilotChipLock(m_request_uid , callback_WaitRequestGameUserPilotChipLock);
				};
			}
			m_lockBtn.gameObject.SetActive (true) ;
		}

    }

	public void SetActionLockChg(System.Action< LockStateType> on_lock_state_change)
	{
		// Only one listener is kept; a later call replaces it.
		m_on_lock_state_change = on_lock_state_change;
	}

	private void ExecBtnStateChange(int lockState)
	{
		UpdateBtnSprite ( lockState);

        if ( m_on_lock_state_change != null )
		{
			m_on_lock_state_change ( LockState);
		}
	}

	private void UpdateBtnSprite(int lockState)
	{
		// Enum.ToObject accepts any integer, so LockState is set even for values outside 0 to 2.
		// The switch below then throws ArgumentOutOfRangeException, but only when the button has a
		// UISprite.
		LockState = (LockStateType)System.Enum.ToObject(typeof(LockStateType), lockState );
		UISprite lockBtnSprite = m_lockBtn.gameObject.GetComponent<UISprite> ();
		// Without a UISprite the state is still recorded, but nothing on screen changes.
		if (lockBtnSprite != null) 
		{
			switch (LockState) 
			{
			case LockStateType.UnLock:
				lockBtnSprite.spriteName = "lock_off";
				break;
			case LockStateType.Lock:
				lockBtnSprite.spriteName = "lock_on";
				break;
			case LockStateType.Favorite:
				lockBtnSprite.spriteName = "lock_favorite";
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
			}
		}
	}

    private void callback_WaitRequestGameUserCardLock( bool success )
	{
		if ( success )
		{
			// A successful call whose response was not stored leaves the list, sprite and listener
			// untouched.
			if ( m_UpdateConnector.m_resGameUserCardLock != null )
			{
				//ユーザーのデータ更新
				if( UserInfo.Inst != null &&
					UserInfo.Inst.CardList != null )
				{
					// Linear search by uniq_id; only the first matching card is updated.
					for (int i = 0; i < UserInfo.Inst.CardList.Count; i++) 
					{
						if( UserInfo.Inst.CardList[i] != null &&
							UserInfo.Inst.CardList[i].uniq_id == m_request_uid )
						{
							UserInfo.Inst.CardList[i].is_lock = (byte)m_UpdateConnector.m_resGameUserCardLock.is_lock;
							break;
						}
					}
				}

				// Refreshes the sprite and notifies the listener with the new state.
				ExecBtnStateChange ( m_UpdateConnector.m_resGameUserCardLock.is_lock);
				LockState = (LockStateType)System.Enum.ToObject(typeof(LockStateType), m_UpdateConnector.m_resGameUserCardLock.is_lock );
			}
		}
	}

	private void callback_WaitRequestGameUserPilotChipLock( bool success )
	{
		if ( success )
		{
			if ( m_UpdateConnector.m_resGameUserPilotChipLock != null )
			{
				//ユーザーのデータ更新
				if( UserInfo.Inst != null &&
					UserInfo.Inst.PilotChipList != null )
				{
					for (int i = 0; i < UserInfo.Inst.PilotChipList.Count; i++) 
					{
						if( UserInfo.Inst.PilotChipList[i] != null &&
							UserInfo.Inst.PilotChipList[i].u_id == m_request_uid )
						{
							UserInfo.Inst.PilotChipList[i].is_lock = (byte)m_UpdateConnector.m_resGameUserPilotChipLock.is_lock;
							break;
						}
					}
				}

				ExecBtnStateChange ( m_UpdateConnector.m_resGameUserPilotChipLock.is_lock);
				LockState = (LockStateType)m_UpdateConnector.m_resGameUserPilotChipLock.is_lock;
			}
		}
	}
}
