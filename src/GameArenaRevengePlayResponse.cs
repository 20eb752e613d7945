/*
 * Holds the log_id and both arena parties for a revenge battle. The generated helper fills them
 * while ParseResponse steps through the reply dictionary, and the first exception is stored and
 * ends parsing.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaRevengePlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_revengeplay.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_revengeplay.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRevengePlayResponse : ServerWebResponse
{
    public GameArenaRevengePlayResponse()
    {
        // This is a long, so the value is not narrowed to int. It stays 0 if the reply does not
        // set it.
        this.log_id = 0L;
        this.party_own = null;
        this.party_tgt = null;
        this.__type = "GameArenaRevengePlay";
    }

    // REQUEST
    // RESPONCE
    public long log_id = 0L;

    public SSvArenaParty[] party_own = null;

    public SSvArenaParty[] party_tgt = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRevengePlayResponse(dictionary, this);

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
                // Parsing stops here, so any fields later in the helper's order keep their
                // defaults.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
