/*
 * Opens a card detail screen as a singleton component on a newly created UI root, and runs its
 * navigation until it closes. The static Show methods log the view and build the root through
 * SetUpCardDetailManager, which also wires CloseDelegate. They then create one background and
 * detail panel pair for a unit, captain, support, reinforce or pilot-chip card and fill it either
 * from a server answer via the nested UnitDetailConnector or from a card object passed in. Panel
 * buttons change a view state property per card kind whose setter moves the windows. Each forward
 * change pushes the old state on a stack, and SetBack pops it again, closing the screen once every
 * stack is empty.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//詳細画面
public class CardDetailManager : SingletonBase<CardDetailManager>
{
	/// <summary>
	/// UI group under which every card panel is instantiated; the creation methods register it with
	/// SceneManager once a panel pair exists.
	/// </summary>
	public const string Group = "card_detial";

	/// <summary>
	/// Paths come in pairs, one detail panel and one background panel per card kind, used by the
	/// matching panel creation method, which instantiates the background first.
	/// </summary>
	private const string unitPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_unit.prefab";
	private const string unitBgPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_unit.prefab";

	private const string shipPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_ship.prefab";
	private const string shipBgPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_ship.prefab";

	private const string supportPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_support.prefab";
	private const string supportBgPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_support.prefab";

	private const string reinforcePanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_detail_reinforcecard.prefab";
	private const string reinforceBgPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_card_bg_reinforcecard.prefab";

	private const string pilotChipPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_detail_pilot_element.prefab";
	private const string pilotChipBgPanelObjPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_unit_card_bg_pilot_element.prefab";

	/// <summary>
	/// Set by SetUpCardDetailManager to report the lock state, release assets and destroy the
	/// screen; SetBack invokes it when back is pressed with no view state left to pop.
	/// </summary>
	public System.Action CloseDelegate = null;

	/// <summary>
	/// The unit trio: detail panel, background, and the move controller taken from the detail
	/// panel's own object. They stay null unless CreateUnitPanelCommon ran, so the unit state
	/// setter must not be used before that.
	/// </summary>
	private IconUnitViewBriefPanel unitPanel = null;															//Uniの整備詳細画面ウィンドウ
	private IconUnitViewBGPanel unitBgPanel = null;															//Uniの整備背景
	private CardDetailPanelUnitBrief unitPanelBriefCtrl = null;                                             //Uniの整備詳細画面の制御
	/// <summary>
	/// Backing field that the setter reads before overwriting it, which lets the switch know which
	/// state is being left.
	/// </summary>
	private ShowUnitDetailTypeDef showUnitDetailType = ShowUnitDetailTypeDef.NONE;
	/// <summary>
	/// One connector serves every request of this screen and keeps the last detail response;
	/// InitUnitInternal reads it for max level and SSR flag, and the belonging-team window receives
	/// it.
	/// </summary>
	private UnitDetailConnector connector = new UnitDetailConnector();

	private IconShipViewShipPanel shipPanel = null;
	private IconShipViewBGPanel shipBgPanel = null;
	private CardDetailPanelShip shipPanelMoveCtrl = null;
	private ShowShipDetailTypeDef showShipDetailType = ShowShipDetailTypeDef.NONE;

	private IconSupportViewSupportPanel supportPanel = null;
	private IconSupportViewBGPanel supportBgPanel = null;
	private CardDetailPanelSupport supportPanelMoveCtrl = null;
	private ShowSupportDetailTypeDef showSupportDetailType = ShowSupportDetailTypeDef.NONE;

	private IconReinforceCardViewDetailPanel reinforcePanel = null;
	private IconReinforceCardViewBGPanel reinforceBgPanel = null;
	private CardDetailPanelReinforceCard reinforceMoveCtrl = null;
	private ShowReinforceDetailTypeDef showReinforceDetailType = ShowReinforceDetailTypeDef.NONE;

	private IconPilotElementViewPilotElementPanel pilotChipPanel = null;
	private IconPilotElementViewBGPanel pilotChipBgPanel = null;
	private CardDetailPanelPilotElement pilotChipMoveCtrl = null;
	private ShowPilotChipDetailTypeDef showPilotChipDetailType = ShowPilotChipDetailTypeDef.NONE;

	/// <summary>
	/// Set to true only when ShowCardMaxDetail opens a unit; InitUnitInternal hands it to the unit
	/// panel, so it must be set before InitSSvUnit runs.
	/// </summary>
	private bool isMaxParamDetail;

	/// <summary>
	/// Back-navigation history, one stack per card kind. Every forward button pushes the current
	/// state first, and SetBack pops from the first non-empty stack in this declaration order.
	/// </summary>
	private Stack<ShowUnitDetailTypeDef> showUnitDetailTypeStack = new Stack<ShowUnitDetailTypeDef>();
	private Stack<ShowShipDetailTypeDef> showShipDetailTypeStack = new Stack<ShowShipDetailTypeDef>();
	private Stack<ShowSupportDetailTypeDef> showSupportDetailTypeStack = new Stack<ShowSupportDetailTypeDef>();
	private Stack<ShowReinforceDetailTypeDef> showReinforceDetailTypeStack = new Stack<ShowReinforceDetailTypeDef>();
	private Stack<ShowPilotChipDetailTypeDef> showPilotChipDetailTypeStack = new Stack<ShowPilotChipDetailTypeDef>();

	/// <summary>
	/// Stored by SetBelongTeamChangeDelegate and passed on unchanged each time the belonging-team
	/// window opens.
	/// </summary>
	private System.Action<bool, long> belong_team_change_delegate;

	/// <summary>
	/// Setting this moves the unit windows for the new state; the switch compares against the old
	/// value still held in showUnitDetailType, which is replaced only after the switch.
	/// </summary>
	public ShowUnitDetailTypeDef ShowUnitDetailType
	{
		set
		{
			switch (value)
			{
				// BRIEF and OTHER share the window position, so moving between them only swaps
				// panel mode. From NONE or PILOT to BRIEF the window slides in and MoveDefault
				// gets true; from OTHER to BRIEF WindowIn is skipped and MoveDefault gets false.
				case ShowUnitDetailTypeDef.BRIEF:
					this.unitPanel.GotoBriefMode();
					if (showUnitDetailType != ShowUnitDetailTypeDef.OTHER)
					{
						this.unitPanelBriefCtrl.WindowIn();
					}
					this.unitBgPanel.MoveDefault(showUnitDetailType != ShowUnitDetailTypeDef.OTHER);
					break;
				case ShowUnitDetailTypeDef.OTHER:
					this.unitPanel.GotoOtherMode();
					if (showUnitDetailType != ShowUnitDetailTypeDef.BRIEF)
					{
						this.unitPanelBriefCtrl.WindowIn();
					}
					this.unitBgPanel.MoveDefault(showUnitDetailType != ShowUnitDetailTypeDef.BRIEF);
					break;
				// Every remaining state slides the detail window out and lets the background show
				// the chosen part; SUB_PILOT reuses the same background view as PILOT.
				case ShowUnitDetailTypeDef.PILOT:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowPilotDetail();
					break;
				case ShowUnitDetailTypeDef.PILOT_CENTER:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowPilot();
					break;
				case ShowUnitDetailTypeDef.ROBOT:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowRobotDetail();
					break;
				case ShowUnitDetailTypeDef.ROBOT_CENTER:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowRobot();
					break;
				case ShowUnitDetailTypeDef.SUB_PILOT_CENTER:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowSubPilot();
					break;
				case ShowUnitDetailTypeDef.SUB_PILOT:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowPilotDetail();
					break;
				// LIVE2D has its own exit: the callback given to ShowLive2D runs BackAction, which
				// pops the state pushed before entering. The unit back button and SendMessageBack
				// ignore input while in this state.
				case ShowUnitDetailTypeDef.LIVE2D:
					this.unitPanelBriefCtrl.WindowOut();
					this.unitBgPanel.ShowLive2D(() =>
					{
						this.BackAction();
					});
					break;
			}

			// Stored after the switch; a value with no case, such as NONE, is stored without
			// moving anything.
			showUnitDetailType = value;
		}
		get
		{
			return showUnitDetailType;
		}
	}

	/// <summary>
	/// Captain cards use the same pattern, but the setter ignores the previous state: NORMAIL
	/// slides the window in and each other listed state slides it out.
	/// </summary>
	public ShowShipDetailTypeDef ShowShipDetailType
	{
		set
		{
			switch (value)
			{
				case ShowShipDetailTypeDef.NORMAIL:
					shipPanelMoveCtrl.WindowIn();
					shipBgPanel.MoveDefault();
					break;
				case ShowShipDetailTypeDef.CAPTAIN:
					shipPanelMoveCtrl.WindowOut();
					shipBgPanel.ShowCaptainDetail();
					break;
				case ShowShipDetailTypeDef.CAPTAIN_CENTER:
					shipPanelMoveCtrl.WindowOut();
					shipBgPanel.ShowCaptain();
					break;
				case ShowShipDetailTypeDef.SHIP:
					shipPanelMoveCtrl.WindowOut();
					shipBgPanel.ShowShipDetail();
					break;
				case ShowShipDetailTypeDef.SHIP_CENTER:
					shipPanelMoveCtrl.WindowOut();
					shipBgPanel.ShowShip();
					break;
			}

			showShipDetailType = value;
		}
		get
		{
			return showShipDetailType;
		}
	}

	/// <summary>
	/// Support counterpart: NORMAIL brings the window in, SUPPORT and SUPPORT_CENTER move it out
	/// and show the support art.
	/// </summary>
	public ShowSupportDetailTypeDef ShowSupportDetailType
	{
		set
		{
			switch (value)
			{
				case ShowSupportDetailTypeDef.NORMAIL:
					supportPanelMoveCtrl.WindowIn();
					supportBgPanel.MoveDefault();
					break;
				case ShowSupportDetailTypeDef.SUPPORT:
					supportPanelMoveCtrl.WindowOut();
					supportBgPanel.ShowSupportDetail();
					break;
				case ShowSupportDetailTypeDef.SUPPORT_CENTER:
					supportPanelMoveCtrl.WindowOut();
					supportBgPanel.ShowSupport();
					break;
			}

			showSupportDetailType = value;
		}
		get
		{
			return showSupportDetailType;
		}
	}

	/// <summary>
	/// Reinforce cards have one side view, REINFORCE, besides the default NORMAIL.
	/// </summary>
	public ShowReinforceDetailTypeDef ShowReinforceDetailType
	{
		set
		{
			switch (value)
			{
				case ShowReinforceDetailTypeDef.NORMAIL:
					reinforceMoveCtrl.WindowIn();
					reinforceBgPanel.MoveDefault();
					break;
				case ShowReinforceDetailTypeDef.REINFORCE:
					reinforceMoveCtrl.WindowOut();
					reinforceBgPanel.ShowReinforctDetail();
					break;
			}

			showReinforceDetailType = value;
		}
		get
		{
			return showReinforceDetailType;
		}
	}

	/// <summary>
	/// Pilot-chip cards likewise toggle between NORMAIL and a single PILOT_CHIP view.
	/// </summary>
	public ShowPilotChipDetailTypeDef ShowPilotChipDetailType
	{
		set
		{
			switch (value)
			{
				case ShowPilotChipDetailTypeDef.NORMAIL:
					pilotChipMoveCtrl.WindowIn();
					pilotChipBgPanel.MoveDefault();
					break;
				case ShowPilotChipDetailTypeDef.PILOT_CHIP:
					pilotChipMoveCtrl.WindowOut();
					pilotChipBgPanel.ShowPilotElementDetail();
					break;
			}

			showPilotChipDetailType = value;
		}
		get
		{
			return showPilotChipDetailType;
		}
	}

	/// <summary>
	/// Resets the max-parameter flag and pushes this object on StaticManager; OnSingletonDestroy
	/// pops it, so push and pop pair over the component's lifetime.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		isMaxParamDetail = false;
		StaticManager.Push(gameObject);
	}

	/// <summary>
	/// Besides the StaticManager pop, the pilot-chip list window group is cleared along with the
	/// detail screen.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		StaticManager.Pop(gameObject);
		UIManager.ClearGroup("card_select_pilot_chip_list_win");
	}

	/// <summary>
	/// Entry point when only the unique card ID is known: panels are created now and filled when
	/// the server answers. The default userID of -1 is later treated as the viewer owning the card.
	/// The returned manager allows further setup such as SetBelongTeamChangeDelegate.
	/// </summary>
	public static CardDetailManager ShowCardDetail(
		int detailType,
		long uniqID,
		int userID = -1,
		System.Action openStart = null,
		System.Action<int> closed = null,
		UITexture iconPilotFace = null)
	{
		Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_VIEW_CARD_DETAIL);

		// openStart runs inside SetUpCardDetailManager, before any panel exists.
		CardDetailManager manager = SetUpCardDetailManager(detailType, openStart, closed);
		manager.CreatePanel(detailType, uniqID, userID, iconPilotFace);
		return manager;
	}

	/// <summary>
	/// Builds the unit screen from a card object already in hand, with no server request;
	/// is_max_param only enables the max-mode UI here and leaves isMaxParamDetail false.
	/// </summary>
	public static void ShowCardDetailUnit(SSvUnit unit, bool is_max_param, System.Action openStart = null, System.Action<int> closed = null, bool isGuest = false)
	{
		Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_VIEW_CARD_DETAIL);

		CardDetailManager manager = SetUpCardDetailManager((int)ShowCardDetailTypeDef.UNIT, openStart, closed);
		manager.CreateUnitPanel(unit, is_max_param, isGuest);
	}

	/// <summary>
	/// Captain counterpart of ShowCardDetailUnit, also without a server request.
	/// </summary>
	public static void ShowCardDetailCaptain(SSvCaptain captain, bool is_max_param, System.Action openStart = null, System.Action<int> closed = null)
	{
		Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_VIEW_CARD_DETAIL);

		CardDetailManager manager = SetUpCardDetailManager((int)ShowCardDetailTypeDef.CAPTAIN, openStart, closed);
		manager.CreateCaptainPanel(captain, is_max_param);
	}

	public static void ShowCardDetailSupport(SSvSupport support, System.Action openStart = null, System.Action<int> closed = null)
	{
		Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_VIEW_CARD_DETAIL);

		CardDetailManager manager = SetUpCardDetailManager((int)ShowCardDetailTypeDef.SUPPORT, openStart, closed);
		manager.CreateSupportPanel(support);
	}

	/// <summary>
	/// Shows a card by base ID alone, building a local card object. This is the only path in the
	/// class that opens a pilot-chip card.
	/// </summary>
	public static void ShowCardMaxDetail(int cardType, int baseID, System.Action openStart = null, System.Action<int> closed = null, bool isGuest = false)
	{
		Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_VIEW_CARD_DETAIL);

		CardDetailManager manager = SetUpCardDetailManager(cardType, openStart, closed);
		switch(cardType)
		{
			case (int)ShowCardDetailTypeDef.UNIT:
				// Set before InitSSvUnit because InitUnitInternal passes it to the unit panel.
				manager.isMaxParamDetail = true;
				SSvUnit unit = new SSvUnit()
				{
					bid = baseID,
				};
				// GetMaxStatus returns the object that replaces the stub holding only the base ID.
				unit = unit.GetMaxStatus();
				manager.CreateUnitPanelCommon();
				manager.InitSSvUnit(unit, isGuest);
				manager.unitPanel.EnableMaxModeUI(baseID);
			break;
			case (int)ShowCardDetailTypeDef.CAPTAIN:
				SSvCaptain captain = new SSvCaptain()
				{
					bid = baseID,
				};
				captain = captain.GetMaxStatus();
				manager.CreateCaptainPanelCommon();
				manager.InitCaptainInternal(captain);
				manager.shipPanel.EnableMaxModeUI(baseID);
				break;
			case (int)ShowCardDetailTypeDef.SUPPORT:
				// Support and reinforce stubs carry uid -1 and are shown as built, without a
				// max-status step; support is fixed at skill level 1.
				SSvSupport support = new SSvSupport()
				{
					uid = -1,
					bid = baseID,
					skl_lv = 1,
				};
				manager.CreateSupportPanelCommon();
				manager.InitSupportInternal(support);
			break;
			case (int)ShowCardDetailTypeDef.REINFORCE:
				SSvReinforceCard reinforceCard = new SSvReinforceCard()
				{
					bid = baseID,
					uid = -1
				};
				manager.CreateReinforcePanelCommon();
				manager.InitReinforceInternal(reinforceCard);
			break;
			case (int)ShowCardDetailTypeDef.CHIP:
				SSvInventoryPilotChip pilotChip = new SSvInventoryPilotChip()
				{
					b_id = baseID,
					u_id = -1
				};
				manager.CreatePilotChipPanelCommon();
				manager.InitPilotChipInternal(pilotChip);
				break;
		}
	}

	/// <summary>
	/// Like ShowCardMaxDetail, but with default stats and only for unit and reinforce types; any
	/// other cardType leaves the root created with no panels.
	/// </summary>
	public static void ShowCardDefaultDetail(int cardType, int baseID, System.Action openStart = null, System.Action<int> closed = null)
	{
		CardDetailManager manager = SetUpCardDetailManager(cardType, openStart, closed);
		switch (cardType)
		{
			case (int)ShowCardDetailTypeDef.UNIT:
				SSvUnit unit = new SSvUnit()
				{
					bid = baseID,
				};
				unit = unit.GetDefaultStatus(unit.bid);
				manager.CreateUnitPanelCommon();
				manager.InitSSvUnit(unit, false);
				break;
			case (int)ShowCardDetailTypeDef.REINFORCE:
				SSvReinforceCard reinforceCard = new SSvReinforceCard()
				{
					bid = baseID,
					uid = -1
				};
				manager.CreateReinforcePanelCommon();
				manager.InitReinforceInternal(reinforceCard);
				break;
		}
	}

	/// <summary>
	/// Creates the detail root: a temporary GameObject is handed to UIManager.InstantiateRoot in
	/// group detail_parent and destroyed right after. The group is registered with SceneManager,
	/// and CloseDelegate unregisters it again.
	/// </summary>
	private static CardDetailManager SetUpCardDetailManager(int detailType, System.Action openStart = null, System.Action<int> closed = null)
	{
		var obj = new GameObject();
		UIManager.BeginGroup("detail_parent");
		GameObject ui_root = UIManager.InstantiateRoot(obj, "detail_parent");
		UIManager.EndGroup();
		SceneManager.AddUiGroupCurrentManage("detail_parent");

		Object.Destroy(obj);

		// The singleton manager is attached to the new root. Panels are later parented under this
		// same object, so destroying it in CloseDelegate removes them too.
		CardDetailManager manager = ui_root.AddComponentOnce<CardDetailManager>();
		if (openStart != null)
		{
			openStart();
		}

		// The close callback captures detailType and reads the lock state from the matching panel.
		// For a pilot-chip screen, or any type without a case, the caller's closed callback
		// receives 0. closed runs before the asset abort and before the root is destroyed.
		manager.CloseDelegate = () =>
		{
			int lockedValue = 0;
			switch (detailType)
			{
				case (int)ShowCardDetailTypeDef.UNIT:
					lockedValue = (int)manager.unitPanel.m_btn_lock.LockState;
					break;
				case (int)ShowCardDetailTypeDef.CAPTAIN:
					lockedValue = (int)manager.shipPanel.m_btn_lock.LockState;
					break;
				case (int)ShowCardDetailTypeDef.SUPPORT:
					lockedValue = (int)manager.supportPanel.m_btn_lock.LockState;
					break;
				case (int)ShowCardDetailTypeDef.REINFORCE:
					lockedValue = (int)manager.reinforcePanel.m_btn_lock.LockState;
					break;
			}

			if (closed != null)
			{
				closed(lockedValue);
			}

			//デモで利用していたAssetManagerがアセットバンドルを掴みっぱなしになるため、
			//こちらに明示的に、モデルを掴んでるアセットバンドルを破棄する処理を入れておく
			BattleData.AssetManager.Abort();

			SceneManager.RemoveUiGroupCurrentManage("detail_parent");
			Object.Destroy(manager.gameObject);
		};

		return manager;
	}

	/// <summary>
	/// Reloads the unit from the server as the current user (userID -1) and is handed to the unit
	/// panel as a callback. The pilot face texture is carried over and only the 3D model is
	/// destroyed; the panels themselves are reused.
	/// </summary>
	public void ReconnectUnitData(long uniqID)
	{
		UITexture iconPilotFaceTexture = null;
		if (unitPanel != null)
		{
			iconPilotFaceTexture = unitPanel.TargetIconPilotFaiceTexture;
		}

		if (CardDetailModelController.Inst != null)
		{
			CardDetailModelController.Inst.DestoryModelOnly();
		}

		// Passing a finish action makes InitUnitInternal run in reload mode. After that, other
		// screens are updated and the windows are set straight to their shown positions.
		InitUnit(uniqID, -1, iconPilotFaceTexture, (SSvUnit unit_data) =>
		{
			ReloadUpdateCallBack(unit_data);
			unitPanelBriefCtrl.WindowSetPosIn();
			unitBgPanel.SetReload();
		});
	}

	public void SetBelongTeamChangeDelegate(System.Action<bool, long> _belong_team_change_delegate)
	{
		belong_team_change_delegate = _belong_team_change_delegate;
	}

	/// <summary>
	/// Creates the panel pair and starts the server request for the given type; pilot-chip and
	/// unknown types create nothing here.
	/// </summary>
	private void CreatePanel(int type, long uniqID, int userID, UITexture iconPilotFace)
	{
		switch (type)
		{
			case (int)ShowCardDetailTypeDef.UNIT:
				CreateUnitPanelCommon();
				InitUnit(uniqID, userID, iconPilotFace);
				break;
			case (int)ShowCardDetailTypeDef.CAPTAIN:
				CreateCaptainPanelCommon();
				InitCaptain(uniqID, userID);
				break;
			case (int)ShowCardDetailTypeDef.SUPPORT:
				CreateSupportPanelCommon();
				InitSupport(uniqID, userID);
				break;
			case (int)ShowCardDetailTypeDef.REINFORCE:
				CreateReinforcePanelCommon();
				InitReinforce(uniqID, userID);
				break;
		}
	}

	private void CreateUnitPanel(SSvUnit unit, bool is_max_param, bool isGuest)
	{
		CreateUnitPanelCommon();
		InitSSvUnit(unit, isGuest);
		if (is_max_param)
		{
			unitPanel.EnableMaxModeUI(unit.bid);
		}
	}

	private void CreateCaptainPanel(SSvCaptain captain, bool is_max_param)
	{
		CreateCaptainPanelCommon();
		InitSSvCaptain(captain);
		if (is_max_param)
		{
			shipPanel.EnableMaxModeUI(captain.bid);
		}
	}

	private void CreateSupportPanel(SSvSupport support)
	{
		CreateSupportPanelCommon();
		InitSSvSupport(support);
	}

	/// <summary>
	/// Background first, then detail panel, both parented to this manager, then the card group is
	/// registered. The move controller is looked up on the detail panel's object, so the prefab
	/// must carry both components.
	/// </summary>
	private void CreateUnitPanelCommon()
	{
		GameObject bg = UIManager.InstantiatePanel(unitBgPanelObjPath, CardDetailManager.Group);
		bg.transform.parent = this.transform;
		unitBgPanel = bg.GetComponent<IconUnitViewBGPanel>();

		GameObject panel = UIManager.InstantiatePanel(unitPanelObjPath, CardDetailManager.Group);
		panel.transform.parent = this.transform;

		unitPanel = panel.GetComponent<IconUnitViewBriefPanel>();
		unitPanelBriefCtrl = unitPanel.GetComponent<CardDetailPanelUnitBrief>();

		SceneManager.AddUiGroupCurrentManage(CardDetailManager.Group);
	}

	/// <summary>
	/// Captain variant of the panel pair creation, with the same order and parenting.
	/// </summary>
	private void CreateCaptainPanelCommon()
	{
		GameObject bg = UIManager.InstantiatePanel(shipBgPanelObjPath, CardDetailManager.Group);
		bg.transform.parent = this.transform;
		shipBgPanel = bg.GetComponent<IconShipViewBGPanel>();

		GameObject panel = UIManager.InstantiatePanel(shipPanelObjPath, CardDetailManager.Group);
		panel.transform.parent = this.transform;
		shipPanel = panel.GetComponent<IconShipViewShipPanel>();
		shipPanelMoveCtrl = shipPanel.GetComponent<CardDetailPanelShip>();

		SceneManager.AddUiGroupCurrentManage(CardDetailManager.Group);
	}

	/// <summary>
	/// Support variant of the panel pair creation.
	/// </summary>
	private void CreateSupportPanelCommon()
	{
		GameObject bg = UIManager.InstantiatePanel(supportBgPanelObjPath, CardDetailManager.Group);
		bg.transform.parent = this.transform;
		supportBgPanel = bg.GetComponent<IconSupportViewBGPanel>();

		GameObject panel = UIManager.InstantiatePanel(supportPanelObjPath, CardDetailManager.Group);
		panel.transform.parent = this.transform;
		supportPanel = panel.GetComponent<IconSupportViewSupportPanel>();
		supportPanelMoveCtrl = supportPanel.GetComponent<CardDetailPanelSupport>();

		SceneManager.AddUiGroupCurrentManage(CardDetailManager.Group);
	}

	/// <summary>
	/// Reinforce variant of the panel pair creation.
	/// </summary>
	private void CreateReinforcePanelCommon()
	{
		GameObject bg = UIManager.InstantiatePanel(reinforceBgPanelObjPath, CardDetailManager.Group);
		bg.transform.parent = this.transform;
		reinforceBgPanel = bg.GetComponent<IconReinforceCardViewBGPanel>();

		GameObject panel = UIManager.InstantiatePanel(reinforcePanelObjPath, CardDetailManager.Group);
		panel.transform.parent = this.transform;
		reinforcePanel = panel.GetComponent<IconReinforceCardViewDetailPanel>();
		reinforceMoveCtrl = reinforcePanel.GetComponent<CardDetailPanelReinforceCard>();

		SceneManager.AddUiGroupCurrentManage(CardDetailManager.Group);
	}

	/// <summary>
	/// Pilot-chip variant; here the move controller is fetched from the panel GameObject rather
	/// than from the panel component.
	/// </summary>
	private void CreatePilotChipPanelCommon()
	{
		GameObject bg = UIManager.InstantiatePanel(pilotChipBgPanelObjPath, groupName: CardDetailManager.Group);
		bg.transform.parent = this.transform;
		pilotChipBgPanel = bg.GetComponent<IconPilotElementViewBGPanel>();

		GameObject panel = UIManager.InstantiatePanel(pilotChipPanelObjPath, groupName: CardDetailManager.Group);
		panel.transform.parent = this.transform;
		pilotChipPanel = panel.GetComponent<IconPilotElementViewPilotElementPanel>();
		pilotChipMoveCtrl = panel.GetComponent<CardDetailPanelPilotElement>();

		SceneManager.AddUiGroupCurrentManage(CardDetailManager.Group);
	}

	/// <summary>
	/// Requests the unit and fills the panels only on success; on failure nothing is shown and the
	/// finish action is not called. The singleton check returns early when the screen was closed
	/// before the answer came. userID -1 marks the card as the viewer's own.
	/// </summary>
	private void InitUnit(long uniqID, int userID, UITexture iconPilotFace, System.Action<SSvUnit> connnect_finish_action = null)
	{
		connector.GetDetail<SSvUnit>(uniqID, userID, (bool success, SSvUnit unit,int[] dramaID, int[] dramaStatus) =>
			{
				if (success)
				{
					if (SingletonBase<CardDetailManager>.Instance == null)
					{
						return;
					}

					InitUnitInternal(userID == -1, unit, dramaID, dramaStatus, iconPilotFace, reload: connnect_finish_action != null);
					if (connnect_finish_action != null)
					{
						connnect_finish_action(unit);
					}
				}
			});
	}

	/// <summary>
	/// Path for a card object in hand: never treated as owner, with no drama data and no pilot face
	/// texture.
	/// </summary>
	private void InitSSvUnit(SSvUnit unit, bool isGuest)
	{
		if (SingletonBase<CardDetailManager>.Instance == null)
		{
			return;
		}

		InitUnitInternal(false, unit, null, null, null, spGuest: isGuest);
	}

	/// <summary>
	/// Fills background and detail panel, wires every button and ends by setting BRIEF. On first
	/// open that comes from NONE and slides the window in. Handlers are assigned, not added, so a
	/// reload replaces them and they capture the new unit data.
	/// </summary>
	private void InitUnitInternal(bool isCardOwner, SSvUnit unit, int[] unit_drama_id, int[] unit_drama_status, UITexture iconPilotFace, bool spGuest = false, bool reload = false)
	{
		unitBgPanel.UpdatePanelnfo(unit);
		unitBgPanel.backBtn.onClick = delegate
		{
			if (showUnitDetailType == ShowUnitDetailTypeDef.LIVE2D)
			{
				return;
			}

			this.BackAction();
		};

		// Base data read once here; the pilot button uses its p_sub value to choose between the
		// pilot and sub-pilot views.
		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(unit.bid);

		UIEventListener cutinEventListener = unitPanel.iconCutinAnimation.GetComponent<UIEventListener>();
		if (cutinEventListener != null)
		{
			cutinEventListener.onClick = delegate(GameObject go)
			{
				// Reacts only while the cut-in animation object is active; the current state is
				// pushed so leaving Live2D returns to it.
				if (unitPanel.iconCutinAnimation.gameObject.activeSelf)
				{
					showUnitDetailTypeStack.Push(ShowUnitDetailType);
					ShowUnitDetailType = ShowUnitDetailTypeDef.LIVE2D;
				}
			};
		}

		// Toggles the pilot view: pressing it in PILOT goes back one step. Otherwise a unit whose
		// base data has a non-empty p_sub opens SUB_PILOT_CENTER instead of PILOT.
		unitBgPanel.pilotBtn.onClick = delegate
		{
			if (ShowUnitDetailType == ShowUnitDetailTypeDef.PILOT)
			{
				BackAction();
				return;
			}

			if (string.IsNullOrEmpty(unitBase.p_sub))
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.PILOT;
			}
			else
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.SUB_PILOT_CENTER;
			}
		};

		// Goes one level deeper or back. Trace from BRIEF: a press gives PILOT (stack BRIEF), the
		// next gives PILOT_CENTER (stack BRIEF, PILOT), and the next pops back to PILOT.
		// SUB_PILOT_CENTER leads to SUB_PILOT, and a press there pops back.
		unitBgPanel.fullPilotBtn.onClick = delegate
		{
			if (ShowUnitDetailType == ShowUnitDetailTypeDef.PILOT_CENTER || ShowUnitDetailType == ShowUnitDetailTypeDef.SUB_PILOT)
			{
				BackAction();
			}
			else if (ShowUnitDetailType == ShowUnitDetailTypeDef.PILOT)
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.PILOT_CENTER;
			}
			else if (ShowUnitDetailType == ShowUnitDetailTypeDef.SUB_PILOT_CENTER)
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.SUB_PILOT;
			}
			else
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.PILOT;
			}
		};

		// BRIEF or any other state goes to ROBOT, ROBOT goes to ROBOT_CENTER, and ROBOT_CENTER
		// goes back one step.
		unitBgPanel.robotBtn.onClick = delegate
		{
			if (ShowUnitDetailType == ShowUnitDetailTypeDef.ROBOT_CENTER)
			{
				BackAction();
			}
			else if (ShowUnitDetailType == ShowUnitDetailTypeDef.ROBOT)
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.ROBOT_CENTER;
			}
			else
			{
				showUnitDetailTypeStack.Push(ShowUnitDetailType);
				ShowUnitDetailType = ShowUnitDetailTypeDef.ROBOT;
			}
		};

        // The detail response is set only by GetDetail. For screens built from a card object it is
        // null, so the SSR flag is false and the max level falls back to unit.lv.
        bool is_ssr = connector.m_resUserCardDetail != null ? connector.m_resUserCardDetail.ssr_flg == 1 : false;

		unitPanel.UpdatePanelnfo(
			unit,
			connector.m_resUserCardDetail != null ? connector.m_resUserCardDetail.maxlv : unit.lv,
			unit_drama_id,
			unit_drama_status,
			isCardOwner,
			ClickBackButton,
			false,
			spGuest,
            is_ssr,
			iconPilotFace,
			isMaxParamDetail,
			PilotCustomUpdateCalBack,
			ReconnectUnitData,
			reload);

		// Both handlers capture this unit, so they are reassigned whenever the panel is refilled.
		unitPanel.OnClickedBelongingTeam = () => OnClickedBelongingTeam(unit);
		unitPanel.OnClickedCrossOmega = () => OnClickedCrossOmega(unit);

		ShowUnitDetailType = ShowUnitDetailTypeDef.BRIEF;
	}

	private void OnClickedCrossOmega(SSvUnit unit)
	{
		CardDetailWindowCrossOmega
			.CreateWindow()
			.OpenFinisher(unit);
	}

	/// <summary>
	/// Checks the party, PvP and multi formation screens for unsaved changes, in that order; the
	/// first one found shows a confirmation instead. With no changes the belonging-team window
	/// opens directly with this screen's connector.
	/// </summary>
	private void OnClickedBelongingTeam(SSvUnit unit)
	{
		UserPartyWindowPanel partyWindow = UserPartyWindowCaller.GetInstance();
		if (partyWindow != null && partyWindow.IsDataChanged)
		{
			CreateConfirmDialog(unit);
			return;
		}

		PvpFormationPanel pvpPanel = PvpFormationCaller.GetInstance(false);
		if (pvpPanel != null && pvpPanel.IsChangedFormation())
		{
			CreateConfirmDialog(unit);
			return;
		}

		MultiFormationMain multi_panel = MultiFormationMain.Instance;
		if(multi_panel != null && multi_panel.IsChangedFormation())
		{
			CreateConfirmDialog(unit);
			return;
		}

		CardDetailWindowBelongTeam.OpenWindow(unit.uid, connector, null, belong_team_change_delegate);
	}

	/// <summary>
	/// Only the yes button gets a callback; the no button is given null, so declining triggers
	/// nothing here.
	/// </summary>
	private void CreateConfirmDialog(SSvUnit unit)
	{
		string titleStr = Localization.Get("USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_TITLE");
		string bodyStr = Localization.Get("USER_PARTY_WINDOW_PARTY_CARD_DETAIL_EXIT_CONFIRM_INFO");
		string yesStr = Localization.Get("USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_BTN_YES");
		System.Action yesCallBack = () => RevertTeamAndNext(unit);

		string noStr = Localization.Get("USER_PARTY_WINDOW_PARTY_EXIT_CONFIRM_BTN_NO");

		CommonDialog.ShowYesNo
			(titleStr,
			bodyStr,
			ButtonColor.Green, yesStr, yesCallBack,
			ButtonColor.Red, noStr, null);
	}

	/// <summary>
	/// Reverts the party window's current party and clears its change flag, then redraws the PvP
	/// and multi formations that exist. After that it closes the peeked dialog and opens the
	/// belonging-team window.
	/// </summary>
	private void RevertTeamAndNext(SSvUnit unit)
	{
		UserPartyWindowPanel partyWindow = UserPartyWindowCaller.GetInstance();
		if (partyWindow != null && partyWindow.Data != null)
		{
			partyWindow.Data.RevertCurrentParty();
			partyWindow.IsDataChanged = false;
		}

		PvpFormationPanel pvpPanel = PvpFormationCaller.GetInstance(false);
		if (pvpPanel != null)
		{
			pvpPanel.RedrawCurrentTeam();
		}

		//Multi対応
		if(MultiFormationMain.Instance != null)
		{
			MultiFormationMain.Instance.RedrawCurrentTeam();
		}

		CommonDialog.ClosePeekDialog();
		CardDetailWindowBelongTeam.OpenWindow(unit.uid, connector, null, belong_team_change_delegate);
	}

	/// <summary>
	/// Same request pattern as InitUnit, using the overload without drama data; userID -1 again
	/// marks ownership.
	/// </summary>
	private void InitCaptain(long uniqID, int userID)
	{
		connector.GetDetail<SSvCaptain>(uniqID, userID, (bool success, SSvCaptain captain) =>
			{
				if (success)
				{
					if (SingletonBase<CardDetailManager>.Instance == null)
					{
						return;
					}

					InitCaptainInternal(captain, userID == -1);
				}
			});
	}

	/// <summary>
	/// Path for a card object in hand, never treated as owner.
	/// </summary>
	private void InitSSvCaptain(SSvCaptain captain)
	{
		if (SingletonBase<CardDetailManager>.Instance == null)
		{
			return;
		}

		InitCaptainInternal(captain);
	}

	/// <summary>
	/// Wires captain and ship toggles with the same three-step pattern as the robot button and ends
	/// in NORMAIL.
	/// </summary>
	private void InitCaptainInternal(SSvCaptain captain, bool isCardOwner=false)
	{
		shipBgPanel.UpdatePanelnfo(captain);
		shipBgPanel.backBtn.onClick = delegate
		{
			if (showUnitDetailType == ShowUnitDetailTypeDef.LIVE2D)
			{
				return;
			}

			this.BackAction();
		};

		shipBgPanel.captainBtn.onClick = delegate
		{
			if (ShowShipDetailType == ShowShipDetailTypeDef.CAPTAIN_CENTER)
			{
				BackAction();
			}
			else if (ShowShipDetailType == ShowShipDetailTypeDef.CAPTAIN)
			{
				showShipDetailTypeStack.Push(ShowShipDetailType);
				ShowShipDetailType = ShowShipDetailTypeDef.CAPTAIN_CENTER;
			}
			else
			{
				showShipDetailTypeStack.Push(ShowShipDetailType);
				ShowShipDetailType = ShowShipDetailTypeDef.CAPTAIN;
			}

		};

		shipBgPanel.shipBtn.onClick = delegate
		{
			if (ShowShipDetailType == ShowShipDetailTypeDef.SHIP_CENTER)
			{
				BackAction();
			}
			else if (ShowShipDetailType == ShowShipDetailTypeDef.SHIP)
			{
				showShipDetailTypeStack.Push(ShowShipDetailType);
				ShowShipDetailType = ShowShipDetailTypeDef.SHIP_CENTER;
			}
			else
			{
				showShipDetailTypeStack.Push(ShowShipDetailType);
				ShowShipDetailType = ShowShipDetailTypeDef.SHIP;
			}
		};

		shipPanel.UpdatePanelnfo(captain, isCardOwner);
		ShowShipDetailType = ShowShipDetailTypeDef.NORMAIL;
	}

	/// <summary>
	/// Support request, filled only on success and only while the screen still exists.
	/// </summary>
	private void InitSupport(long uniqID, int userID)
	{
		connector.GetDetail<SSvSupport>(uniqID, userID, (bool success, SSvSupport support) =>
			{
				if (success)
				{
					if (SingletonBase<CardDetailManager>.Instance == null)
					{
						return;
					}

					InitSupportInternal(support, userID == -1);
				}
			});
	}

	private void InitSSvSupport(SSvSupport support)
	{
		if (SingletonBase<CardDetailManager>.Instance == null)
		{
			return;
		}

		InitSupportInternal(support);
	}

	/// <summary>
	/// The support toggle reads the backing field directly, which gives the same value as the
	/// property.
	/// </summary>
	private void InitSupportInternal(SSvSupport support, bool isCardOwner = false)
	{
		supportBgPanel.UpdatePanelnfo(support);
		supportBgPanel.backBtn.onClick = delegate
		{
			this.BackAction();
		};
		supportBgPanel.supportBtn.onClick = delegate
		{
			if (showSupportDetailType == ShowSupportDetailTypeDef.SUPPORT_CENTER)
			{
				BackAction();
			}
			else if (showSupportDetailType == ShowSupportDetailTypeDef.SUPPORT)
			{
				showSupportDetailTypeStack.Push(ShowSupportDetailType);
				ShowSupportDetailType = ShowSupportDetailTypeDef.SUPPORT_CENTER;
			}
			else
			{
				showSupportDetailTypeStack.Push(ShowSupportDetailType);
				ShowSupportDetailType = ShowSupportDetailTypeDef.SUPPORT;
			}
		};

		supportPanel.UpdatePanelnfo(support, isCardOwner);
		ShowSupportDetailType = ShowSupportDetailTypeDef.NORMAIL;
	}

	/// <summary>
	/// Reinforce request with the same success and singleton checks as the other card kinds.
	/// </summary>
	private void InitReinforce(long uniqID, int userID)
	{
		connector.GetDetail<SSvReinforceCard>(uniqID, userID, (bool success, SSvReinforceCard reinforceCard) =>
		{
			if (success)
			{
				if (SingletonBase<CardDetailManager>.Instance == null)
				{
					return;
				}

				InitReinforceInternal(reinforceCard, userID == -1);
			}
		});
	}

	/// <summary>
	/// A single toggle switches between NORMAIL and REINFORCE; pressing it again goes back.
	/// </summary>
	private void InitReinforceInternal(SSvReinforceCard reinforceCard, bool isCardOwner = false)
	{
		reinforceBgPanel.UpdatePanelnfo(reinforceCard);
		reinforceBgPanel.backBtn.onClick = delegate
		{
			this.BackAction();
		};
		reinforceBgPanel.reinforceBtn.onClick = delegate
		{
			if (ShowReinforceDetailType == ShowReinforceDetailTypeDef.REINFORCE)
			{
				BackAction();
			}
			else
			{
				showReinforceDetailTypeStack.Push(ShowReinforceDetailType);
				ShowReinforceDetailType = ShowReinforceDetailTypeDef.REINFORCE;
			}
		};

		reinforcePanel.UpdatePanelnfo(reinforceCard, isCardOwner);
		ShowReinforceDetailType = ShowReinforceDetailTypeDef.NORMAIL;
	}

	/// <summary>
	/// Filled only from ShowCardMaxDetail with a stub carrying u_id -1, so isCardOwner stays false.
	/// </summary>
	private void InitPilotChipInternal(SSvInventoryPilotChip pilotChip, bool isCardOwner = false)
	{
		pilotChipBgPanel.UpdatePanelnfo(pilotChip);
		pilotChipBgPanel.backBtn.onClick = delegate
		{
			this.BackAction();
		};
		pilotChipBgPanel.pilot_elementBtn.onClick = delegate
		{
			if (ShowPilotChipDetailType == ShowPilotChipDetailTypeDef.PILOT_CHIP)
			{
				BackAction();
			}
			else
			{
				// As with the other card types this change is pushed, so back here returns to the
				// previous pilot-chip step.
				showPilotChipDetailTypeStack.Push(ShowPilotChipDetailType);
				ShowPilotChipDetailType = ShowPilotChipDetailTypeDef.PILOT_CHIP;
			}
		};

		pilotChipPanel.UpdatePanelnfo(pilotChip, isCardOwner);
		ShowPilotChipDetailType = ShowPilotChipDetailTypeDef.NORMAIL;
	}

	/// <summary>
	/// Back request that is logged as an escape if it closes the screen; it is ignored during
	/// Live2D, so the Live2D callback is the only exit from that state.
	/// </summary>
	private void SendMessageBack()
	{
		if (showUnitDetailType == ShowUnitDetailTypeDef.LIVE2D)
		{
			return;
		}

		BackAction(true);
	}

	/// <summary>
	/// Back step that always plays the close sound.
	/// </summary>
	private void BackAction(bool withEscape = false)
	{
		SetBack(true, withEscape);
	}

	/// <summary>
	/// Callback passed to the unit panel, which chooses whether the close sound plays.
	/// </summary>
	private void ClickBackButton(bool withCloseSE)
	{
		SetBack(withCloseSE);
	}

	/// <summary>
	/// Undoes one navigation step by popping the first non-empty stack into its property, so the
	/// setter moves the windows back. Only when all stacks are empty is the close logged and
	/// CloseDelegate run. Example: in PILOT_CENTER with stack BRIEF, PILOT, the first back shows
	/// PILOT, the second BRIEF, and the third closes.
	/// </summary>
	private void SetBack(bool withCloseSE, bool withEscape = false)
	{
		if (withCloseSE)
		{
			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
		}

		if (showUnitDetailTypeStack.Count > 0)
		{
			ShowUnitDetailType = showUnitDetailTypeStack.Pop();
		}
		else if (showShipDetailTypeStack.Count > 0)
		{
			ShowShipDetailType = showShipDetailTypeStack.Pop();
		}
		else if (showSupportDetailTypeStack.Count > 0)
		{
			ShowSupportDetailType = showSupportDetailTypeStack.Pop();
		}
		else if (showReinforceDetailTypeStack.Count > 0)
		{
			ShowReinforceDetailType = showReinforceDetailTypeStack.Pop();
		}
		else if (showPilotChipDetailTypeStack.Count > 0)
		{
			ShowPilotChipDetailType = showPilotChipDetailTypeStack.Pop();
		}
		else
		{
			if (withEscape)
			{
				Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_CLOSE_BY_ESCAPE);
			}
			else
			{
				Heaven.ToolLog.SetLogAction((int)Heaven.ActionCategoryDef.AN_CLOSE_BY_BUTTON);
			}

			if (CloseDelegate != null)
			{
				CloseDelegate();
			}
		}

		// Runs on every back step, clearing the pilot custom window group whether or not the
		// screen closes.
		UIManager.ClearGroup("pilot_change_pilot_custom_window");
	}

	/// <summary>
	/// Pushes the reloaded unit to other screens that hold copies: the user's chip list, my page,
	/// the party window and the belongings list, each only if it currently exists.
	/// </summary>
	private void ReloadUpdateCallBack(SSvUnit unit_data)
	{
		if (UserInfo.Inst != null && UserInfo.Inst.PilotChipList != null && unit_data != null && unit_data.chip != null)
		{
			UserInfo.Inst.UpdatePilotChip(unit_data.chip);
		}

		if (SingletonBase<MyPageController>.Instance != null)
		{
			SingletonBase<MyPageController>.Instance.UpdateMyPageDraw(unit_data);
		}

		if (UserPartyWindowCaller.IsInstanceExist())
		{
			UserPartyWindowCaller.GetInstance().PilotChipCustom(unit_data);
			UserPartyWindowCaller.GetInstance().UpdatePartsEquipInfo(unit_data);
		}

		if (BelongingsListManager.Instance != null)
		{
			BelongingsListManager.Instance.UpdateUnitCacheInfoFromPilotChipCustom(unit_data);
		}
	}

	/// <summary>
	/// Shows or hides the background pilot texture as the model data asks.
	/// </summary>
	private void PilotCustomUpdateCalBack(CardDetailModelData data)
	{
		unitBgPanel.TexPilot.gameObject.SetActive(data.ShowPilotImage);
	}

	/// <summary>
	/// Unit screen states; NONE holds only until the first BRIEF, and LIVE2D holds while the Live2D
	/// view is open.
	/// </summary>
	public enum ShowUnitDetailTypeDef
	{
		NONE,
		BRIEF,
		OTHER,
		PILOT,
		PILOT_CENTER,
		ROBOT,
		ROBOT_CENTER,
		SUB_PILOT,
		SUB_PILOT_CENTER,
		LIVE2D
	}

	/// <summary>
	/// In this and the next enums, NORMAIL is the default state with the detail window in.
	/// </summary>
	public enum ShowShipDetailTypeDef
	{
		NONE,
		NORMAIL,
		CAPTAIN,
		CAPTAIN_CENTER,
		SHIP,
		SHIP_CENTER
	}

	public enum ShowSupportDetailTypeDef
	{
		NONE,
		NORMAIL,
		SUPPORT,
		SUPPORT_CENTER
	}

	public enum ShowReinforceDetailTypeDef
	{
		NONE,
		NORMAIL,
		REINFORCE
	}

	public enum ShowPilotChipDetailTypeDef
	{
		NONE,
		NORMAIL,
		PILOT_CHIP
	}

	/// <summary>
	/// Wraps the card detail, party info and party removal requests; detail and party info
	/// responses are cached in the public fields.
	/// </summary>
	public class UnitDetailConnector : ConnectBase
	{
		public GameUserCardDetailResponse m_resUserCardDetail = null;
		public GameUserCardDetailPartyInfoResponse m_resUserCardDetailPartyInfo = null;

		/// <summary>
		/// Sends a detail request and always calls dlg: on failure with false, default data and
		/// null arrays. The response type picks the card field, which is cast to T through object,
		/// so T must match that field's type. An unknown type leaves default data.
		/// </summary>
		public bool GetDetail<T>(long uniqID, int userID, System.Action<bool, T, int[], int[]> dlg)
		{
			return Request(GameUserCardDetailRequest.Create(userID, uniqID), (bool success, ServerWebResponse response) =>
			{
				T resData = default(T);
				int[] drama_id = null;
				int[] drama_status = null;
				if (success)
				{
					m_resUserCardDetail = response as GameUserCardDetailResponse;
					if (m_resUserCardDetail != null)
					{
						switch (m_resUserCardDetail.type)
						{
							case (int)ShowCardDetailTypeDef.UNIT:
								resData = (T)((object)m_resUserCardDetail.unit);
								break;
							case (int)ShowCardDetailTypeDef.CAPTAIN:
								resData = (T)((object)m_resUserCardDetail.cap);
								break;
							case (int)ShowCardDetailTypeDef.SUPPORT:
								resData = (T)((object)m_resUserCardDetail.sup);
								break;
							case (int)ShowCardDetailTypeDef.REINFORCE:
								resData = (T)((object)m_resUserCardDetail.rein);
								break;
						}

					}

					// Up to three drama slots are collected in order, skipping IDs of 0 or less,
					// and each status is taken from the slot with the same number, so the arrays
					// stay parallel. Example: d1 5, d2 0, d3 7 gives IDs [5, 7] and statuses [c1,
					// c3]. With no slots the arrays stay null.
					List<int> drama_id_list = new List<int>();
					List<int> drama_status_list = new List<int>();

					if (m_resUserCardDetail.d1 > 0)
					{
						drama_id_list.Add(m_resUserCardDetail.d1);
						drama_status_list.Add(m_resUserCardDetail.c1);
					}
					if (m_resUserCardDetail.d2 > 0)
					{
						drama_id_list.Add(m_resUserCardDetail.d2);
						drama_status_list.Add(m_resUserCardDetail.c2);
					}
					if (m_resUserCardDetail.d3 > 0)
					{
						drama_id_list.Add(m_resUserCardDetail.d3);
						drama_status_list.Add(m_resUserCardDetail.c3);
					}

					if (drama_id_list.Count > 0)
					{
						drama_id = drama_id_list.ToArray();
					}
					if (drama_status_list.Count > 0)
					{
						drama_status = drama_status_list.ToArray();
					}
				}
				if (dlg != null)
				{
					dlg(success, resData, drama_id, drama_status);
				}
			});
		}

		/// <summary>
		/// Overload that drops the drama arrays; used by the captain, support and reinforce
		/// requests.
		/// </summary>
		public bool GetDetail<T>(long uniqID, int userID ,System.Action<bool, T> dlg)
		{
			return GetDetail<T>(uniqID, userID, (bool success, T resData, int[] drama_id, int[] drama_status) =>
			{
				if (dlg != null)
				{
					dlg(success, resData);
				}
			});
		}

		/// <summary>
		/// onFinished always runs. The dictionary is empty on failure or on an unexpected response
		/// type, and otherwise holds one entry for each of the six OrganizeType values.
		/// </summary>
		public bool GetUserCardDetailPartyInfo(long uniqID, System.Action<bool, Dictionary<OrganizeType, int[]>> onFinished)
		{
			return Request(GameUserCardDetailPartyInfoRequest.Create(uniqID), (bool success, ServerWebResponse response) =>
			{
				Dictionary<OrganizeType, int[]> resData = new Dictionary<OrganizeType, int[]>();

				if (success)
				{
					m_resUserCardDetailPartyInfo = response as GameUserCardDetailPartyInfoResponse;
					if (m_resUserCardDetailPartyInfo != null)
					{
						resData.Add(OrganizeType.Normal, m_resUserCardDetailPartyInfo.normal);
						resData.Add(OrganizeType.Vs, m_resUserCardDetailPartyInfo.vs);
						resData.Add(OrganizeType.ArenaAtk, m_resUserCardDetailPartyInfo.arena_atk);
						resData.Add(OrganizeType.ArenaDef, m_resUserCardDetailPartyInfo.arena_def);
                        resData.Add(OrganizeType.Multi, m_resUserCardDetailPartyInfo.multi);
						resData.Add(OrganizeType.GuildDef, m_resUserCardDetailPartyInfo.guild_def);
					}
				}

				if (onFinished != null)
				{
					onFinished(success, resData);
				}
			});
		}

		/// <summary>
		/// The response is cast to the removal type and may be null; onFinished runs only when the
		/// request succeeds.
		/// </summary>
		public bool PostAllReleaseTeam(long uniqId, int partyType, System.Action<bool, GameUnitPartyRemoveResponse> onFinished)
		{
			return Request(GameUnitPartyRemoveRequest.Create(uniqId, partyType), (b, response) =>
			{
				if (!b)
				{
					return;
				}
				GameUnitPartyRemoveResponse resData = response as GameUnitPartyRemoveResponse;
				if (onFinished != null)
				{
					onFinished(b, resData);
				}
			});
		}
	}

    /// <summary>
    /// Keys of the party-info dictionary, one for each formation kind read from the response.
    /// </summary>
    public enum OrganizeType
    {
        Normal,
        Vs,
        ArenaAtk,
        ArenaDef,
        Multi,
		GuildDef
    }
}
