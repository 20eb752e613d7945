/*
 * Holds the reply to the emblem list call, eq_id and an array of SSvEmblemList.
 * ServerResponseParseHelper fills these fields from the received dictionary while ParseResponse
 * steps it. A failure is recorded through SetException, and any field not yet written keeps its
 * start value.
 */
using System.Collections.Generic;

/*
 * 
 * GameEmblemListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemListResponse : ServerWebResponse
{
    public GameEmblemListResponse()
    {
        this.eq_id = 0;
        this.e_list = null;
        this.__type = "GameEmblemList";
    }

    // REQUEST
    // RESPONCE
    public int eq_id = 0;

    /// <summary>
    /// Stays null until the parser sets it, and null here is not the same as an empty array, so
    /// check it before reading its length.
    /// </summary>
    public SSvEmblemList[] e_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemListResponse(dictionary, this);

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
