using System.Collections.Generic;

/// <summary>
/// cost is the cost actually charged, which can differ from any listed base cost.
/// </summary>
public class SSvQuestArenaSeihaList
{
    // RESPONCE
    public int qid = 0;    // クエストID
    public int status = 0; // ステータス和集合
    public int cost = 0;//実際にかかるコスト値
}
