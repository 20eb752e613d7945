/*
 * Holds the reply that carries the list of arena battle logs and fills list by stepping the parse
 * helper, one yield per step.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaLogResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_log.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_log.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaLogResponse : ServerWebResponse
{
    public GameArenaLogResponse()
    {
        // list starts null and stays null unless the helper assigns it.
        this.list = null;
        this.__type = "GameArenaLog";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaLogList[] list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaLogResponse(dictionary, this);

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

            // The yield sits outside try because C# forbids yield return inside a try block that
            // has a catch clause.
            yield return en;
        }
    }
}
