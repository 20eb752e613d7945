/*
 * Sends the arena, multi battle and guild arena formation and battle start requests through the
 * inherited Request call, and keeps the latest typed response of each kind in a public property.
 * Each Request method gives Request a private callback. That callback stores the response only
 * when success is true and the cast to the expected type works, then calls the caller's delegate
 * once and clears it. Formation list and set requests share one pending delegate slot and the
 * match, revenge, rival and guild match requests share the other. The seiha and challenge battle
 * requests keep their delegate in a closure instead, so they use neither slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// コネクタ基底クラス継承先:PVP
// 親に対し通信成否(bool型)を返し、通信結果レスポンス(ServerWebResponse派生型)を保持する

public class PvPPartyConnector : ConnectBase
{
	/// <summary>
	/// Pending caller delegate for the formation list and set requests. It is stored only after
	/// Request returns true and is cleared after one call, so only one outstanding request of this
	/// group is tracked at a time, and a newer request replaces the delegate of an older one that
	/// is still pending.
	/// </summary>
	private Action<bool> dlgtCallback = null;
	/// <summary>
	/// Pending delegate for the match, revenge, rival and guild match requests. It is kept apart
	/// from dlgtCallback, so a battle start request and a formation request can be pending together
	/// without replacing each other's delegate.
	/// </summary>
	private Action<bool> dlgtCallbackPlay = null;

	//-----------------------------
	//通信アクセス結果レスポンス取得

	//編成リスト(自分)
	public GameArenaPartyListResponse ResponseParty { get; private set; }
	//編成リスト(ライバル表示)
	public GameArenaPartyListRivalResponse ResponsePartyRival { get; private set; }
	//編成設定
	public GameArenaPartySetResponse ResponsePartySet { get; private set; }
	//マッチプレイ
	public GameArenaMatchPlayResponse ResponseMatchPlay { get; private set; }
	//リベンジプレイ
	public GameArenaRevengePlayResponse ResponseRevengePlay { get; private set; }
	//ライバルプレイ
	public GameArenaRivalPlayResponse ResponseRivalPlay { get; private set; }
	//制覇プレイ
	public GameQuestArenaSeihaPlayResponse ResponseSeihaPlay { get; private set; }
	//チャレンジバトル
	public GameQuestVsPlayResponse ResponseQuestPlay { get; private set; }
	//編成リスト(自分)
	public GameMultiBattlePartyListResponse ResponseMultiParty { get; private set; }
	//編成設定
	public GameMultiBattlePartySetResponse ResponseMultiPartySet { get; private set; }
	//編成リスト(自分)
	public GameGuildArenaPartyListResponse ResponseGuildParty { get; private set; }
	//マッチプレイ
	public GameGuildArenaMatchPlayResponse ResponseGuildMatchPlay { get; private set; }
	//-----------------------------

	// 編成リスト(自分)リクエスト
	public bool RequestGameArenaParty(Action<bool> dlgt, int type, int user_id, int enemy_user_type)
	{
		bool bRet = Request(GameArenaPartyListRequest.Create(type, user_id, enemy_user_type), callbackParty, true);
		// When Request returns false, no delegate is stored and the caller is never called back,
		// so the caller has to act on the false return itself.
		if (bRet)
		{
			dlgtCallback = dlgt;
		}
		return bRet;
	}
	// 編成リスト(自分)コールバック
	private void callbackParty(bool success, ServerWebResponse response)
	{
		if (success)
		{
			// A failed cast gives null. In that case ResponseParty keeps its previous value, yet
			// the delegate below still receives true, so the caller cannot tell that the stored
			// response was not replaced.
			var res = response as GameArenaPartyListResponse;
			if(res != null)
				ResponseParty = res;
		}

		// Clearing after the call means a later response, with no new request of this group, does
		// not call the old caller a second time.
		if (dlgtCallback != null)
		{
			dlgtCallback(success);
			dlgtCallback = null;
		}
	}

	// 編成リスト(ライバル表示)リクエスト
	public bool RequestGameArenaPartyRival(Action<bool> dlgt, int team_id)
	{
		bool bRet = Request(GameArenaPartyListRivalRequest.Create(team_id), callbackPartyRival, true);
		if (bRet)
		{
			dlgtCallback = dlgt;
		}
		return bRet;
	}
	// 編成リスト(ライバル表示)コールバック
	private void callbackPartyRival(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GameArenaPartyListRivalResponse;
			if(res != null)
				ResponsePartyRival = res;
		}

		if (dlgtCallback != null)
		{
			dlgtCallback(success);
			dlgtCallback = null;
		}
	}

	// 編成設定リクエスト
	public bool RequestGameArenaPartySet(Action<bool> dlgt, int formation_type, int partyNo, List<PvpFormationCardIcon> party, PvpFormationCardIcon guardian, PvpFormationCardIcon ship, PvpFormationMain.BATTLE_TYPE battle_type)
	{
		// main_id and sub_id stay 0 when the guardian or ship icon has no main card, and
		// captain_idx stays 0 when no packed unit is marked as leader.
		long main_id = 0;
		long sub_id = 0;
		int captain_idx = 0;
		if (party != null)
		{
			// Each entry holds a unit's main card id, its sub card id and its slot index in party.
			// Only the main ids (Item1) and slot indices (Item3) go into the request.
			List<Tuple<long, long, int>> setUnitList = new List<Tuple<long, long, int>>();
			long main_unit_id = 0;
			long sub_unit_id = 0;
			for (int i = 0; i < party.Count; i++)
			{
				main_unit_id = 0;
				sub_unit_id = 0;
				// Null icons, icons without a main card and main ids of 0 or less are skipped, but
				// i still advances, so the sent slot indices keep the units' original positions in
				// party.
				if (party[i] != null && party[i].m_main_card != null)
				{
					main_unit_id = party[i].m_main_card.uniq_id;
					if (main_unit_id > 0)
					{
						// If several icons are leaders, the last leader reached sets captain_idx.
						if (party[i].IsLeader == true)
						{
							captain_idx = i;
						}
                        if (party[i].m_sub_card != null)
                        {
                            sub_unit_id = party[i].m_sub_card.uniq_id;
                        }

						// At most five units are packed, and the loop stops when a sixth valid
						// unit is found.
						if (setUnitList.Count < 5)
						{
							setUnitList.Add(new Tuple<long, long, int>(main_unit_id, sub_unit_id, i));
						}
						else
						{
							break;
						}
					}
				}
			}
			// Pads the list to exactly five entries with zeros, so the fixed indexes 0 to 4 below
			// always exist. Example: valid cards at slots 0, 2 and 3 with ids a, c and d give main
			// ids (a, c, d, 0, 0) and slot indices (0, 2, 3, 0, 0).
			for (int i = setUnitList.Count; i < 5; i++)
			{
				setUnitList.Add(new Tuple<long, long, int>(0, 0, 0));
			}
			if (guardian != null && guardian.m_main_card != null)
			{
				main_id = guardian.m_main_card.uniq_id;
			}
            if (ship != null && ship.m_main_card != null)
            {
                sub_id = ship.m_main_card.uniq_id;
            }

            // SEIHA_VS and QUEST_VS formations go to GameUnitPartyVsSetRequest, which takes the
            // ship id before the guardian id and has its own callback. Every other battle type
            // uses the arena request, which takes formation_type and puts the ship id last.
            bool bRet = (battle_type != PvpFormationMain.BATTLE_TYPE.SEIHA_VS && battle_type != PvpFormationMain.BATTLE_TYPE.QUEST_VS) ? 
				Request(GameArenaPartySetRequest.Create(formation_type, partyNo, main_id, setUnitList[0].Item1, setUnitList[1].Item1, setUnitList[2].Item1, setUnitList[3].Item1, setUnitList[4].Item1, setUnitList[0].Item3, setUnitList[1].Item3, setUnitList[2].Item3, setUnitList[3].Item3, setUnitList[4].Item3, captain_idx, sub_id), callbackPartySet, true) :
				Request(GameUnitPartyVsSetRequest.Create(partyNo, sub_id, main_id, setUnitList[0].Item1, setUnitList[1].Item1, setUnitList[2].Item1, setUnitList[3].Item1, setUnitList[4].Item1, setUnitList[0].Item3, setUnitList[1].Item3, setUnitList[2].Item3, setUnitList[3].Item3, setUnitList[4].Item3, captain_idx),
				callbackPartyVsSet, true);
			if (bRet)
			{
				dlgtCallback = dlgt;
			}
			return bRet;
		}
		// A null party sends nothing and leaves dlgtCallback as it was.
		return false;
	}
	// 編成設定コールバック
	private void callbackPartySet(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var res = response as GameArenaPartySetResponse;
            if (res != null)
            {
                ResponsePartySet = res;
            }
        }

        if (dlgtCallback != null)
        {
            dlgtCallback(success);
            dlgtCallback = null;
        }
    }
	// 編成設定コールバック
	private void callbackPartyVsSet(bool success, ServerWebResponse response)
	{
		// Vs formation responses are not stored, so ResponsePartySet only ever holds the response
		// of an arena formation set.
		if (dlgtCallback != null)
		{
			dlgtCallback(success);
			dlgtCallback = null;
		}
	}

    // マッチプレイリクエスト
    public bool RequestMatchPlay(Action<bool> dlgt, int user_id, int enemy_user_type, int btl_party_idx, ServerWebAccessManager.ErrorMessageHandler errHandler)
    {
        // The play requests pass the caller's errHandler on to Request, while the list and set
        // requests give it none.
        bool bRet = Request(GameArenaMatchPlayRequest.Create(user_id, enemy_user_type, btl_party_idx), callbackMatchPlay, true, errHandler);
        if (bRet)
        {
            dlgtCallbackPlay = dlgt;
        }
        return bRet;
    }
    // マッチプレイコールバック
    private void callbackMatchPlay(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var res = response as GameArenaMatchPlayResponse;
            if (res != null)
            {
                ResponseMatchPlay = res;
            }
        }

        if (dlgtCallbackPlay != null)
        {
            dlgtCallbackPlay(success);
            dlgtCallbackPlay = null;
        }
    }

    // リベンジプレイリクエスト
    public bool RequestRevengePlay(Action<bool> dlgt, long log_id, int btl_party_idx, ServerWebAccessManager.ErrorMessageHandler errHandler)
    {
        bool bRet = Request(GameArenaRevengePlayRequest.Create(log_id, btl_party_idx), callbackRevengePlay, true, errHandler);
        if (bRet)
        {
            dlgtCallbackPlay = dlgt;
        }
        return bRet;
    }
    // リベンジプレイコールバック
    private void callbackRevengePlay(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var res = response as GameArenaRevengePlayResponse;
            if (res != null)
            {
                ResponseRevengePlay = res;
            }
        }

        if (dlgtCallbackPlay != null)
        {
            dlgtCallbackPlay(success);
            dlgtCallbackPlay = null;
        }
    }
    // ライバルプレイリクエスト
    public bool RequestRivalPlay(Action<bool> dlgt, int enemy_team_id, int btl_party_idx, ServerWebAccessManager.ErrorMessageHandler errHandler)
    {
        bool bRet = Request(GameArenaRivalPlayRequest.Create(enemy_team_id, btl_party_idx), callbackRivalPlay, true, errHandler);
        if (bRet)
        {
            dlgtCallbackPlay = dlgt;
        }
        return bRet;
    }
    // ライバルプレイコールバック
    private void callbackRivalPlay(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var res = response as GameArenaRivalPlayResponse;
            if (res != null)
            {
                ResponseRivalPlay = res;
            }
        }

        if (dlgtCallbackPlay != null)
        {
            dlgtCallbackPlay(success);
            dlgtCallbackPlay = null;
        }
    }
    // 制覇プレイリクエスト
    public bool RequestSeihaPlay(int quest_id, int party, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errHandler)
    {
        // The callback is a closure over dlgt rather than a slot, so overlapping seiha requests
        // each reach their own delegate. dlgt runs only when success is true, so after a failure
        // it is never called.
        bool bRet = Request(GameQuestArenaSeihaPlayRequest.Create(quest_id, party),
            (success, response) => {
            if (success)
            {
                var res = response as GameQuestArenaSeihaPlayResponse;
                if (res != null)
                {
                    ResponseSeihaPlay = res;
                }
                dlgt(success);
            }
            }, true, errHandler);
        return bRet;
    }
    // チャレンジバトルリクエスト
    public bool RequestQuestPlay(int quest_id, int helper_id, int party, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errHandler)
    {
        // Same closure pattern as RequestSeihaPlay. dlgt is called without a null check once the
        // request succeeds, so it has to be non-null.
        bool bRet = Request(GameQuestVsPlayRequest.Create(quest_id, helper_id, party),
            (success, response) => {
                if (success)
                {
                    var res = response as GameQuestVsPlayResponse;
                    if (res != null)
                    {
                        ResponseQuestPlay = res;
                    }
                    dlgt(success);
                }
            }, true, errHandler);
        return bRet;
    }



    // 編成リスト(自分)リクエスト
    public bool RequestGameMultiParty(Action<bool> dlgt, int type, int user_id)
	{
		// The last two list arguments are fixed at 0 for multi battle. The request shares
		// dlgtCallback with the arena formation requests.
		bool bRet = Request(GameMultiBattlePartyListRequest.Create(type, user_id, 0, 0), callbackMultiParty, true);
		if (bRet)
		{
			dlgtCallback = dlgt;
		}
		return bRet;
	}
    // 編成リスト(自分)コールバック
    private void callbackMultiParty(bool success, ServerWebResponse response) 
    {
        if (success)
        {
            var res = response as GameMultiBattlePartyListResponse;
            if (res != null)
                ResponseMultiParty = res;
        }

        if (dlgtCallback != null)
        {
            dlgtCallback(success);
            dlgtCallback = null;
        }
    }

	// 編成設定リクエスト
	public bool RequestGameMultiPartySet(Action<bool> dlgt, int formation_type, int partyNo, List<PvpFormationCardIcon> party, PvpFormationCardIcon guardian)
	{
        // Packs units the same way as RequestGameArenaPartySet, but sends no ship id and takes its
        // captain value from PvpFormationMain.
        long main_id = 0;
        int captain_idx = 0;
        if (party != null)
        {
            List<Tuple<long, long, int>> setUnitList = new List<Tuple<long, long, int>>();
            long main_unit_id = 0;
            long sub_unit_id = 0;
            for (int i = 0; i < party.Count; i++)
            {
                main_unit_id = 0;
                sub_unit_id = 0;
                if (party[i] != null && party[i].m_main_card != null)
                {
                    main_unit_id = party[i].m_main_card.uniq_id;
                    if (main_unit_id > 0)
                    {
						if (party[i].IsLeader == true)
						{
							captain_idx = i;
						}
                        if (party[i].m_sub_card != null)
                        {
                            sub_unit_id = party[i].m_sub_card.uniq_id;
                        }

						if (setUnitList.Count < 5)
						{
							setUnitList.Add(new Tuple<long, long, int>(main_unit_id, sub_unit_id, i));
						}
						else
						{
							break;
						}
					}
                }
            }
            for (int i = setUnitList.Count; i < 5; i++)
            {
                setUnitList.Add(new Tuple<long, long, int>(0, 0, 0));
            }
            if (guardian != null && guardian.m_main_card != null)
            {
                // The guardian icon only gates this step. The id is read from the last element of
                // party, so that element needs a non-null main card whenever guardian has one.
                main_id = party[party.Count - 1].m_main_card.uniq_id;
            }

            // The second argument is looked up by partyNo in DicMultiCaptain on the
            // PvpFormationMain singleton, so an entry for partyNo has to be there before this
            // call. captain_idx is sent as well.
            bool bRet = Request(GameMultiBattlePartySetRequest.Create(partyNo, SingletonBase<PvpFormationMain>.Instance.DicMultiCaptain[partyNo], main_id, setUnitList[0].Item1, setUnitList[1].Item1, setUnitList[2].Item1, setUnitList[3].Item1, setUnitList[4].Item1, setUnitList[0].Item3, setUnitList[1].Item3, setUnitList[2].Item3, setUnitList[3].Item3, setUnitList[4].Item3, captain_idx), callbackMultiPartySet, true);
            if (bRet)
            {
                dlgtCallback = dlgt;
            }
            return bRet;
        }
        return false;
	}
	// 編成設定コールバック
	private void callbackMultiPartySet(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GameMultiBattlePartySetResponse;
			if (res != null)
			{
				ResponseMultiPartySet = res;
			}
		}

		if (dlgtCallback != null)
		{
			dlgtCallback(success);
			dlgtCallback = null;
		}
	}




	// 編成リスト(自分)リクエスト
	public bool RequestGameGuildArenaParty(Action<bool> dlgt, int type, int tgt_user_id)
	{
		// Uses the shared dlgtCallback slot, so it replaces the delegate of any arena or multi
		// formation request that is still pending.
		bool bRet = Request(GameGuildArenaPartyListRequest.Create(type, tgt_user_id), callbackGuildParty, true);
		if (bRet)
		{
			dlgtCallback = dlgt;
		}
		return bRet;
	}
	// 編成リスト(自分)コールバック
	private void callbackGuildParty(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GameGuildArenaPartyListResponse;
			if (res != null)
				ResponseGuildParty = res;
		}

		if (dlgtCallback != null)
		{
			dlgtCallback(success);
			dlgtCallback = null;
		}
	}



	// ギルドマッチプレイリクエスト
	public bool RequestGuildMatchPlay(Action<bool> dlgt, int tgt_user_id, int btl_party_idx, ServerWebAccessManager.ErrorMessageHandler errHandler)
	{
		// Shares dlgtCallbackPlay with the arena match, revenge and rival requests.
		bool bRet = Request(GameGuildArenaMatchPlayRequest.Create(tgt_user_id, btl_party_idx), callbackGuildMatchPlay, true, errHandler);
		if (bRet)
		{
			dlgtCallbackPlay = dlgt;
		}
		return bRet;
	}
	// ギルドマッチプレイコールバック
	private void callbackGuildMatchPlay(bool success, ServerWebResponse response)
	{
		if (success)
		{
			var res = response as GameGuildArenaMatchPlayResponse;
			if (res != null)
			{
				ResponseGuildMatchPlay = res;
			}
		}

		if (dlgtCallbackPlay != null)
		{
			dlgtCallbackPlay(success);
			dlgtCallbackPlay = null;
		}
	}
}
