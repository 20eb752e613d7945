/*
 * Holds the vs quest base data as an SSvQuestBaseData array that starts null. ParseResponse is a
 * coroutine in which each MoveNext of the ServerResponseParseHelper enumerator runs one parsing
 * step inside a try. The enumerator is yielded outside that try, because C# does not allow a yield
 * return in a try block that has a catch.
 */
using System.Collections.Generic;

/*
 * 
 * GameGetBaseDataQuestVsResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_get_base_data_quest_vs.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_get_base_data_quest_vs.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameGetBaseDataQuestVsResponse : ServerWebResponse
{
    public GameGetBaseDataQuestVsResponse()
    {
        this.quest_vs = null;
        this.__type = "GameGetBaseDataQuestVs";
    }

    // REQUEST
    // RESPONCE
    public SSvQuestBaseData[] quest_vs = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestVsResponse(dictionary, this);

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
