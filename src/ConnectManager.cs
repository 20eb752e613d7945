/*
 * Maps a scene name to the server call that loads that scene's data, sends it through
 * ServerWebRequestFacade and keeps the outcome in static fields that callers poll. Request(scene,
 * ...) turns the name into a SceneList key using SceneManager.sceneDir. During the tutorial it can
 * answer with a canned response; otherwise it dispatches to a per-scene RequestXxx method. Most of
 * those build a request object and pass it to the private Request overload, which clears the
 * shared state, installs success and failure callbacks and stores the in-flight request so Abort
 * can cancel it. Callers wait for IsDone, then read IsSuccess, IsFatalError and Response<T>();
 * being static, the fields hold one outcome at a time.
 */
using static SceneManager;
using System;
using System.Collections.Generic;
using Tutorial;
using UnitTrader;

public class ConnectManager : SingletonBase<ConnectManager>
{
	/// <summary>
	/// Request object returned by the facade. Both callbacks and Abort set it back to null, so a
	/// non-null value means a request started here has not yet finished.
	/// </summary>
	private static ServerWebRequest m_Request;

	private static ServerWebResponse m_Response;

	/// <summary>
	/// Reset to false at the start of every private Request. Set to true only by the success
	/// callback when the response reports IsSuccess, or by the tutorial shortcut.
	/// </summary>
	private static bool m_Success;

	/// <summary>
	/// Copied from the access manager's FatalError in the failure callback; reset to false whenever
	/// a new request starts.
	/// </summary>
	private static bool m_FaitalError;

	public static bool IsDone
	{
		get
		{
			// Reads the SIM access manager's connection state rather than m_Request. It is
			// therefore true whenever that manager is idle, even before anything was requested
			// here.
			return !ServerWebAccessManager.Instance(SERVER_TYPE.SIM).IsConnecting;
		}
	}

	public static bool IsSuccess
	{
		get
		{
			return ConnectManager.m_Success;
		}
	}

	public static bool IsFatalError
	{
		get
		{
			return ConnectManager.m_FaitalError;
		}
	}

	/// <summary>
	/// Uses an as-cast, so it yields null when no response is held or when the held response is of
	/// another type. After a failure, m_Response is null, so this returns null.
	/// </summary>
	public static T Response<T>() where T : ServerWebResponse
	{
		return ConnectManager.m_Response as T;
	}

	/// <summary>
	/// Same as the three-argument overload with no completion callback.
	/// </summary>
	public static bool Request(string scene, Dictionary<string, object> args)
	{
		return ConnectManager.Request(scene, (Action<bool>)null, args);
	}

	public static bool Request(string scene, Action<bool> dlgt, Dictionary<string, object> args)
	{
		// An unknown scene name returns false before any shared field is touched, so IsSuccess and
		// Response<T> still describe the previous request.
		if (!SceneManager.sceneDir.ContainsValue(scene))
		{
			return false;
		}
		SceneList key = SceneList.None;
		// Linear scan for the key whose value equals the name. It does not break on a match, so if
		// two keys share the same name, the one enumerated last wins.
		using (Dictionary<SceneList, string>.Enumerator enumerator = SceneManager.sceneDir.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<SceneList, string> current = enumerator.Current;
				if (scene == current.Value)
				{
					key = current.Key;
				}
			}
		}
		// In the tutorial, a non-null canned response from TutorialFakeConnector is stored and
		// marked successful without any network call. On this path dlgt is not invoked, and
		// m_FaitalError and m_Request keep their previous values. A null canned response falls
		// through to the normal dispatch.
		if (TutorialManager.IsTutorial)
		{
			ServerWebResponse tutorialResponse = TutorialFakeConnector.GetTutorialResponse(key, TutorialManager.SubStep);
			if (tutorialResponse != null)
			{
				ConnectManager.m_Response = tutorialResponse;
				ConnectManager.m_Success = true;
				return true;
			}
		}
		// Some scenes share a handler. GuildCreate, GuildSearch and GuildProfileEdit all send the
		// guild search request. PvpFormation and GuildPvPFormation both use RequestPvPFormation.
		// UnitMenu and UnitReinforcement both send GameUnitTopRequest. Any key not listed returns
		// false without sending a request.
		switch (key)
		{
		case SceneList.MyPage:
			return ConnectManager.RequestMyPage(dlgt, args);
		case SceneList.PresentBox:
			return ConnectManager.RequestPresentBox(dlgt, args);
		case SceneList.MissionSelection:
			return ConnectManager.RequestMissionSelection(dlgt, args);
		case SceneList.PilotMainMenu:
			return ConnectManager.RequestPilotMainMenu(dlgt, args);
		case SceneList.UnitMenu:
			return ConnectManager.RequestUnitMenu(dlgt, args);
		case SceneList.UnitReinforcement:
			return ConnectManager.RequestUnitReinforcement(dlgt, args);
		case SceneList.Synthesization:
			return ConnectManager.RequestManageSynthesization(dlgt, args);
		case SceneList.Trader:
			return ConnectManager.RequestTrader(dlgt, args);
		case SceneList.EvolveMenu:
			return ConnectManager.RequestEvolveMenu(dlgt, args);
		case SceneList.FriendList:
			return ConnectManager.RequestFriend(dlgt, args);
		case SceneList.GashaMenu:
			return ConnectManager.RequestGashaMenu(dlgt, args);
		case SceneList.Goods:
			return ConnectManager.RequestGoodsList(dlgt, args);
		case SceneList.ChipTrader:
			return ConnectManager.RequestChipTrader(dlgt, args);
		case SceneList.PilotChipTrader:
			return ConnectManager.RequestPilotChipTrader(dlgt, args);
		case SceneList.MedalTrader:
			return ConnectManager.RequestMedalTrader(dlgt, args);
		case SceneList.SystemOptions:
			return ConnectManager.RequestSystemOptions(dlgt, args);
		case SceneList.ScenarioSelection:
			return ConnectManager.RequestScenarioSelection(dlgt, args);
		case SceneList.PvPMainMenu:
			return ConnectManager.RequestPvPMainMenu(dlgt, args);
		case SceneList.PvpFormation:
			return ConnectManager.RequestPvPFormation(dlgt, args);
		case SceneList.UnitTrader:
			return ConnectManager.RequestUnitTrader(dlgt, args);
		case SceneList.LoginBonus:
			return ConnectManager.RequestLoginBonus(dlgt, args);
		case SceneList.CardCollections:
			return ConnectManager.RequestCardCollections(dlgt, args);
		case SceneList.UnitQuest:
			return ConnectManager.RequestUnitQuest(dlgt, args);
		case SceneList.Multi:
			return ConnectManager.RequestMultiTop(dlgt, args);
		case SceneList.MultiLobby:
			return ConnectManager.RequestMultiLobbyTop(dlgt, args);
		case SceneList.MultiFormaion:
			return ConnectManager.RequestMultiUnitFormation(dlgt, args);
		case SceneList.GuildIntro:
			return ConnectManager.RequestGuildIntro(dlgt, args);
		case SceneList.GuildCreate:
			return ConnectManager.RequestGuildCreateSearch(dlgt, args);
		case SceneList.GuildSearch:
			return ConnectManager.RequestGuildCreateSearch(dlgt, args);
		case SceneList.GuildMenu:
			return ConnectManager.RequestGuildTop(dlgt, args);
		case SceneList.GuildProfileEdit:
			return ConnectManager.RequestGuildCreateSearch(dlgt, args);
		case SceneList.GuildPvPFormation:
			return ConnectManager.RequestPvPFormation(dlgt, args);
		default:
			return false;
		}
	}

	/// <summary>
	/// Does nothing when no request is pending. It cancels through the facade and clears m_Request,
	/// but leaves m_Success, m_FaitalError and m_Response as they were.
	/// </summary>
	public static void Abort()
	{
		if (ConnectManager.m_Request != null)
		{
			ServerWebRequestFacade.Abort(ConnectManager.m_Request);
			ConnectManager.m_Request = null;
		}
	}

	/// <summary>
	/// Wraps the caller's callback. On success, m_Response is already set before the wrapper runs,
	/// so a GameHomeResponse there updates the server clock and the local push schedule from its
	/// user data. The caller's dlgt is then called in both the success and failure cases.
	/// </summary>
	public static bool RequestMyPage(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameHomeRequest.Create(), delegate(bool success)
		{
			if (success)
			{
				GameHomeResponse gameHomeResponse = ConnectManager.m_Response as GameHomeResponse;
				if (gameHomeResponse != null)
				{
					TimeManager.ServerTime = gameHomeResponse.server_tm;
					LocalPushManager.Home(gameHomeResponse.user);
				}
			}
			if (dlgt != null)
			{
				dlgt(success);
			}
		});
	}

	/// <summary>
	/// Ignores dlgt and args and returns whatever UserInfo.UpdateCardList reports. The shared
	/// success and response fields are not reset on this path.
	/// </summary>
	public static bool RequestFriend(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return UserInfo.Inst.UpdateCardList(null);
	}

	public static bool RequestPresentBox(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GamePresentListRequest.Create(), dlgt);
	}

	/// <summary>
	/// Scene dispatch passes only two arguments, so it always uses quest tab 1 and t_id 0. Other
	/// callers can pass these values directly.
	/// </summary>
	public static bool RequestMissionSelection(Action<bool> dlgt, Dictionary<string, object> args, int questTabType = 1, int t_id = 0)
	{
		return ConnectManager.Request(GameQuestListRequest.Create(questTabType, t_id), dlgt);
	}

	public static bool RequestPilotMainMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GamePilotChipMainRequest.Create(), dlgt);
	}

	public static bool RequestUnitMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameUnitTopRequest.Create(), dlgt);
	}

	public static bool RequestCardCollections(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameUserCardAlbumRequest.Create(), dlgt);
	}

	public static bool RequestUnitReinforcement(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameUnitTopRequest.Create(), dlgt);
	}

	public static bool RequestTrader(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// Passes TraderMain's handler as the non-fatal error handler; the fatal handler stays
		// null.
		return ConnectManager.Request(GameTraderForShipRequest.Create(), dlgt, TraderMain.ErrorHandler_RequestTraderForShip);
	}

	public static bool RequestManageSynthesization(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameCardCombineTopRequest.Create(), dlgt);
	}

	public static bool RequestManageEvolution(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameCardCombineEvolveTopRequest.Create(), dlgt);
	}

	public static bool RequestGashaMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// GashaMenu and EvolveMenu both refresh the consume list through UserInfo and ignore dlgt.
		return UserInfo.Inst.UpdateConsumeList(null);
	}

	public static bool RequestGoodsList(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameShopSelectRequest.Create(), dlgt, null, null);
	}

	public static bool RequestChipTrader(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameRingRequest.Create(), dlgt, null, null);
	}

	public static bool RequestPilotChipTrader(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GamePilotChipRequest.Create(), dlgt);
	}

	public static bool RequestMedalTrader(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameArenaMedalRequest.Create(), dlgt);
	}

	public static bool RequestScenarioSelection(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameMenuAlbumSenarioRequest.Create(), dlgt);
	}

	public static bool RequestSystemOptions(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameOptionGetRequest.Create(SaveContext.loginAccount), dlgt);
	}

	public static bool RequestEvolveMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return UserInfo.Inst.UpdateConsumeList(null);
	}

	public static bool RequestPvPMainMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameArenaTopRequest.Create(), dlgt);
	}

	public static bool RequestGuildPvPMainMenu(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameArenaTopRequest.Create(), dlgt);
	}

	public static bool RequestDominationQuest(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// Defaults to NORMAL. TryGetValue is called on args directly, so args must not be null
		// here. A battle_mode entry is unboxed to BATTLE_MODE, so it must hold that enum. Any
		// value other than NORMAL selects the arena variant of the list request.
		DominationDatamodel.BATTLE_MODE bATTLE_MODE = DominationDatamodel.BATTLE_MODE.NORMAL;
		object obj;
		if (args.TryGetValue("battle_mode", out obj))
		{
			bATTLE_MODE = (DominationDatamodel.BATTLE_MODE)obj;
		}
		if (bATTLE_MODE == DominationDatamodel.BATTLE_MODE.NORMAL)
		{
			return ConnectManager.Request(GameQuestSeihaListRequest.Create(), dlgt);
		}
		return ConnectManager.Request(GameQuestArenaSeihaListRequest.Create(), dlgt);
	}

	/// <summary>
	/// Branches on the "type" entry. Type 1 requires battle_type and picks a request by battle
	/// type. Type 2 sends a plain arena party list. Type 3 requires battle_type and log_id and
	/// fetches a battle log. Type 4 sends a guild arena party list. "type" and "user_id" must both
	/// be present. Example: type=1, user_id=5, battle_type=QUEST_VS, quest_id=7 with the default
	/// partyId sends GameUserPartyVsListRequest.Create(7, -1).
	/// </summary>
	public static bool RequestPvPFormation(Action<bool> dlgt, Dictionary<string, object> args, int partyId = -1)
	{
		object obj;
		if (args.TryGetValue("type", out obj))
		{
			// These are unboxing casts, so "type" and "user_id" must be stored as boxed int;
			// another numeric type throws InvalidCastException.
			int num = (int)obj;
			int user_id = -1;
			obj = null;
			if (args.TryGetValue("user_id", out obj))
			{
				user_id = (int)obj;
				if (num == 1)
				{
					obj = null;
					if (args.TryGetValue("battle_type", out obj))
					{
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.SEIHA_VS)
						{
							return ConnectManager.Request(GameArenaPartyListArenaSeihaRequest.Create(user_id), dlgt);
						}
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.ARENA_RIVAL)
						{
							return ConnectManager.Request(GameArenaPartyListRivalRequest.Create(user_id), dlgt);
						}
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.MULTI)
						{
							// MULTI passes -1 for all four arguments instead of reading anything
							// from args.
							return ConnectManager.Request(GameMultiBattlePartyListRequest.Create(-1, -1L, -1, -1), dlgt);
						}
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER)
						{
							return ConnectManager.Request(GameGuildArenaPartyListRequest.Create(num, user_id), dlgt);
						}
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.QUEST_VS)
						{
							int quest_id = 0;
							obj = null;
							if (args.TryGetValue("quest_id", out obj))
							{
								quest_id = (int)obj;
							}
							return ConnectManager.Request(GameUserPartyVsListRequest.Create(quest_id, partyId), dlgt);
						}
						// Any battle type not matched above falls back to the generic arena party
						// list. enemy_type comes from args when present, otherwise 0.
						int enemy_type = 0;
						if (args.TryGetValue("enemy_type", out obj))
						{
							enemy_type = (int)obj;
						}
						return ConnectManager.Request(GameArenaPartyListRequest.Create(num, user_id, enemy_type), dlgt);
					}
				}
				else if (num == 2)
				{
					return ConnectManager.Request(GameArenaPartyListRequest.Create(num, user_id, 0), dlgt);
				}
				else if (num == 3)
				{
					if (args.TryGetValue("battle_type", out obj))
					{
						if ((PvpFormationMain.BATTLE_TYPE)obj == PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER)
						{
							if (args.TryGetValue("log_id", out obj))
							{
								// log_id is unboxed as long, unlike the int ids above, so callers
								// must store it as a long.
								long log_id2 = (long)obj;
								return ConnectManager.Request(GameGuildArenaDetailLogRequest.Create(log_id2, 2), dlgt);
							}
						}
						else if (args.TryGetValue("log_id", out obj))
						{
							long log_id3 = (long)obj;
							return ConnectManager.Request(GameArenaDetailLogRequest.Create(log_id3, 2), dlgt);
						}
					}
				}
				else if (num == 4)
				{
					return ConnectManager.Request(GameGuildArenaPartyListRequest.Create(num, user_id), dlgt);
				}
			}
		}
		// Reached whenever no branch sent a request, for example a missing key or a type outside 1
		// to 4. It still returns true, while IsSuccess and Response keep the previous request's
		// values.
		return true;
	}

	public static bool RequestUnitTrader(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// The request is chosen from the static UnitTraderMain.Mode rather than from args.
		if (UnitTraderMain.Mode == TraderMode.SP)
		{
			return ConnectManager.Request(GameChipChangeSpecialUnitLineupRequest.Create(), dlgt);
		}
		return ConnectManager.Request(GameTicketAwakeUnitLineupRequest.Create(), dlgt);
	}

	public static bool RequestLoginBonus(Action<bool> dlgt, Dictionary<string, object> args)
	{
		object obj = null;
		bool flag = false;
		// Tolerates null args. Only menu mode sends the stamp list request; otherwise it returns
		// true with nothing sent.
		if (args != null && args.TryGetValue("is_menu_mode", out obj))
		{
			flag = (bool)obj;
		}
		if (flag)
		{
			return ConnectManager.Request(GameLoginStampListRequest.Create(), dlgt);
		}
		return true;
	}

	public static bool RequestUserCardAlbum(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameUserCardAlbumRequest.Create(), dlgt);
	}

	public static bool RequestUnitQuest(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameQuestUnitAlbumRequest.Create(), dlgt);
	}

	public static bool RequestMultiTop(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// Custom error handler that shows the network exception dialog. When that dialog closes
		// and the response code is 21012, it returns to MyPage; the handler itself returns true.
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler = delegate(ServerWebResponse response)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, response.exception, delegate
			{
				if (response != null && response.res == 21012)
				{
					SceneManager.ReturnToScene(SceneList.MyPage);
				}
			}, null);
			return true;
		};
		return ConnectManager.Request(GameMultiFieldRequest.Create(), dlgt, errmsgHandler);
	}

	public static bool RequestMultiLobbyTop(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameMultiTopRequest.Create(), dlgt, null, null);
	}

	public static bool RequestMultiUnitFormation(Action<bool> dlgt, Dictionary<string, object> args)
	{
		object value = null;
		// A request is sent only when args holds "MultiBattleData". The enemy type, unique id and
		// position from that entry become the party list parameters; without the entry the method
		// returns false.
		if (args.TryGetValue("MultiBattleData", out value))
		{
			MultiBattleInfo.MultiBattleData multiBattleData = value as MultiBattleInfo.MultiBattleData;
			return ConnectManager.Request(GameMultiBattlePartyListRequest.Create(multiBattleData.enemyType, multiBattleData.uniqId, multiBattleData.posX, multiBattleData.posY), dlgt, null, null);
		}
		return false;
	}

	public static bool RequestGuildIntro(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameGuildGetRequest.Create(), dlgt, null, null);
	}

	public static bool RequestGuildCreateSearch(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameGuildSearchRequest.Create(), dlgt, null, null);
	}

	public static bool RequestGuildCreate(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// These initial values are overwritten before any request is sent. The request goes out
		// only when "guild_create_param" holds a GuildCreateParam; otherwise the method returns
		// false.
		string name = string.Empty;
		int title = 0;
		int condition = 0;
		int policy = 0;
		int approve = 1;
		int chat_limit = 0;
		string comment = string.Empty;
		object value;
		if (args != null && args.TryGetValue("guild_create_param", out value))
		{
			GuildCreateMain.GuildCreateParam guildCreateParam = value as GuildCreateMain.GuildCreateParam;
			if (guildCreateParam != null)
			{
				name = guildCreateParam.name;
				title = guildCreateParam.title;
				condition = guildCreateParam.condition;
				policy = guildCreateParam.policy;
				approve = guildCreateParam.approve;
				chat_limit = guildCreateParam.chat_limit;
				comment = guildCreateParam.comment;
				return ConnectManager.Request(GameGuildCreateRequest.Create(name, title, condition, policy, approve, chat_limit, comment), dlgt, null, null);
			}
		}
		return false;
	}

	public static bool RequestGuildSearchResult(Action<bool> dlgt, Dictionary<string, object> args)
	{
		string name = string.Empty;
		int title = 0;
		int condition = 0;
		int policy = 0;
		int approve = 1;
		int chat_limit = 0;
		int start = 0;
		// A request is sent only when "guild_search_param" holds a GuildSearchParam, and then
		// every value comes from that object, including the start/end range and rec_sch. Otherwise
		// it returns false.
		int end = 50;
		int rec_sch = 1;
		object value;
		if (args != null && args.TryGetValue("guild_search_param", out value))
		{
			GuildSearchMain.GuildSearchParam guildSearchParam = value as GuildSearchMain.GuildSearchParam;
			if (guildSearchParam != null)
			{
				name = guildSearchParam.name;
				title = guildSearchParam.title;
				condition = guildSearchParam.condition;
				policy = guildSearchParam.policy;
				approve = guildSearchParam.approve;
				chat_limit = guildSearchParam.chat_limit;
				start = guildSearchParam.start;
				end = guildSearchParam.end;
				rec_sch = guildSearchParam.rec_sch;
				return ConnectManager.Request(GameGuildSearchResultRequest.Create(name, title, condition, policy, approve, chat_limit, start, end, rec_sch), dlgt, null, null);
			}
		}
		return false;
	}

	public static bool RequestGuildJoin(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// Unlike the create and search methods, missing args or a missing "guild_id" still sends
		// the request, with guild_id 0. The follow, unfollow, join-list, member-list and guild-top
		// methods behave the same way.
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildJoinRequestRequest.Create(guild_id), dlgt, null, null);
	}

	public static bool RequestGuildFollow(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildFollowRequest.Create(guild_id), dlgt, null, null);
	}

	public static bool RequestGuildUnfollow(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildUnfollowRequest.Create(guild_id), dlgt, null, null);
	}

	public static bool RequestGameGuildSetProfile(Action<bool> dlgt, Dictionary<string, object> args)
	{
		string name = string.Empty;
		int title = 0;
		string comment = string.Empty;
		int condition = 0;
		int policy = 0;
		int approve = 1;
		int chat_limit = 0;
		object value;
		if (args != null && args.TryGetValue("guild_profile_edit_param", out value))
		{
			GuildProfileEditMain.GuildProfileEditParam guildProfileEditParam = value as GuildProfileEditMain.GuildProfileEditParam;
			if (guildProfileEditParam != null)
			{
				// The name is always sent as an empty string. All other profile fields are copied
				// from the edit param, and nothing is sent when that param is absent or of another
				// type.
				name = string.Empty;
				title = guildProfileEditParam.title;
				comment = guildProfileEditParam.comment;
				condition = guildProfileEditParam.condition;
				policy = guildProfileEditParam.policy;
				approve = guildProfileEditParam.approve;
				chat_limit = guildProfileEditParam.chat_limit;
				return ConnectManager.Request(GameGuildSetProfileRequest.Create(name, title, condition, policy, approve, chat_limit, comment), dlgt, null, null);
			}
		}
		return false;
	}

	public static bool RequestGuildGetJoinRequestList(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildGetJoinRequestListRequest.Create(guild_id), dlgt, null, null);
	}

	public static bool RequestGuildGetMemberProfileList(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildGetMemberProfileListRequest.Create(guild_id), dlgt, null, null);
	}

	public static bool RequestGuildJoinRequestAccept(Action<bool> dlgt, Dictionary<string, object> args)
	{
		// The target comes from the "user_id" key; accept, reject and fire all send 0 when it is
		// missing.
		int target_user_id = 0;
		object value;
		if (args != null && args.TryGetValue("user_id", out value))
		{
			target_user_id = (int)value;
		}
		return ConnectManager.Request(GameGuildJoinRequestAcceptRequest.Create(target_user_id), dlgt, null, null);
	}

	public static bool RequestGuildJoinRequestReject(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int target_user_id = 0;
		object value;
		if (args != null && args.TryGetValue("user_id", out value))
		{
			target_user_id = (int)value;
		}
		return ConnectManager.Request(GameGuildJoinRequestRejectRequest.Create(target_user_id), dlgt, null, null);
	}

	public static bool RequestGuildFired(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int target_user_id = 0;
		object value;
		if (args != null && args.TryGetValue("user_id", out value))
		{
			target_user_id = (int)value;
		}
		return ConnectManager.Request(GameGuildFiredRequest.Create(target_user_id), dlgt, null, null);
	}

	public static bool RequestGuildLeave(Action<bool> dlgt, Dictionary<string, object> args)
	{
		return ConnectManager.Request(GameGuildLeaveRequest.Create(), dlgt, null, null);
	}

	public static bool RequestGuildChangeAuthority(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int target_user_id = 0;
		int authority = 0;
		// Both keys are optional and default to 0 independently, so a call with only "user_id"
		// sends authority 0.
		if (args != null)
		{
			object value;
			if (args.TryGetValue("user_id", out value))
			{
				target_user_id = (int)value;
			}
			if (args.TryGetValue("authority", out value))
			{
				authority = (int)value;
			}
		}
		return ConnectManager.Request(GameGuildChangeAuthorityRequest.Create(target_user_id, authority), dlgt, null, null);
	}

	public static bool RequestGuildTop(Action<bool> dlgt, Dictionary<string, object> args)
	{
		int guild_id = 0;
		object value;
		if (args != null && args.TryGetValue("guild_id", out value))
		{
			guild_id = (int)value;
		}
		return ConnectManager.Request(GameGuildRequest.Create(guild_id), dlgt, null, null);
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
	}

	/// <summary>
	/// Common sender used by the per-scene methods. It first clears the success flag, the fatal
	/// flag and the response, so a stale result never survives a new request. It returns true once
	/// the request is handed to the facade; the outcome arrives only through the callbacks. The two
	/// handlers are passed through unchanged.
	/// </summary>
	private static bool Request(ServerWebRequestFunctions req, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal = null)
	{
		ConnectManager.m_Success = false;
		ConnectManager.m_FaitalError = false;
		ConnectManager.m_Response = null;
		ServerResponseDelegate success = delegate(SERVER_TYPE serverType)
		{
			ServerWebAccessManager serverWebAccessManager = ServerWebAccessManager.Instance(serverType);
			ServerWebResponse responseData = serverWebAccessManager.GetResponseData();
			// When the access manager reports success but its response is null or not IsSuccess,
			// neither flag is changed and dlgt is not called. m_Request is still cleared.
			if (responseData != null && responseData.IsSuccess())
			{
				ConnectManager.m_Success = true;
				ConnectManager.m_Response = responseData;
				if (dlgt != null)
				{
					dlgt(true);
				}
			}
			ConnectManager.m_Request = null;
		};
		ServerResponseDelegate failure = delegate(SERVER_TYPE serverType)
		{
			ServerWebAccessManager serverWebAccessManager = ServerWebAccessManager.Instance(serverType);
			serverWebAccessManager.GetResponseData();
			ConnectManager.m_Success = false;
			// Only the failure path records the fatal flag; m_Response is cleared so Response<T>
			// returns null.
			ConnectManager.m_FaitalError = serverWebAccessManager.FatalError;
			ConnectManager.m_Response = null;
			if (dlgt != null)
			{
				dlgt(false);
			}
			ConnectManager.m_Request = null;
		};
		// The facade's returned request is kept so Abort can cancel it while it is still pending.
		ConnectManager.m_Request = ServerWebRequestFacade.Request(success, failure, req, errmsgHandler, errmsgHandlerFatal);
		return true;
	}
}
