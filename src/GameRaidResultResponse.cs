/*
 * Holds the server's reply to a raid battle: next IDs, drop prizes, raid boss info, ticket offers,
 * a chip ID, and the raid unit and level. PanelResultManager reads only drop from it, for the item
 * panel.
 */
using System.Collections;
using System.Collections.Generic;

public class GameRaidResultResponse : ServerWebResponse{
    											// クエスト開始後のnext_id
	public int[] next_id_list;
						
										// ドロップ報酬
	public SSvQuestResultPrize[] drop;

							
										// RAIDボス情報
	public SSvRaidBossInfo[] raid_list;

										//今回獲得したガチャチケット情報
	public SSvCpProductDataOffer[] offer;

										//今回のクエストで取得できた可能性があるチップ
	public int gg_id; 

	public int raid_unit_id;
	public int raid_lv;
    public GameRaidResultResponse()
    {
        next_id_list = null;
        drop = null;
        raid_list = null;
        offer = null;
        gg_id = 0;
        raid_unit_id = 0;
        raid_lv = 0;
		__type = "GameRaidResult";
    }

    /// <summary>
    /// Parsing errors are caught around MoveNext and recorded with SetException, which also ends
    /// the loop.
    /// </summary>
    public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_GameRaidResultResponse(dictionary, this);
        while (true)
        {
            try
            {
                if (!e.MoveNext())
                    break;
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }
            yield return e;
        }
    }
}
