/*
 * Sends four kinds of play request to the server and passes each outcome back to a delegate the
 * caller supplies. Each public Request method builds a request object and hands it to the
 * inherited Request together with a matching private callback. The caller's delegate is kept only
 * when Request returns true. On success the callback stores the typed response in the matching
 * public m_res field, then calls the stored delegate once with the success flag and the response's
 * res code, and clears it. Each request kind has its own delegate and response field, so a second
 * request of the same kind made before its callback overwrites the waiting delegate.
 */
using System;

public class GameQuestPlayConnector : ConnectBase
{
    private System.Action<bool, int> m_dlgGameQuestPlay;
    /// <summary>
    /// Replaced only by a successful response of the right type, so after a failed call this still
    /// holds the previous successful response.
    /// </summary>
    public GameQuestPlayResponse m_resGameQuestPlay;
    private System.Action<bool, int> m_dlgGameRaidPlay;
    public GameRaidPlayResponse m_resGameRaidPlay;
    private System.Action<bool, int> m_dlgGameQuestSeihaPlay;
    public GameQuestSeihaPlayResponse m_resGameQuestSeihaPlay;
    private System.Action<bool, int> m_dlgGameQuestPlayBattleNone;
    public GameQuestPlayBattleNoneResponse m_resGameQuestPlayBattleNone;

    public bool RequestGameQuestPlay(Action<bool, int> dlgt, int quest_id, int helper_uid, int party, bool useFE, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
    {
        // The bool useFE is sent as an int: true becomes 1 and false becomes 0.
        bool result = Request(GameQuestPlayRequest.Create(quest_id, helper_uid, party, (useFE ? 1 : 0)), new System.Action<bool, ServerWebResponse>(this.CallbackGameQuestPlay), true, errmsgHandler);
        if(result)
        {
            // Stored only after Request accepts the call; when Request returns false the caller's
            // delegate is never stored or invoked, and the false return is the only signal.
            this.m_dlgGameQuestPlay = dlgt;
        }
        return result;
    }

    private void CallbackGameQuestPlay(bool success, ServerWebResponse response)
    {
        if(success)
        {
            // The as cast gives null for any other response type, and in that case
            // m_resGameQuestPlay keeps its old value even though success is true.
            GameQuestPlayResponse gameQuestPlayResponse = response as GameQuestPlayResponse;
            if(gameQuestPlayResponse != null)
            {
                this.m_resGameQuestPlay = gameQuestPlayResponse;
            }
        }
        // Setting the delegate to null after calling it makes it fire at most once per accepted
        // request.
        if(this.m_dlgGameQuestPlay != null)
        {
            this.m_dlgGameQuestPlay(success, response.res);
            this.m_dlgGameQuestPlay = null;
        }
    }

    public bool RequestGameRaidPlay(Action<bool, int> dlgt, long raid_boss_id, int useBp, int info_type, int helper_uid, int party, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
    {
        // Of the arguments, info_type is the only one not passed to Create.
        GameRaidPlayRequest gameRaidPlayRequest = GameRaidPlayRequest.Create(raid_boss_id, useBp, helper_uid, party);
        bool flag = this.Request(gameRaidPlayRequest, new System.Action<bool, ServerWebResponse>(this.CallbackGameRaidPlay), true, errmsgHandler);
        if(flag)
        {
            this.m_dlgGameRaidPlay = dlgt;
        }
        return flag;
    }

    private void CallbackGameRaidPlay(bool success, ServerWebResponse response)
    {
        if(success)
        {
            GameRaidPlayResponse gameRaidPlayResponse = response as GameRaidPlayResponse;
            if(gameRaidPlayResponse != null)
            {
                this.m_resGameRaidPlay = gameRaidPlayResponse;
            }
        }
        if(this.m_dlgGameRaidPlay != null)
        {
            this.m_dlgGameRaidPlay(success, response.res);
            this.m_dlgGameRaidPlay = null;
        }
    }

    public bool RequestGameQuestSeihaPlay(Action<bool, int> dlgt, int quest_id, int helper_uid, int party, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
    {
        GameQuestSeihaPlayRequest gameQuestSeihaPlayRequest = GameQuestSeihaPlayRequest.Create(quest_id, helper_uid, party);
        bool flag = this.Request(gameQuestSeihaPlayRequest, new System.Action<bool, ServerWebResponse>(this.CallbackGameSeihaQuestPlay), true, errmsgHandler);
        if(flag)
        {
            this.m_dlgGameQuestSeihaPlay = dlgt;
        }
        return flag;
    }

    private void CallbackGameSeihaQuestPlay(bool success, ServerWebResponse response)
    {
        if(success)
        {
            GameQuestSeihaPlayResponse gameQuestSeihaPlayResponse = response as GameQuestSeihaPlayResponse;
            if(gameQuestSeihaPlayResponse != null)
            {
                this.m_resGameQuestSeihaPlay = gameQuestSeihaPlayResponse;
            }
        }
        if(this.m_dlgGameQuestSeihaPlay != null)
        {
            this.m_dlgGameQuestSeihaPlay(success, response.res);
            this.m_dlgGameQuestSeihaPlay = null;
        }
    }

    /// <summary>
    /// Takes no error handler from the caller and always uses this class's own
    /// CallbackQuestPlayBattleNoneErrorHandler.
    /// </summary>
    public bool RequestGameQuestPlayBattleNoneRequest(Action<bool, int> dlgt, int quest_id)
    {
        GameQuestPlayBattleNoneRequest gameQuestPlayBattleNoneRequest = GameQuestPlayBattleNoneRequest.Create(quest_id);
        bool flag = this.Request(gameQuestPlayBattleNoneRequest, new System.Action<bool, ServerWebResponse>(this.CallbackQuestPlayBattleNone), true, new ServerWebAccessManager.ErrorMessageHandler(this.CallbackQuestPlayBattleNoneErrorHandler));
        if(flag)
        {
            this.m_dlgGameQuestPlayBattleNone = dlgt;
        }
        return flag;
    }

    private void CallbackQuestPlayBattleNone(bool success, ServerWebResponse response)
    {
        if(success)
        {
            GameQuestPlayBattleNoneResponse playBattleNoneResponse = response as GameQuestPlayBattleNoneResponse;
            if(playBattleNoneResponse != null)
            {
                this.m_resGameQuestPlayBattleNone = playBattleNoneResponse;
            }
        }
        if(this.m_dlgGameQuestPlayBattleNone != null)
        {
            this.m_dlgGameQuestPlayBattleNone(success, response.res);
            this.m_dlgGameQuestPlayBattleNone = null;
        }
    }

    /// <summary>
    /// Handles four specific res codes itself and returns true for them; for any other code it
    /// returns false and leaves the response to ServerWebAccessManager.
    /// </summary>
    private bool CallbackQuestPlayBattleNoneErrorHandler(ServerWebResponse response)
    {
        if(response.res == 11102 || response.res == 11905 || response.res == 11907 || response.res == 11908)
        {
            // Shows a network exception dialog built from the response's exception, with a
            // delegate that calls SceneManager.BackScene.
            NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, response.exception, delegate
            {
                SceneManager.BackScene();
            }, null);
            return true;
        }
        return false;
    }
}
