/*
 * Sends the drama list and drama base requests through ConnectBase.Request and keeps the last
 * successful response of each in a public field. Each request stores its caller's Action<bool>
 * only when Request accepts it. The matching private callback saves a response of the expected
 * type, then calls that action with the success flag and clears it, so a stored action is called
 * at most once.
 */
using UnityEngine;
using System;

public class GameDramaListConnector : ConnectBase
{
    // ======================================================
    // public メンバ
    // ======================================================

    public GameDramaListResponse        m_resGameDramaList;

    /// <summary>
    /// ドラマリストの一覧リクエスト
    /// </summary>
    public bool RequestGameDramaList(Action<bool> dlgt)
    {
        bool req = this.Request(GameDramaListRequest.Create(), CallbackGameDramaList);
        // When Request refuses, the caller's action is not stored and false is returned, so that
        // action is never called.
        if (req)
        {
            m_dlgGameDramaList = dlgt;
        }
        return req;
    }

    /// <summary>
    /// Like m_resGameDramaList, this is replaced only by a successful response of the expected
    /// type; a failure leaves the previous value in place.
    /// </summary>
    public GameDramaBaseResponse        m_resGameDramaBase;

    /// <summary>
    /// ドラマの基礎情報取得
    /// </summary>
    /// <param name="drama_id"></param>
    /// <param name="dlgt"></param>
    public bool RequestGameDramaBase(int drama_id, Action<bool> dlgt)
    {
        bool req = this.Request(GameDramaBaseRequest.Create(drama_id), CallbackGameDramaBase);
        if (req)
        {
            m_dlgGameDramaBase = dlgt;
        }
        return req;
    }

    // ======================================================
    // private メンバ
    // ======================================================

    /// <summary>
    /// ドラマの一覧取得
    /// </summary>
    private Action<bool>             m_dlgGameDramaList;

    /// <summary>
    /// ドラマの一覧取得
    /// </summary>
    /// <param name="success"></param>
    /// <param name="response"></param>
    private void CallbackGameDramaList(bool success, ServerWebResponse response)
    {
        if( success )
        {
            var res_drama = response as GameDramaListResponse;
            if( res_drama != null )
            {
                m_resGameDramaList = res_drama;
            }
        }

        //コールバック
        if (m_dlgGameDramaList != null)
        {
            // The action receives the transport success flag even when the response was of another
            // type and nothing was stored, so callers check the response field themselves.
            m_dlgGameDramaList(success);
            m_dlgGameDramaList = null;
        }
    }

    // ------------------------------------------

    /// <summary>
    /// ドラマの基礎情報取得
    /// </summary>
    private Action<bool>             m_dlgGameDramaBase;

    /// <summary>
    /// ドラマの基礎情報取得
    /// </summary>
    /// <param name="success"></param>
    /// <param name="response"></param>
    private void CallbackGameDramaBase(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var res_drama = response as GameDramaBaseResponse;
            if (res_drama != null)
            {
                m_resGameDramaBase = res_drama;               
            }
        }

        //コールバック
        if (m_dlgGameDramaBase != null)
        {
            m_dlgGameDramaBase(success);
            m_dlgGameDramaBase = null;
        }
    }

}
