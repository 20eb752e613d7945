/*
 * Reply to saving an arena party. It declares no fields of its own, so parsing only runs the
 * helper over the dictionary and records any exception on the response.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaPartySetResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_set.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_set.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartySetResponse : ServerWebResponse
{
    public GameArenaPartySetResponse()
    {
        this.__type = "GameArenaPartySet";
    }

    // REQUEST
    // RESPONCE
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        // The helper still runs even though this type adds no fields, so it is handled the same
        // way as the other replies.
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartySetResponse(dictionary, this);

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
