/*
 * Holds your own arena parties and the rival's parties for a rival match. The generated helper
 * fills the two arrays from the reply dictionary as ParseResponse steps it.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaPartyListRivalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list_rival.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list_rival.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListRivalResponse : ServerWebResponse
{
    public GameArenaPartyListRivalResponse()
    {
        this.party_own = null;
        this.party_rival = null;
        this.__type = "GameArenaPartyListRival";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    /// <summary>
    /// The rival side uses SSvArenaRivalParty, not the SSvArenaParty of party_own.
    /// </summary>
    public SSvArenaRivalParty[] party_rival = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListRivalResponse(dictionary, this);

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
                // A failure is recorded and the loop breaks, so the caller's enumeration simply
                // ends with no exception thrown to it.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
