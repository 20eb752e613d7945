using System.Collections.Generic;

/// <summary>
/// Conquest (seiha) quest row, holding only the id and the combined status.
/// </summary>
public class SSvQuestSeihaList
{
    // RESPONCE
    public int qid = 0;    // クエストID
    public int status = 0; // ステータス和集合
}
