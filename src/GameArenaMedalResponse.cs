/*
 * Holds the arena medal listing: the time in now, a list of medal entries and medal_num. The
 * generated parse helper fills these fields while ParseResponse steps through it, and any
 * exception ends the loop.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaMedalResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_medal.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_medal.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMedalResponse : ServerWebResponse
{
    /// <summary>
    /// The field initializers already give these defaults. The constructor body runs after them and
    /// sets the same values again, plus the __type name.
    /// </summary>
    public GameArenaMedalResponse()
    {
        this.now = 0L;
        this.list = null;
        this.medal_num = 0;
        this.__type = "GameArenaMedal";
    }

    // REQUEST
    // RESPONCE
    public long now = 0L; public SSvArenaMedalList[] list = null; public int medal_num = 0;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMedalResponse(dictionary, this);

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
                // The exception is stored on the response and parsing stops. Fields the helper had
                // not reached yet keep their constructor defaults.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
