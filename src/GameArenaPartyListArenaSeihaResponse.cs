/*
 * Holds your own arena parties and the enemy waves for the arena seiha mode. The shared parse
 * helper fills both arrays from the reply dictionary while ParseResponse steps through it. Any
 * exception during a step is stored with SetException.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaPartyListArenaSeihaResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_party_list_arena_seiha.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_party_list_arena_seiha.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaPartyListArenaSeihaResponse : ServerWebResponse
{
    public GameArenaPartyListArenaSeihaResponse()
    {
        this.party_own = null;
        this.enemy_wave = null;
        this.__type = "GameArenaPartyListArenaSeiha";
    }

    // REQUEST
    // RESPONCE
    public SSvArenaParty[] party_own = null;

    /// <summary>
    /// This is a different element type from the enemy side of the other party-list replies:
    /// SSvArenaSeihaEnemyTeam, not SSvArenaParty. It stays null if the helper never sets it.
    /// </summary>
    public SSvArenaSeihaEnemyTeam[] enemy_wave = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaPartyListArenaSeihaResponse(dictionary, this);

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

            // The caller drives each step of the helper by advancing this method's enumerator.
            yield return en;
        }
    }
}
