/*
 * Holds your own and the target arena parties together with the cost limit. ParseResponse lets the
 * generated helper fill them from the dictionary one step per MoveNext, and stops at the first
 * exception.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaPartyListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListResponse : ServerWebResponse
{
    public GameArenaPartyListResponse()
    {
        this.party_own = null;
        this.party_tgt = null;
        this.cost_limit = 0;
        this.__type = "GameArenaPartyList";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    /// <summary>
    /// This uses the same SSvArenaParty type as party_own. The battle reply GameArenaPlayResponse
    /// keeps its parties as SSvUnitParty instead.
    /// </summary>
    public SSvArenaParty[] party_tgt = null;

    /// <summary>
    /// Cost limit for the arena party.
    /// </summary>
    public int cost_limit = 0; //コスト上限設定

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        // Only exceptions raised while stepping reach SetException, because this call sits outside
        // the try.
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
