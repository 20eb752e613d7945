/*
 * Holds the reply with the arena match list and fills list by running the parse helper step by
 * step.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaMatchListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_matchlist.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_matchlist.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMatchListResponse : ServerWebResponse
{
    public GameArenaMatchListResponse()
    {
        // list begins null and changes only when the helper assigns it.
        this.list = null;
        this.__type = "GameArenaMatchList";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaMatchList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMatchListResponse(dictionary, this);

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

            // The value yielded is the helper's enumerator, not a parsed item; the driver only has
            // to keep advancing until the loop ends.
            yield return en;
        }
    }
}
