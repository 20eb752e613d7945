/*
 * Drives the multiplayer lobby screen as a state machine over STATUS. From TOP the player either
 * goes straight to an automatic room choice or opens a room list (searched, guild, or a typed id),
 * then picks a ship, then confirms entry. Click handlers check status, call MultiLobbyConnector,
 * store the answers in MultiLobbyDatamodel and slide views in or out. Each slide-in animation
 * callback sets the next status, and EXEC covers the time in between, when handlers that check
 * status stop at their guard. OnClickBack walks the same path in reverse. Setup must run before
 * any click, because it wires the views, callbacks and connector and sets TOP.
 */
using UnityEngine;
using System.Collections.Generic;
using Multi;
using Multi.Sound;

public class MultiLobbyController : MonoBehaviour {
    /// <summary>
    /// The prefix of each *_TO_SHIP value records which path led to the ship list, and
    /// *_TO_SHIP_ENTRY is the entry screen reached after it. Back and cancel use that prefix to
    /// return to the right screen. NONE is the field default until Setup runs.
    /// </summary>
    enum STATUS
    {
        NONE = 0,
        TOP,
        AUTOROOM_TO_SHIP,
        AUTOROOM_TO_SHIP_ENTRY,
        SELECTROOM,
        SELECTROOM_TO_SHIP,
        SELECTROOM_TO_SHIP_ENTRY,
        INPUTTROOM,
        INPUTTROOM_TO_SHIP,
        INPUTTROOM_TO_SHIP_ENTRY,
        GUILDROOM,
        GUILDROOM_TO_SHIP,
        GUILDROOM_TO_SHIP_ENTRY,
        EXEC,
    }

    /// <summary>
    /// Sent as the room id to GetSenkanList to get an automatic room choice.
    /// </summary>
    const int AUTO_ROOM_SELECT_ID = -1;
    MultiLobbyView view;
    MultiLobbyTopView top_view;
    MultiLobbyRoomView room_view;
    MultiLobbyShipView ship_view;
    MultiLobbyEntryView entry_view;
    /// <summary>
    /// Start creates a fresh datamodel and Setup assigns the caller's, so whichever of the two runs
    /// last decides which instance is used.
    /// </summary>
    MultiLobbyDatamodel datamodel;
    MultiLobbyConnector connector;
    /// <summary>
    /// Holds the current lobby step. Click handlers and animation callbacks write it, and every
    /// click guard reads it.
    /// </summary>
    STATUS status;
    /// <summary>
    /// Holds the last status whose title was drawn. It starts at NONE, so the first move to TOP
    /// draws the title.
    /// </summary>
    STATUS title_prev_status;

    void Start() {
        datamodel = new MultiLobbyDatamodel();
    }

    /// <summary>
    /// Checks the status every frame; SetTitle returns early unless the status has changed.
    /// </summary>
    void Update()
    {
        SetTitle(status);
    }

    void OnDestroy()
    {
    }

	/// <summary>
	/// Stores the views, connector and datamodel and wires the header and top view buttons. It also
	/// calls the room, ship and entry transition controllers with false before any view moves in,
	/// then opens at TOP.
	/// </summary>
	public void Setup( MultiLobbyView view, 
	                   MultiLobbyTopView top_view, 
				       MultiLobbyRoomView room_view,
				       MultiLobbyShipView ship_view,
				       MultiLobbyEntryView entry_view,
				       MultiLobbyConnector connector,
					   MultiLobbyDatamodel datamodel
				   )
    {
        this.connector = connector;
		this.view       = view;
		this.top_view   = top_view;
		this.room_view  = room_view;
		this.ship_view  = ship_view;
		this.entry_view = entry_view;
        this.datamodel  = datamodel;

        this.view.SetUp(OnClickMyPage, OnClickBack);
        this.top_view.SetUp(OnClickRoomAutoClick, OnClickRoomListClick, OnClickGuildClick, OnClickRoomInputClick, OnClickRoomInputValidate, datamodel.BelongGuild);

        view.SelectRoomTransController.TransformAllToTarget_cb(false);
		view.SelectShipTransController.TransformAllToTarget_cb(false);
        view.SelectEntryController.TransformAllToTarget_cb(false);

        status = STATUS.TOP;
	}

    public void MyPageActive(bool active)
    {
        view.MyPageActive(active);
    }

    /// <summary>
    /// Leaves the lobby whatever the current status is.
    /// </summary>
    void OnClickMyPage(GameObject btnObj)
    {
        SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f);
    }

    /// <summary>
    /// Goes back one step. It hides the current view and slides the previous one back in, passing
    /// the status to set when that animation ends. The automatic path has no room list, so its ship
    /// list goes straight back to TOP.
    /// </summary>
    void OnClickBack(GameObject btnObj)
    {
        // The back animations set status only in their callbacks. If status still equals before
        // after the switch, it is set to EXEC so no further click acts until a callback sets the
        // real target. If a callback has already run, its status is kept.
        STATUS before = status;
        switch (status)
        {
            case STATUS.AUTOROOM_TO_SHIP:
                {
                    BackMoveOutShipView();
                    BackMoveInTopView(STATUS.TOP);
                }
                break;
            case STATUS.AUTOROOM_TO_SHIP_ENTRY:
                {
                    BackMoveOutEntryView();
                    BackMoveInShipView(STATUS.AUTOROOM_TO_SHIP);
                }
                break;
            case STATUS.SELECTROOM:
            case STATUS.INPUTTROOM:
            case STATUS.GUILDROOM:
                {
                    BackMoveOutRoomView();
                    BackMoveInTopView(STATUS.TOP);
                }
                break;
            case STATUS.SELECTROOM_TO_SHIP:
                {
                    BackMoveOutShipView();
                    BackMoveInRoomView(STATUS.SELECTROOM);
                }
                break;
            case STATUS.SELECTROOM_TO_SHIP_ENTRY:
                {
                    BackMoveOutEntryView();
                    BackMoveInShipView(STATUS.SELECTROOM_TO_SHIP);
                }
                break;
            case STATUS.INPUTTROOM_TO_SHIP:
                {
                    BackMoveOutShipView();
                    BackMoveInRoomView(STATUS.INPUTTROOM);
                }
                break;
            case STATUS.INPUTTROOM_TO_SHIP_ENTRY:
                {
                    BackMoveOutEntryView();
                    BackMoveInShipView(STATUS.INPUTTROOM_TO_SHIP);
                }
                break;
            case STATUS.GUILDROOM_TO_SHIP:
                {
                    BackMoveOutShipView();
                    BackMoveInRoomView(STATUS.GUILDROOM);
                }
                break;
            case STATUS.GUILDROOM_TO_SHIP_ENTRY:
                {
                    BackMoveOutEntryView();
                    BackMoveInShipView(STATUS.GUILDROOM_TO_SHIP);
                }
                break;
            // A transition is running, so the click does nothing, not even play the sound.
            case STATUS.EXEC:
                {
                    return;
                }
            // TOP and NONE have nothing to go back to, so the back button is hidden instead.
            default:
                {
                    view.BackBtnActive(false);
                    return;
                }
        }
        if (before == status)
        {
            status = STATUS.EXEC;
        }
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
    }

	/// <summary>
	/// Works only from TOP. It clears the previous room and captain choice, then asks the server
	/// for the captains of an automatically chosen room.
	/// </summary>
	void OnClickRoomAutoClick(GameObject btnObj)
    {
        if (status != STATUS.TOP){ return; }
        datamodel.selectedRoom = null;
        datamodel.record_senkan = null;
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        Heaven.ToolLog.SetLogAction(Heaven.LogActionType.STATUS);
        // The connecting indicator covers the screen while this request runs. Status is EXEC from
        // the answer until MoveInShipView's animation sets the next one.
        connector.GetSenkanList(AUTO_ROOM_SELECT_ID,
            (bool success, SSvMultiSeniki room, List<SSvMultiCaptain> senkan_list) =>
            {
                // On success, the server's room and its captains go into the datamodel, and the
                // path skips the room list and goes straight to the ship view.
                if (success == true)
                {
                    status = STATUS.EXEC;
                    datamodel.selectedRoom = room;
                    datamodel.record_senkan = senkan_list;
                    MoveOutTopView();
                    MoveInShipView(room, senkan_list, STATUS.AUTOROOM_TO_SHIP);
                }
				else
				{
					// On failure the ship view is deactivated and status stays TOP, so the button
					// can be pressed again.
					ship_view.gameObject.SetActive(false);
				}
            }
        );
    }

	/// <summary>
	/// Loads the searched room list. Only the captain list is cleared here, because selectedRoom is
	/// reset when a room in the list is clicked.
	/// </summary>
	void OnClickRoomListClick(GameObject btnObj)
    {
        if (status != STATUS.TOP) { return; }

        datamodel.record_senkan = null;
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        Heaven.ToolLog.SetLogAction(Heaven.LogActionType.SEARCH_ROOM);
        connector.GetSenikiList(
            (bool success, List<SSvMultiSeniki> list) =>
            {
                if (success == true)
                {
                    // EXEC is set before the animations start, so the new list takes no clicks
                    // until MoveInRoomView's callback sets SELECTROOM.
                    status = STATUS.EXEC;
                    datamodel.record_seniki = list;
                    MoveOutTopView();
                    MoveInRoomView(list, STATUS.SELECTROOM);
                }
                else
				{
					// On failure status stays TOP.
					room_view.gameObject.SetActive(false);
				}
            }
        );
    }

    /// <summary>
    /// Follows the same flow as the room list, but uses the guild list and GUILDROOM, so Back and
    /// cancel later return to the guild list.
    /// </summary>
    void OnClickGuildClick(GameObject btnObj)
    {
        if (status != STATUS.TOP) { return; }

        datamodel.record_senkan = null;
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        Heaven.ToolLog.SetLogAction(Heaven.LogActionType.SEARCH_GUILD_ROOM);
        connector.GetGuildSenikiList(
            (bool success, List<SSvMultiSeniki> list) =>
            {
                if (success == true)
                {
                    status = STATUS.EXEC;
                    datamodel.record_seniki = list;
                    MoveOutTopView();
                    MoveInRoomView(list, STATUS.GUILDROOM);
                }
                else
                {
                    room_view.gameObject.SetActive(false);
                }
            }
        );
    }

    void OnClickRoomInputClick(UIInput inputUI)
    {
        if (status != STATUS.TOP){ return; }

        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        // Empty input and text that does not parse each show their own dialog, and status stays
        // TOP. For example, "42" passes as 42, while "4a", or a number outside the long range,
        // fails TryParse.
        if (string.IsNullOrEmpty(inputUI.value))
        {
            MultiDefaultDialogWin.ShowOKClose(Localization.Get("MULTI_LOBBY_SENIKI_INPUT_ERROR_DIALOG_TITLE"),
                Localization.Get("MULTI_LOBBY_SENIKI_INPUT_ERROR_DIALOG_MESSAGE"),
                Localization.Get("MULTI_LOBBY_SENIKI_INPUT_ERROR_DIALOG_OK"), false);
            return;
        }

        long id = 0;
        if (long.TryParse(inputUI.value, out id) == false)
        {
            MultiDefaultDialogWin.ShowOKClose(Localization.Get("MULTI_LOBBY_SENIKI_INPUT_DIALOG_TITLE"),
                Localization.Get("MULTI_LOBBY_SENIKI_INPUT_DIALOG_MESSAGE"),
                Localization.Get("MULTI_LOBBY_SENIKI_INPUT_DIALOG_OK"), false);
            return;
        }

        Heaven.ToolLog.SetLogAction(Heaven.LogActionType.ROOM_IN);
        datamodel.selectedRoom = null;
        datamodel.record_senkan = null;
        connector.GetSenkanList(id,
            (bool success, SSvMultiSeniki room, List<SSvMultiCaptain> senkan_list) =>
            {
                // A success that carries no room is handled like a failure. The single room is
                // wrapped in a one-item list for the room view, and its captains stay in the
                // datamodel, so the INPUTTROOM click needs no second request.
                if (success == true && room != null)
                {
                    status = STATUS.EXEC;
                    datamodel.selectedRoom = room;
                    List<SSvMultiSeniki> room_list = new List<SSvMultiSeniki>();
                    room_list.Add(room);
                    datamodel.record_senkan = senkan_list;
                    MoveOutTopView();
                    MoveInRoomView(room_list, STATUS.INPUTTROOM);
                }
				else
                {
                    // This branch also clears record_seniki, which the other failure branches
                    // leave as they are.
                    room_view.gameObject.SetActive(false);
                    datamodel.record_seniki = null;
                    datamodel.record_senkan = null;
                }
            }
        );
    }

    /// <summary>
    /// Accepts every typed character unchanged; the number check happens only on submit, through
    /// TryParse.
    /// </summary>
    char OnClickRoomInputValidate(string text, int charIndex, char addedChar)
    {
        return addedChar;
    }

    /// <summary>
    /// Handles a ship picked in the ship list. It maps each ship-list status to its entry status,
    /// stores the ship, runs the datamodel checks, swaps the ship view for the entry view and moves
    /// the tapped containers into the entry view's slots.
    /// </summary>
    void OnClickShipClick(MultiShipContainer container)//MultiLobbyShipView.OnClickShipClick
    {
        if (container == null){ return; }
        if (datamodel.selectedRoom != null)
        {
            view.SetRoomData(datamodel.selectedRoom);
        }
        view.SetShipData(container.SenkanData);
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        Heaven.ToolLog.SetLogAction(Heaven.LogActionType.SHIP_SELECT);

		// Every accepted case overwrites this default; any other status returns before the
		// datamodel is touched.
		STATUS next = STATUS.EXEC;
        switch (status)
        {
            case STATUS.AUTOROOM_TO_SHIP:
                {
                    next = STATUS.AUTOROOM_TO_SHIP_ENTRY;
                }
                break;
            case STATUS.SELECTROOM_TO_SHIP:
                {
                    next = STATUS.SELECTROOM_TO_SHIP_ENTRY;
                }
                break;
            case STATUS.INPUTTROOM_TO_SHIP:
                {
                    next = STATUS.INPUTTROOM_TO_SHIP_ENTRY;
                }
                break;
            case STATUS.GUILDROOM_TO_SHIP:
                {
                    next = STATUS.GUILDROOM_TO_SHIP_ENTRY;
                }
                break;
            default:
                {
                    return;
                }
		}
        datamodel.selectedShip = container.SenkanData;
        datamodel.ValidateSelectSenkan();
        datamodel.ValidateSelectSeniki();
		MoveOutShipView();
		MoveInEntryView(next);
		view.SetShipPosition(container, entry_view.SelectedShipContainer, entry_view.SelectedRoomContainer);
        // EXEC holds until MoveInEntryView's callback sets next.
        status = STATUS.EXEC;
    }
    
	/// <summary>
	/// Handles a room tapped in the list. The searched and guild lists fetch that room's captains
	/// first, while the typed-id list already has them in the datamodel from OnClickRoomInputClick.
	/// </summary>
	void OnClickRoomClick(MultiRoomContainer container)
    {
        view.SetRoomData(container.RoomData);
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        switch (status)
        {
            case STATUS.SELECTROOM:
                {
                    datamodel.selectedRoom = null;
                    datamodel.record_senkan = null;
                    // The connecting indicator covers the screen while this request runs; status
                    // is locked only once the room arrives, so a failed request leaves the list usable.
                    connector.GetSenkanList(container.RoomID,
                        (bool success, SSvMultiSeniki room, List<SSvMultiCaptain> senkan_list) =>
                        {
                            if (success == true && room != null)
                            {
                                status = STATUS.EXEC;
                                datamodel.selectedRoom = room;
                                datamodel.record_senkan = senkan_list;
                                datamodel.ValidateSelectSeniki();
                                MoveOutRoomView();
                                MoveInShipView(room, senkan_list, STATUS.SELECTROOM_TO_SHIP);
                                view.SetRoomPosition(container, ship_view.SelectedRoomContainer);
                            }
                        }
                    );
                }
                // This is return rather than break, so the EXEC line after the switch is skipped
                // and status changes only in the request callback.
                return;
            case STATUS.GUILDROOM:
                {
                    datamodel.selectedRoom = null;
                    datamodel.record_senkan = null;
                    connector.GetSenkanList(container.RoomID,
                        (bool success, SSvMultiSeniki room, List<SSvMultiCaptain> senkan_list) =>
                        {
                            if (success == true && room != null)
                            {
                                status = STATUS.EXEC;
                                datamodel.selectedRoom = room;
                                datamodel.record_senkan = senkan_list;
                                datamodel.ValidateSelectSeniki();
                                MoveOutRoomView();
                                MoveInShipView(room, senkan_list, STATUS.GUILDROOM_TO_SHIP);
                                view.SetRoomPosition(container, ship_view.SelectedRoomContainer);
                            }
                        }
                    );
                }
                return;
            case STATUS.INPUTTROOM:
                {
                    // Only the typed-id path checks u_num here. A value of 20 or more shows the
                    // dialog with the MAX title key and stays on the list: 19 passes, 20 is
                    // refused.
                    if (datamodel.selectedRoom.u_num >= 20)
                    {
                        MultiDefaultDialogWin.ShowOKClose(Localization.Get("MULTI_LOBBY_SENIKI_DIALOG_MAX_TITLE"),
                            Localization.Get("MULTI_LOBBY_SENIKI_DIALOG_MESSAGE"),
                            Localization.Get("MULTI_LOBBY_SENIKI_DIALOG_OK"), false);
                        return;
                    }
                    datamodel.ValidateSelectSeniki();
                    MoveOutRoomView();
                    // Uses the room and captains stored when the id was looked up.
                    MoveInShipView(datamodel.selectedRoom, datamodel.record_senkan, STATUS.INPUTTROOM_TO_SHIP);
                    view.SetRoomPosition(container, ship_view.SelectedRoomContainer);
                }
                break;
            default:
                {
                    return;
                }
        }
        // Reached from INPUTTROOM only, so status is EXEC until the ship view animation ends.
        status = STATUS.EXEC;
    }

    /// <summary>
    /// Confirms entry from any of the four entry statuses. cancel records where a declined warning
    /// leads: the searched and guild paths go back to their room list, while the automatic and
    /// typed-id paths go back to TOP.
    /// </summary>
    void onClickEntry(GameObject btn)
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        // prev keeps the entry status for the failure and decline branches.
        STATUS prev = status;
        STATUS cancel = STATUS.TOP;
        switch (status)
        {
            case STATUS.AUTOROOM_TO_SHIP_ENTRY:
                break;
            case STATUS.SELECTROOM_TO_SHIP_ENTRY:
                {
                    cancel = STATUS.SELECTROOM;
                }
                break;
            case STATUS.INPUTTROOM_TO_SHIP_ENTRY:
                break;
            case STATUS.GUILDROOM_TO_SHIP_ENTRY:
                {
                    cancel = STATUS.GUILDROOM;
                }
                break;
            default:
                {
				    return;
                }
        }

        // From here on EXEC blocks a second entry click while the dialog or the request is
        // pending.
        status = STATUS.EXEC;

		//boss warning
		if( datamodel.selectedRoom.is_warn != 0 )
        {
			// A nonzero is_warn plays the warning sound and asks for confirmation before sending;
			// with zero, the choice is sent directly below.
			SeManager.PlaySE(SEMultiDef.BOSS_WARNING, false);

			MultiLobbyEntryConfirmWin.Open(
				(bool ok )=>
				{
					if( ok )
					{
                        // This sends the same request as the direct path. Success loads the Multi
                        // scene, and failure goes back to TOP even on the searched or guild path.
                        connector.SelectSenkan(datamodel.RoomID, datamodel.SenkanID,
                            (bool success) =>
                            {
                                if (success == true)
                                {
                                    SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object, true, 0.3f);
                                }
                                else
                                {
                                    status = prev;
                                    CanCelTop();
                                }
                            }
                        );
					}
					else
					{
                        status = prev;
                        switch (cancel)
                        {
                            case STATUS.SELECTROOM:
                            case STATUS.GUILDROOM:
                                CanCelRoom(cancel);
                                break;
                            default:
                                CanCelTop();
                                break;
                        }
                        // prev is set first, CanCelRoom or CanCelTop then sets EXEC while the back
                        // animation runs, and the animation callback later sets the real target.
					}
				}
			);
			return;
		}

        // There is no warning, so the room and ship ids from the datamodel are sent at once.
        connector.SelectSenkan(datamodel.RoomID, datamodel.SenkanID,
            (bool success) =>
            {
                if (success == true)
                {
                    SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object, true, 0.3f);
                }
                else
                {
                    status = prev;

                    CanCelTop();
                }
            }
        );
    }

    void CancelEntry()
    {
        // Acts exactly like pressing Back.
        OnClickBack(null);
    }

    /// <summary>
    /// Goes from the entry screen straight to TOP. The ship and room transitions are snapped to
    /// their targets instead of animated, then the entry view slides out and the top view slides
    /// in.
    /// </summary>
    void CanCelTop()
	{
        view.BackBtnActive(false);
		view.SelectShipTransController.SetAllPosToTarget_cb();
		view.SelectRoomTransController.SetAllPosToTarget_cb();
        status = STATUS.EXEC;
		BackMoveOutEntryView();
		BackMoveInTopView(STATUS.TOP);
	}
	
	/// <summary>
	/// Works like CanCelTop, but only the ship transition is snapped, since the room list is the
	/// screen coming back. st is SELECTROOM or GUILDROOM.
	/// </summary>
	void CanCelRoom(STATUS st)
	{
        view.BackBtnActive(false);
		view.SelectShipTransController.SetAllPosToTarget_cb();
        status = STATUS.EXEC;
		BackMoveOutEntryView();
		BackMoveInRoomView(st);
	}

    /// <summary>
    /// Slides the top panel away and deactivates it once it is hidden. Status is left alone,
    /// because the view moving in sets it.
    /// </summary>
    void MoveOutTopView()
    {
        view.TopTransBaseView.MoveWindowInTarget2(false, 
            ()=>
            {
                top_view.gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// Reactivates the top view before the animation so it is visible while sliding. The back
    /// button ends up hidden, since TOP has no previous step.
    /// </summary>
    void BackMoveInTopView(STATUS state)
    {
        view.BackBtnEnable();
        top_view.gameObject.SetActive(true);
        view.TopTransBaseView.MoveWindowOutTarget2(false,
            ()=>
            {
                view.BackBtnActive(false);
                status = state;
            });
    }

    /// <summary>
    /// Fills the room view from the list, with each room wired to OnClickRoomClick, then slides it
    /// in. The callback shows Back and sets state.
    /// </summary>
    void MoveInRoomView(List<SSvMultiSeniki> list, STATUS state)
    {
        view.BackBtnEnable();
        room_view.gameObject.SetActive(true);
        room_view.SetUp(list.ToArray(), OnClickRoomClick);
        view.SelectRoomTransBaseView.MoveWindowOut(false,
            () =>
            {
                view.BackBtnActive(true);
                status = state;
            });
    }

    void MoveOutRoomView()
    {
        view.SelectRoomTransBaseView.MoveWindowInTarget2(false,
            () =>
            {
                room_view.gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// The back moves pass true to MoveWindowIn when leaving a view and use MoveWindowOutTarget2
    /// when returning to one; forward moves use MoveWindowOut and MoveWindowInTarget2.
    /// </summary>
    void BackMoveOutRoomView()
    {
        view.SelectRoomTransBaseView.MoveWindowIn(true,
            () =>
            {
                room_view.gameObject.SetActive(false);
            });
    }

    void BackMoveInRoomView(STATUS state)
    {
        view.BackBtnEnable();
        // Refreshes the kept list's scroll panel instead of calling SetUp again, so the list built
        // on the way forward is shown again.
        room_view.RefreshScrollPanel();
        room_view.gameObject.SetActive(true);
        view.SelectRoomTransBaseView.MoveWindowOutTarget2(false,
            () =>
            {
                view.BackBtnActive(true);
                status = state;
            });
    }

    void MoveInShipView(SSvMultiSeniki room, List<SSvMultiCaptain> senkan_list, STATUS state)
    {
        view.BackBtnEnable();
        ship_view.gameObject.SetActive(true);
        // Builds the ship list for the room and wires each ship to OnClickShipClick. The room
        // container is turned on only in the callback, after the slide ends.
        ship_view.SetUp(room, senkan_list.ToArray(), OnClickShipClick);
        view.SelectShipTransBaseView.MoveWindowOut(false,
            () =>
            {
                ship_view.SelectedRoomContainer.gameObject.SetActive(true);
                view.BackBtnActive(true);
                SeManager.PlaySE(SECommonDef.SELECT, false);
                status = state;
            });
    }

    void BackMoveInShipView(STATUS state)
    {
        view.BackBtnEnable();
        ship_view.gameObject.SetActive(true);
        // Like BackMoveInRoomView, this reuses the ship list already built and only refreshes its
        // scroll panel.
        ship_view.RefreshScrollPanel();
        view.SelectShipTransBaseView.MoveWindowOutTarget2(false,
            () =>
            {
                view.BackBtnActive(true);
                status = state;
            });
    }

    void BackMoveOutShipView()
    {
        view.SelectShipTransBaseView.MoveWindowIn(true,
            () =>
            {
                ship_view.gameObject.SetActive(false);
            });
    }

    void MoveOutShipView()
    {
        view.SelectShipTransBaseView.MoveWindowInTarget2(false,
            () =>
            {
                ship_view.gameObject.SetActive(false);
            });
    }

    void MoveInEntryView(STATUS next)
    {
        view.BackBtnEnable();
        entry_view.gameObject.SetActive(true);
        // Reads selectedRoom and selectedShip from the datamodel, so both must be set before this
        // call, as OnClickShipClick does.
        entry_view.SetUp(datamodel.selectedRoom, datamodel.selectedShip, onClickEntry);
        view.SelectEntryBaseView.MoveWindowOut(false,
            () =>
            {
                entry_view.SelectedRoomContainer.gameObject.SetActive(true);
                entry_view.SelectedShipContainer.gameObject.SetActive(true);
                // Turns off the header's room display once both entry containers are shown.
                view.EntryRoomDisable();
                SeManager.PlaySE(SECommonDef.SELECT, false);
                status = next;
                view.BackBtnActive(true);
            });
    }

    void BackMoveOutEntryView()
    {
        view.SelectEntryBaseView.MoveWindowIn(true,
            () =>
            {
                entry_view.gameObject.SetActive(false);
            });
    }

    
    /// <summary>
    /// Redraws the header only when the status differs from the last one drawn. EXEC and NONE
    /// return before title_prev_status is updated, so the sequence TOP, EXEC, TOP skips the redraw,
    /// while TOP, EXEC, SELECTROOM draws the room title.
    /// </summary>
    void SetTitle(STATUS state)
    {
        if (title_prev_status == state)
        {
            return;
        }
        
        string title = Localization.Get("MULTI_LOBBY_TITLE_TOP");
        string message = Localization.Get("MULTI_LOBBY_MESSAGE_TOP");

        switch (status)
        {
            case STATUS.TOP:
                break;
            case STATUS.AUTOROOM_TO_SHIP:
            case STATUS.SELECTROOM_TO_SHIP:
            case STATUS.INPUTTROOM_TO_SHIP:
            case STATUS.GUILDROOM_TO_SHIP:
				{
                    title = Localization.Get("MULTI_LOBBY_TITLE_SHIP");
                    message = Localization.Get("MULTI_LOBBY_MESSAGE_SHIP");
				}
                break;
			case STATUS.AUTOROOM_TO_SHIP_ENTRY:
            case STATUS.SELECTROOM_TO_SHIP_ENTRY:
            case STATUS.INPUTTROOM_TO_SHIP_ENTRY:
            case STATUS.GUILDROOM_TO_SHIP_ENTRY:
				{
					title = Localization.Get("MULTI_LOBBY_TITLE_ENTRY");
                    // Entry screens show a title with a null message.
                    message = null;
                }
                break;
            case STATUS.SELECTROOM:
            case STATUS.INPUTTROOM:
            case STATUS.GUILDROOM:
                {
                    title = Localization.Get("MULTI_LOBBY_TITLE_ROOM");
                    message = Localization.Get("MULTI_LOBBY_MESSAGE_ROOM");
                }
                break;
            case STATUS.EXEC:
            default:
                {
                    return;
                }
        }
        view.SetTitle(title,message);
        title_prev_status = state;
    }
}
