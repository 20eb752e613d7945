/*
 * Runs the multi-battle party formation screen. SetUp reads the scene arguments and the server
 * party list, fills the view and starts the mana-point coroutine. The view then calls back here to
 * save a party, start a battle or leave the screen. Saving goes through the nested connector,
 * which packs the icon list into one party-set request. Starting a battle sends a sortie request,
 * passes the response to BattleDataManager and moves to the battle download scene, carrying the
 * last map position forward. The selected party index is a static field, so it outlives an
 * instance and is saved when a battle starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiFormationController : MonoBehaviour
{
	public class MultiFormationConnect : FieldMapConnector
	{
		/// <summary>
		/// Expects the icon list to hold member slots followed by the captain and the guardian as
		/// its last two entries. When party is null it returns false and sends nothing; otherwise
		/// it returns whatever Request returns, and only the success flag reaches dlgt.
		/// </summary>
		public bool RequestPartySet(int formation_type, int partyNo, List<PvpFormationCardIcon> party, Action<bool> dlgt)
		{
			long guardianId = 0L;
			long captainId = 0L;
			int mainIndex = 0;
			if (party != null)
			{
				List<Tuple<long, long, int>> members = new List<Tuple<long, long, int>>();
				long mainId = 0L;
				long subId = 0L;
				// Only slots before the last two are members. Empty icons and cards with a
				// non-positive id are skipped, so each member keeps its original slot index in
				// Item3.
				for (int i = 0; i < party.Count - 2; i++)
				{
					mainId = 0L;
					subId = 0L;
					if (!(party[i] == null) && party[i].m_main_card != null)
					{
						mainId = party[i].m_main_card.uniq_id;
						if (mainId <= 0)
						{
							continue;
						}
						if (party[i].IsLeader)
						{
							// mainIndex stays 0 when no icon is marked leader.
							mainIndex = i;
						}
						if (party[i].m_sub_card != null)
						{
							subId = party[i].m_sub_card.uniq_id;
						}
						// At most five members are sent; any further filled slots are dropped.
						if (members.Count >= 5)
						{
							break;
						}
						members.Add(new Tuple<long, long, int>(mainId, subId, i));
					}
				}
				// Pads the list to exactly five entries because the request takes five ids and
				// five indexes. For example, two members become two real tuples plus three (0, 0,
				// 0).
				for (int j = members.Count; j < 5; j++)
				{
					members.Add(new Tuple<long, long, int>(0L, 0L, 0));
				}
				if (party.Count > 0)
				{
					// The last entry is the guardian and the second-to-last is the captain; either
					// id stays 0 when that icon or its card is missing.
					if (party[party.Count - 1] != null && party[party.Count - 1].m_main_card != null)
					{
						guardianId = party[party.Count - 1].m_main_card.uniq_id;
					}
					if (party[party.Count - 2] != null && party[party.Count - 2].m_main_card != null)
					{
						captainId = party[party.Count - 2].m_main_card.uniq_id;
					}
				}
				return Request(GameMultiBattlePartySetRequest.Create(partyNo, captainId, guardianId, members[0].Item1, members[1].Item1, members[2].Item1, members[3].Item1, members[4].Item1, members[0].Item3, members[1].Item3, members[2].Item3, members[3].Item3, members[4].Item3, mainIndex), delegate(bool success, ServerWebResponse res)
				{
					if (dlgt != null)
					{
						dlgt(success);
					}
				});
			}
			return false;
		}
	}

	/// <summary>
	/// -1 means the index is not loaded yet; GetSelectPartyIndex then fills it from the saved
	/// value.
	/// </summary>
	public static int SelectedPartyIndex = -1;

	private MultiDatamodel datamodel;

	private MultiFormationView view;

	private MultiBattleInfo.MultiBattleData multiBattleData;

	private MultiFormationConnect connector;

	private FieldMapManager.FieldPosition lastPosition;

	/// <summary>
	/// Per-frame step run by Update. It is set to WaitWindowAnim once the window has moved in, and
	/// cleared when that wait ends.
	/// </summary>
	private Action m_proc;

	private long startTime;

	private long endTime;

	private bool is_warning;

	/// <summary>
	/// Blocks repeated battle-start taps until the sortie callback or the error handler clears it.
	/// </summary>
	private bool battle_start;

	public static int GetSelectPartyIndex()
	{
		if (SelectedPartyIndex < 0)
		{
			SelectedPartyIndex = PvpFormationMain.GetSelectPartyIndex(PvpFormationMain.BATTLE_TYPE.MULTI);
		}
		return SelectedPartyIndex;
	}

	public static void SetSelectPartyIndex(int index)
	{
		SelectedPartyIndex = index;
	}

	private void Awake()
	{
		connector = new MultiFormationConnect();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (m_proc != null)
		{
			m_proc();
		}
	}

	private void OnDestroy()
	{
		// Stops the mana coroutine so it no longer writes to the view.
		StopAllCoroutines();
	}

	public void SetUp(MultiFormationView _view, MultiBattleInfo.MultiBattleData _multiBattleData, GameMultiBattlePartyListResponse resp)
	{
		view = _view;
		multiBattleData = _multiBattleData;
		lastPosition = null;
		// Both arguments are removed after reading, so each is consumed once. datamodel has to
		// arrive here because the mana coroutine started at the end of SetUp reads it.
		if (SceneManager.CurrentScene.args != null)
		{
			if (SceneManager.CurrentScene.args.TryGetValue("LastSelectPosion", out object lastPositionArg))
			{
				lastPosition = (lastPositionArg as FieldMapManager.FieldPosition);
			}
			SceneManager.CurrentScene.args.Remove("LastSelectPosion");
			if (SceneManager.CurrentScene.args.TryGetValue("MultiDatamodel", out object datamodelArg))
			{
				datamodel = (datamodelArg as MultiDatamodel);
			}
			SceneManager.CurrentScene.args.Remove("MultiDatamodel");
		}
		int opponent_player_id = PlayerContext.userID;
		view.Init(1, false, false, opponent_player_id, 0, resp.situation.name, 0L, BackAction, ReturnMyPage, TeamIndexDelegate, false);
		view.SetIconsOutsideWindow();
		view.SetUpRequestAction(RequestPartySetAction, DummyBattleStartOnClick);
		is_warning = view.SetBattleTimer(resp.situation);
		view.SeihaStage = resp.situation.name;
		SSvStageBaseData stageBaseData = DataContext.GetStageBaseData(resp.situation.stage_id);
		if (stageBaseData != null)
		{
			view.SeihaLandform = DataContext.GetFieldTypeName(resp.situation.map);
			view.SeihaBackground = stageBaseData.name;
		}
		view.SetEnemyInfo(resp.enemy_wave);
		// Copies each multi-battle party, field by field, into the arena party shape the view
		// takes.
		List<SSvArenaParty> allyParties = new List<SSvArenaParty>();
		SSvMultiBattleParty[] party_own = resp.party_own;
		foreach (SSvMultiBattleParty multiParty in party_own)
		{
			SSvArenaParty arenaParty = new SSvArenaParty();
			arenaParty.pt_no = multiParty.pt_no;
			arenaParty.leader = multiParty.leader;
			arenaParty.unit = multiParty.unit;
			arenaParty.gunit = multiParty.gunit;
			arenaParty.captain = multiParty.captain;
			allyParties.Add(arenaParty);
		}
		view.SetAllyInfo(allyParties.ToArray(), GetSelectPartyIndex(), TeamIndexDelegate);
		view.UpdateIconStatus();
		// After the window slides in, the icons are moved to their default spots and Update polls
		// WaitWindowAnim until the window and icon animations both stop.
		view.MoveWindowIn(is_reset_pos: false, delegate
		{
			if (view != null)
			{
				view.MoveIconsToDefaultPos();
				m_proc = WaitWindowAnim;
			}
		});
		StartCoroutine("UpdateManaPointTime");
	}

	public void OpenCardDetailExitDialog(Action nextAction)
	{
		// Without a view there is no dialog to confirm, so nextAction runs at once.
		if (view != null)
		{
			view.OpenExitDialog(nextAction);
		}
		else if (nextAction != null)
		{
			nextAction();
		}
	}

	private void WaitWindowAnim()
	{
		if (view != null)
		{
			if (view.IsMoving())
			{
				return;
			}
			if (view.IsIconAnimMoving())
			{
				return;
			}
		}
		view.SetCenterObjActive(is_active: true);
		m_proc = null;
	}

	private void DummyBattleStartOnClick()
	{
		if (!battle_start && !connector.IsConnecting)
		{
			battle_start = true;
			BattleStart();
		}
	}

	private void BattleStart()
	{
		MultiBattleInfo.MultiBattleData _multiData = multiBattleData;
		// Sends the party index held by the view. On success, the first own party and the enemy
		// wave go to BattleDataManager before the scene switch. battle_start is reset whether or
		// not the request succeeded.
		connector.SortieStart(_multiData.enemyType, _multiData.uniqId, _multiData.posX, _multiData.posY, view.SelectPartyIndex, delegate(bool success, GameMultiBattlePlayResponse res)
		{
			if (success)
			{
				BattleDataManager.VsPlay(res.party_own[0], res.enemy_wave, res.situation, _multiData, res.assist);
				SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload, SceneManager.Type.Object, false, 0.1f, true, true, false, true, new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.MULTI), new KeyValuePair<string, object>("LastSelectPosion", lastPosition));
			}
			battle_start = false;
		}, ErrorHandlerResponse);
		// Stores the static index, which TeamIndexDelegate keeps in step with the view's team
		// selection. This runs right after the request is sent, not after its response.
		PvpFormationMain.SaveSelectedPartyIndex(PvpFormationMain.BATTLE_TYPE.MULTI, SelectedPartyIndex);
	}

	/// <summary>
	/// Clears battle_start so the button works again and shows the network error dialog; the result
	/// code is acted on only after that dialog closes.
	/// </summary>
	private bool ErrorHandlerResponse(ServerWebResponse res)
	{
		battle_start = false;
		NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, res.exception, delegate
		{
			ErrorResponse(res);
		});
		return true;
	}

	private void ErrorResponse(ServerWebResponse res)
	{
		if (res != null)
		{
			// Codes 10123 and 10127 leave the player on this screen, 21014 to 21016 go back to the
			// multi scene, and any other code goes to MyPage. A null response does nothing.
			switch (res.res)
			{
			case 10123:
			case 10127:
				break;
			case 21014:
			case 21015:
			case 21016:
				SceneManager.ReturnToScene(SceneManager.SceneList.Multi);
				break;
			default:
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
				break;
			}
		}
	}

	private void BackAction()
	{
		OpenCardDetailExitDialog(delegate
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			// Passes lastPosition back under the same key that SetUp reads.
			if (lastPosition != null)
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object, false, 0.1f, true, true, false, true, new KeyValuePair<string, object>("LastSelectPosion", lastPosition));
			}
			else
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.Multi);
			}
		});
	}

	private void ReturnMyPage()
	{
		OpenCardDetailExitDialog(delegate
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
		});
	}

	private IEnumerator UpdateManaPointTime()
	{
		startTime = datamodel.StartTime;
		endTime = datamodel.MpTimeMax;
		// When startTime equals endTime there is nothing to wait for, so the bar is shown full at
		// once.
		if (startTime != endTime)
		{
			// Points regained per second: missing points, times 1000, divided by
			// mp_time_max, then scaled by 0.001. With 50 missing and 100000 that gives 0.0005.
			float increase = (datamodel.max_mp - datamodel.mp) * 1000 / (float)datamodel.mp_time_max * 0.001f;
			// Bar fraction gained per unit of elapsed time. With 50 of 100 points the bar starts
			// at 0.5, and with the example above it grows by 0.0005 / 100 = 0.000005 per unit.
			float increaseBar = increase / (float)datamodel.max_mp;
			float startBarValue = (float)datamodel.mp / (float)datamodel.max_mp;
			view.MovePointBar = startBarValue;
			// Refreshes once a second. The point text comes from CurrentMp, while the bar is
			// extrapolated from startTime; ManaPointFull runs once endTime is reached.
			while (TimeManager.CurrentTime < endTime)
			{
				long lapseTime = TimeManager.CurrentTime - startTime;
				int current_mp = datamodel.CurrentMp;
				view.MovePoint = $"{current_mp}/{datamodel.max_mp}";
				view.MovePointBar = startBarValue + (float)lapseTime * increaseBar;
				long remainTime = endTime - TimeManager.CurrentTime;
				view.WaitTimeText = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.AUTO_TOP);
				yield return new WaitForSeconds(1f);
			}
			ManaPointFull();
		}
		else
		{
			ManaPointFull();
		}
	}

	private void ManaPointFull()
	{
		int currentMp = datamodel.CurrentMp;
		view.MovePointBar = 1f;
		// Points above max_mp are wrapped in an NGUI yellow color tag, so 120 of 100 shows 120 in
		// yellow.
		view.MovePoint = ((currentMp > datamodel.max_mp) ? $"[ffff00]{currentMp}[-]/{datamodel.max_mp}" : $"{currentMp}/{datamodel.max_mp}");
		view.WaitTimeText = TimeUtil.Time2String(0L, TimeUtil.TIME_TYPE.AUTO_TOP);
	}

	private void RequestPartySetAction(int formation_type, int partyNo, List<PvpFormationCardIcon> party, Action<bool> dlgt)
	{
		// The bool result of the request is discarded; only the success flag reaches dlgt.
		connector.RequestPartySet(formation_type, partyNo, party, delegate(bool success)
		{
			if (dlgt != null)
			{
				dlgt(success);
			}
		});
	}

	private void TeamIndexDelegate(int selectIndex)
	{
		SelectedPartyIndex = selectIndex;
	}
}
