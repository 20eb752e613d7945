/*
 * Top panel of the trader screen with three large buttons for ship, parts and V parts, each
 * switching TraderView to its mode. It also shows a "new" marker per button and can turn off touch
 * or the press-scale animation on all three buttons. Each click handler set in Start ignores taps
 * while any window is moving, logs the action, starts the sub-panel's mode if that panel exists,
 * moves the window, plays the OK sound and turns off the touch animation. Update steps two
 * Procedure objects each frame, and OnDestroy clears both.
 */
using UnityEngine;

public class TraderBigBtnPanelView : ObjectGroupTransformerBaseView
{
	/// <summary>
	/// While this is null, all three buttons do nothing when tapped.
	/// </summary>
	public TraderView m_main_view = null;

	public GameObject	m_newFlagShip = null;
	public GameObject	m_newFlagParts = null;
	public GameObject	m_newFlagVParts = null;
	/// <summary>
	/// Start dereferences the three button fields without checks, so each must be assigned before
	/// Start runs; the other methods skip null buttons.
	/// </summary>
	public UIEventListener m_BigBtnShip = null;
	public UIEventListener m_BigBtnParts = null;
	public UIEventListener m_BigBtnVParts = null;

	bool m_is_new_ship_obtain_exist = false;
	bool m_is_new_ship_enforce_exist = false;
	bool m_is_new_parts_obtain_exist = false;
	bool m_is_new_v_parts_exist = false;

	Procedure m_proc = new Procedure();

	// Use this for initialization
	protected void Start()
	{
		// オリジナルボタンイベント.
		//--------------------------------------------------------------.
		m_BigBtnShip.onClick = delegate(GameObject ship_bigbtn_obj)
		{
			if (m_main_view != null)
			{
				// Taps during a window move are dropped so a second transition cannot start
				// mid-move.
				if (m_main_view.IsAnyWindowMoving())
				{// 移動中.
					return;
				}
				Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_TOP_BUTTON_SHIP);

				m_main_view.MoveWindowToShipMode();
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

				// The scale animation stays off after switching until SetActiveTouchAnim(true) is
				// called.
				SetActiveTouchAnim(false);
				
				// The ship and parts buttons start a tutorial operator; the V parts button does
				// not.
				Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MTraderShip);
			}
		};

		m_BigBtnParts.onClick = delegate(GameObject parts_bigbtn_obj)
		{
			if (m_main_view != null)
			{
				if (m_main_view.IsAnyWindowMoving())
				{// 移動中.
					return;
				}
				Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_TOP_BUTTON_PARTS);

				if (m_main_view.m_panel_parts_view != null)
				{
					// The parts panel's mode is set before the window moves to it.
					m_main_view.m_panel_parts_view.StartModeParts();
				}

				m_main_view.MoveWindowToPartsMode();
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

				SetActiveTouchAnim(false);

				Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MTraderParts);
			}
		};

		m_BigBtnVParts.onClick = delegate(GameObject parts_bigbtn_obj)
		{
			if (m_main_view != null)
			{
				if (m_main_view.IsAnyWindowMoving())
				{// 移動中.
					return;
				}
				Heaven.ToolLog.SetLogAction(LogActionDef.MTRADER_TOP_BUTTON_VPARTS);

				if (m_main_view.m_panel_v_parts_view != null)
				{
					m_main_view.m_panel_v_parts_view.StartModeVParts();
				}

				m_main_view.MoveWindowToVPartsMode();
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);

				SetActiveTouchAnim(false);
			}
		};
	}

	protected void Awake()
	{
	}

	protected override void Update()
	{
		// Both procedures are stepped once per frame.
		pro.Execute();

		m_proc.Execute ();
	}

	protected override void OnDestroy()
	{
		// Both Funcs are cleared before _Destroy.
		pro.Func = null;

		m_proc.Func = null;

		_Destroy();
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// ビッグボタンのNewフラグの表示/非表示を制御します
	/// </summary>
	public void UpdateBigBtnNewFlag()
	{
		 // All flags are reset first so a marker hides once nothing new remains. With no main
		 // view, all three markers end up hidden.
		 m_is_new_ship_obtain_exist = false; 
		 m_is_new_ship_enforce_exist = false;
		 m_is_new_parts_obtain_exist = false;
		 m_is_new_v_parts_exist = false;

		if (m_main_view != null)
		{
			if (m_main_view.m_panel_ship_view != null && m_main_view.m_panel_ship_view.m_ShipObtainList != null)
			{
				foreach (var ship in m_main_view.m_panel_ship_view.m_ShipObtainList)
				{
					// The first entry that has info and isNew set turns the flag on and stops the
					// scan.
					if (ship.shipInfo != null && ship.isNew == true)
					{
						m_is_new_ship_obtain_exist = true; 
						break;
					}
				}
			}

			if (m_main_view.m_panel_parts_view != null && m_main_view.m_panel_parts_view.m_PartsObtainList != null)
			{
				foreach (var parts in m_main_view.m_panel_parts_view.m_PartsObtainList)
				{
					if (parts.partsInfo != null && parts.isNew == true)
					{
						m_is_new_parts_obtain_exist = true; 
						break;
					}
				}
			}

			// The V parts marker is time based. It shows whenever the stored update time is
			// earlier than the current time, whatever the list holds.
			long unixTimeUpdate = TraderInfoMemorizer.LoadUnixTimeUpdateVPartsList ();
			m_is_new_v_parts_exist = unixTimeUpdate < TimeManager.CurrentTime;
		}

		// The ship marker combines the obtain and enforce flags.
		m_newFlagShip.SetActive(m_is_new_ship_obtain_exist == true || m_is_new_ship_enforce_exist == true);
		m_newFlagParts.SetActive(m_is_new_parts_obtain_exist);
		m_newFlagVParts.SetActive(m_is_new_v_parts_exist);
	}

	/// <summary>
	/// ビッグボタンのタッチを無効にします.
	/// </summary>
	public void DisableButtonTouch()
	{
		BoxCollider collider = null;

		// Only the BoxCollider is disabled; buttons or colliders that are missing are skipped.
		if (m_BigBtnShip != null)
		{
			collider = m_BigBtnShip.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.enabled = false;
			}
		}

		// collider is reset before each lookup so one button's collider is never reused for the
		// next.
		collider = null;
		if (m_BigBtnParts != null)
		{
			collider = m_BigBtnParts.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.enabled = false;
			}
		}
		collider = null;

		if (m_BigBtnVParts != null)
		{
			collider = m_BigBtnVParts.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// ボタン毎のタップ時の動作設定を行います.
	/// </summary>
	public void SetActiveTouchAnim(bool is_active)
	{
		UIButtonScale scale = null;

		// Enables or disables the UIButtonScale press effect on each button that has one.
		if (m_BigBtnShip != null)
		{
			scale = m_BigBtnShip.GetComponent<UIButtonScale>();
			if (scale != null)
			{
				scale.enabled = is_active;
			}
		}

		scale = null;
		if (m_BigBtnParts != null)
		{
			scale = m_BigBtnParts.GetComponent<UIButtonScale>();
			if (scale != null)
			{
				scale.enabled = is_active;
			}
		}
		scale = null;

		if (m_BigBtnVParts != null)
		{
			scale = m_BigBtnVParts.GetComponent<UIButtonScale>();
			if (scale != null)
			{
				scale.enabled = is_active;
			}
		}
	}
}
