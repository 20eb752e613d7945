/*
 * Plain response record for one quest; every field defaults to zero.
 */
using System.Collections.Generic;

public class SSvQuestList
{
    // RESPONCE
    public int qid = 0;  // クエストID
    public int type = 0;    // クエストタイプ
    public int rank = 0;    // 公開ランク
    public int status = 0;  // ステータス和集合
    /// <summary>
    /// Four unnamed integers, defaulting to zero like the rest.
    /// </summary>
    public int t1 = 0;
    public int t2 = 0;
    public int t3 = 0;
    public int t4 = 0;
    public int r_cnt = 0;       // リザルト表示判（WAVE終了演出用）
    public int skip = 0; // スキップ可能数
    public int sp = 0;   // クエストスタミナ消費量（4P補正無し）
}
