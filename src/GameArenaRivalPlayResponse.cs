/*
 * Holds your own parties, the rival's parties and drama entries for a rival battle. The generated
 * helper fills all three arrays from the reply as ParseResponse advances it, and any exception
 * ends parsing.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaRivalPlayResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_rivalplay.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_rivalplay.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaRivalPlayResponse : ServerWebResponse
{
    public GameArenaRivalPlayResponse()
    {
        this.party_own = null;
        this.party_rival = null;
        this.drama = null;
        this.__type = "GameArenaRivalPlay";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    public SSvArenaRivalParty[] party_rival = null;

    /// <summary>
    /// The drama entries are a separate array and stay null when the helper does not assign them.
    /// </summary>
    public SSvArenaDramaBaseData[] drama = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaRivalPlayResponse(dictionary, this);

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

            // This hands the helper's enumerator back to the caller, not its Current value.
            yield return en;
        }
    }
}
