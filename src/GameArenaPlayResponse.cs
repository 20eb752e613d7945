/*
 * Holds both parties for an arena battle. The generated helper fills them from the reply while
 * ParseResponse advances it, and the first exception is stored and ends parsing.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaPlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_play.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_play.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPlayResponse : ServerWebResponse
{
    public GameArenaPlayResponse()
    {
        this.party_own = null;
        this.party_tgt = null;
        this.__type = "GameArenaPlay";
    }

    // REQUEST
    // RESPONCE
    public SSvUnitParty[] party_own = null;

    /// <summary>
    /// Both sides here are SSvUnitParty arrays, unlike the SSvArenaParty arrays in the party-list
    /// and revenge replies. Each stays null when absent.
    /// </summary>
    public SSvUnitParty[] party_tgt = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPlayResponse(dictionary, this);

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
                // The exception goes to SetException and is not rethrown.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
