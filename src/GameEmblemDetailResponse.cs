/*
 * Holds the reply of the GameEmblemDetail call, filled in place by the helper enumerator that
 * ParseResponse steps. A parse exception is passed to SetException and ends the loop.
 */
using System.Collections.Generic;

/*
 * 
 * GameEmblemDetailResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_emblem_detail.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_emblem_detail.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameEmblemDetailResponse : ServerWebResponse
{
    public GameEmblemDetailResponse()
    {
        // The three strings start as string.Empty rather than null, so reading them before or
        // without a parse gives an empty string. The constructor repeats the field initializers,
        // and its values are the ones kept.
        this.e_name = string.Empty;
        this.detail = string.Empty;
        this.category = 0; //実績区分ID
        this.rare = 0; //レア度
        this.cl_num = 0; //クリア枚数
        this.cl_flg = 0; //取得状況判定
        this.img = string.Empty;
        this.__type = "GameEmblemDetail";
    }

    // REQUEST
    // RESPONCE
    public string e_name = string.Empty; // 実績名
    public string detail = string.Empty; // 説明
    public int category = 0; // 実績区分ID
    public int rare = 0; // レア度
    public int cl_num = 0; // クリア枚数
    public int cl_flg = 0; // 取得状況判定
    /// <summary>
    /// img has no comment of its own. Like the other strings, it defaults to string.Empty.
    /// </summary>
    public string img = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameEmblemDetailResponse(dictionary, this);

        while (true)
        {
            try
            {
                // If MoveNext returns false, parsing finished without error and the iterator ends.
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
