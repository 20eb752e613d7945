/*
 * Holds the reply with the arena rival list; ParseResponse steps the helper that fills list and
 * ends when the helper completes or throws.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaMatchListRivalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_matchlist_rival.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_matchlist_rival.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMatchListRivalResponse : ServerWebResponse
{
    public GameArenaMatchListRivalResponse()
    {
        // Null before parsing, and assigned only by the helper, so readers must check it.
        this.list = null;
        this.__type = "GameArenaMatchListRival";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaRivalList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchListRivalResponse(dictionary, this);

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
                // A throw from the helper goes to SetException, and the parse stops with no
                // further yield.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
