/*
 * Holds the campaign group list. The generated helper fills it from the reply dictionary while
 * ParseResponse steps through it, and stores any exception with SetException.
 */
using System.Collections.Generic;

/*
 * 
 * GameCampaignGetListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_campaign_get_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_campaign_get_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameCampaignGetListResponse : ServerWebResponse
{
    public GameCampaignGetListResponse()
    {
        // The list stays null rather than empty when the helper does not set it. This is a
        // different element type from the SSvCampaignList used in
        // GameArenaPartsStrengthSelectResponse.
        this.c_list = null;
        this.__type = "GameCampaignGetList";
    }

    // REQUEST
    // RESPONCE
    public SSvCampaignGroupList[] c_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameCampaignGetListResponse(dictionary, this);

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
                // The first failure ends parsing and is not rethrown.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
