/*
 * Wraps three server calls for party formation: fetching the user's party list, setting the main
 * party, and saving one party's members. Each Request method sends its request through the base
 * Request. Only if that send is accepted does it store the caller's delegate in a field kept per
 * call kind. The matching callback keeps the typed response in a public field on success, then
 * invokes and clears the delegate with the success flag. Each call kind has one delegate slot, so
 * a second request of the same kind made before the first answers replaces the stored delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleFormationConnector : ConnectBase
{
    /// <summary>
    /// Pending completion delegate for the party list call; set only after Request accepts the
    /// send, and cleared after one invocation.
    /// </summary>
    private Action<bool> m_dlgGameUserPartyList;

    /// <summary>
    /// Last successfully cast party list response; it is left unchanged when a call fails or the
    /// response has another type.
    /// </summary>
    public GameUserPartyListResponse m_resGameUserPartyList;

    private Action<bool> m_dlgGameMainPartySet;

    public GameMainPartySetResponse m_resGameMainPartySet;

    private Action<bool> m_dlgGameUnitPartySet;

    public GameUnitPartySetResponse m_resGameUnitPartySet;

    /// <summary>
    /// Returns true when the list was served by the tutorial or the request was accepted; on false,
    /// dlgt is never called. partyId defaults to -1 and is passed to Create as is.
    /// </summary>
    public bool RequestGameUserPartyList(Action<bool> dlgt, int partyId = -1)
    {
        // A non-null tutorial answer for the current sub-step skips the network: the callback
        // stores it and dlgt is called synchronously with true.
        GameUserPartyListResponse userPartyListRes = Tutorial.TutorialFakeConnector.GetUserPartyListRes(Tutorial.TutorialManager.SubStep);
        if (userPartyListRes != null)
        {
            CallbackGameUserPartyList(true, userPartyListRes);
            if (dlgt != null)
            {
                dlgt(true);
            }
            return true;
        }
        bool flag = Request(GameUserPartyListRequest.Create(partyId), CallbackGameUserPartyList);
        if (flag)
        {
            m_dlgGameUserPartyList = dlgt;
        }
        return flag;
    }

    /// <summary>
    /// Runs for both real and tutorial responses. If the cast fails, the previous stored response
    /// is kept, yet the delegate is still told success is true.
    /// </summary>
    private void CallbackGameUserPartyList(bool success, ServerWebResponse response)
    {
        if (success)
        {
            GameUserPartyListResponse gameUserPartyListResponse = response as GameUserPartyListResponse;
            if (gameUserPartyListResponse != null)
            {
                m_resGameUserPartyList = gameUserPartyListResponse;
            }
        }
        if (m_dlgGameUserPartyList != null)
        {
            m_dlgGameUserPartyList(success);
            // Clearing after the call makes each stored delegate fire at most once.
            m_dlgGameUserPartyList = null;
        }
    }

    public bool RequestGameMainPartySet(Action<bool> dlgt, int party)
    {
        bool flag = Request(GameMainPartySetRequest.Create(party), CallbackGameMainPartySet);
        if (flag)
        {
            m_dlgGameMainPartySet = dlgt;
        }
        return flag;
    }

    private void CallbackGameMainPartySet(bool success, ServerWebResponse response)
    {
        if (success)
        {
            GameMainPartySetResponse gameMainPartySetResponse = response as GameMainPartySetResponse;
            if (gameMainPartySetResponse != null)
            {
                m_resGameMainPartySet = gameMainPartySetResponse;
            }
        }
        if (m_dlgGameMainPartySet != null)
        {
            m_dlgGameMainPartySet(success);
            m_dlgGameMainPartySet = null;
        }
    }

    /// <summary>
    /// Expands the lists into the fixed-slot overload: unit and support must each hold at least six
    /// entries or indexing throws, and entries past the sixth are ignored. is_main_party becomes 1
    /// or 0.
    /// </summary>
    public bool RequestGameUnitPartySet(Action<bool> dlgt, long captain, List<long> unit, List<long> support, int pt_no, bool is_main_party)
    {
        return RequestGameUnitPartySet(dlgt, pt_no, is_main_party ? 1 : 0, captain, unit[0], unit[1], unit[2], unit[3], unit[4], unit[5], support[0], support[1], support[2], support[3], support[4], support[5]);
    }

    /// <summary>
    /// Slots left at their default are sent as 0. Create takes is_main as its last argument, unlike
    /// the parameter order here.
    /// </summary>
    public bool RequestGameUnitPartySet(Action<bool> dlgt, int party_no, int is_main, long captain = 0L, long unit1 = 0L, long unit2 = 0L, long unit3 = 0L, long unit4 = 0L, long unit5 = 0L, long unit6 = 0L, long support1 = 0L, long support2 = 0L, long support3 = 0L, long support4 = 0L, long support5 = 0L, long support6 = 0L)
    {
        bool flag = Request(GameUnitPartySetRequest.Create(party_no, captain, unit1, unit2, unit3, unit4, unit5, unit6, support1, support2, support3, support4, support5, support6, is_main), CallbackGameUnitPartySet);
        if (flag)
        {
            m_dlgGameUnitPartySet = dlgt;
        }
        return flag;
    }

    private void CallbackGameUnitPartySet(bool success, ServerWebResponse response)
    {
        if (success)
        {
            GameUnitPartySetResponse gameUnitPartySetResponse = response as GameUnitPartySetResponse;
            if (gameUnitPartySetResponse != null)
            {
                m_resGameUnitPartySet = gameUnitPartySetResponse;
            }
        }
        if (m_dlgGameUnitPartySet != null)
        {
            m_dlgGameUnitPartySet(success);
            m_dlgGameUnitPartySet = null;
        }
    }
}
