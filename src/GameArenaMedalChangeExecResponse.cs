/*
 * Holds the reply to a medal exchange: the cards gained, the present cards and gg_id.
 * ParseResponse passes the reply dictionary to the shared parse helper, steps through it, and
 * stores any error on the response with SetException.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaMedalChangeExecResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_medal_change_exec.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_medal_change_exec.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaMedalChangeExecResponse : ServerWebResponse
{
    public GameArenaMedalChangeExecResponse()
    {
        // get_cards and pb_cards are separate lists. They stay null if the reply lacks either one.
        this.get_cards = null;
        this.pb_cards = null;
        this.gg_id = 0;
        this.__type = "GameArenaMedalChangeExec";
    }

    // REQUEST
    // RESPONCE
    public SSvGetCard[] get_cards = null;

    public SSvPresentCard[] pb_cards = null;

    public int gg_id = 0;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        // ParseResponse is an iterator, so nothing here runs, not even this helper call, until the
        // caller first advances the returned enumerator.
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaMedalChangeExecResponse(dictionary, this);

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

            // This yields the helper's enumerator object itself, not its Current. The yield sits
            // outside the try because C# does not allow yield return inside a try block that has a
            // catch clause.
            yield return en;
        }
    }
}
