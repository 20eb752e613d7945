using System.Collections.Generic;

/// <summary>
/// Party for the arena conquest request. unit_list stays null until it is filled.
/// </summary>
public class SSvArenaSeihaClearTeam
{
    // Game.ArenaSeihaRequest
    public string name = null; // 編成名
    public int rank = 0; // 編成ランク
    public int c_id = 0; //キャプテンユニットBiID
    public int c_lv = 0; //キャプテンLV
    public long time = 0L; //パーティ編成時間
    public SSvArenaSeihaClearUnit[] unit_list = null; //ユニットリスト
}
