/*
 * Holds the reply of the GameEmblemSet call. It declares no fields and sets only __type.
 * ParseResponse still runs the helper's enumerator to the end, passing any exception to
 * SetException, so the caller can tell success from failure.
 */
using System.Collections.Generic;

/*
 * 
 * GameEmblemSetResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_set.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_set.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemSetResponse : ServerWebResponse
{
    public GameEmblemSetResponse()
    {
        this.__type = "GameEmblemSet";
    }

    // REQUEST
    // RESPONCE
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        // The helper still gets this object, as with every other response type.
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemSetResponse(dictionary, this);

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
                // After SetException the loop breaks, so the caller's iteration ends normally
                // rather than throwing.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
