/*
 * Receives the base data for character quests as one SSvCharaQuestBaseData array. ParseResponse
 * drives the parser enumerator from ServerResponseParseHelper and yields that enumerator after
 * each step, so whoever runs this coroutine sets the pace. Parsing stops at the first exception,
 * which goes to SetException.
 */
using System.Collections.Generic;

/*
 * 
 * GameGetBaseDataQuestCharaResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_get_base_data_quest_chara.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_get_base_data_quest_chara.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameGetBaseDataQuestCharaResponse : ServerWebResponse
{
    public GameGetBaseDataQuestCharaResponse()
    {
        this.chara_quest = null;
        this.__type = "GameGetBaseDataQuestChara";
    }

    // REQUEST
    // RESPONCE
    public SSvCharaQuestBaseData[] chara_quest = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataQuestCharaResponse(dictionary, this);

        while (true)
        {
            try
            {
                // When MoveNext returns false the parser has no more steps, and the loop ends
                // without yielding again.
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
