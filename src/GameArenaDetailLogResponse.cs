/*
 * Holds the reply that describes one arena battle log and fills it from the server's parsed
 * dictionary. ParseResponse advances the helper that assigns the fields, one step per yield, and
 * stops at the first exception.
 */
using System.Collections.Generic;

/*
 * 
 * GameArenaDetailLogResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_detaillog.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_detaillog.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaDetailLogResponse : ServerWebResponse
{
    public GameArenaDetailLogResponse()
    {
        this.log_id = 0L;
        this.type = 0;
        this.rslt = 0;
        this.user_info_list = null;
        this.party_own = null;
        this.party_tgt = null;
        this.info_state = 0;
        this.own_info_list = null;
        this.tgt_info_list = null;
        // __type is set after every other field and names this response kind without the Response
        // suffix.
        this.__type = "GameArenaDetailLog";
    }

    // REQUEST
    // RESPONCE
    public long log_id = 0L;    // 再生ログID
    public int type = 0; // 戦闘タイプ
    public int rslt = 0; // 戦闘結果
    public SSvArenaDetailLogInfo[] user_info_list = null;   // 対戦者ユーザーリスト
    /// <summary>
    /// Like the other arrays here, this stays null unless the helper assigns it, so readers must
    /// check for null.
    /// </summary>
    public SSvArenaParty[] party_own = null;    // 自パーティ
    public SSvArenaParty[] party_tgt = null;    // 対戦相手
    /// <summary>
    /// Tells which of own_info_list and tgt_info_list are meaningful.
    /// </summary>
    public int info_state = 0;  // 戦績説明状態
    public SSvArenaDefeatInfo[] own_info_list = null;   // 戦績説明（ユーザー間対戦、自分）
    public SSvArenaDefeatInfo[] tgt_info_list = null;   // 戦績説明（ユーザー間対戦、相手）

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaDetailLogResponse(dictionary, this);

        while (true)
        {
            try
            {
                // A false result ends the loop at once, so the caller sees completion on this same
                // step.
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                // The exception goes to SetException and the parse stops; any field not yet
                // assigned keeps its constructor value.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
