using System.Collections.Generic;

/// <summary>
/// Party that cleared a conquest. seiha_unit stays null until it is filled.
/// </summary>
public class SSvSeihaClearTeam
{
    // REQUEST
    public string name = null;        // パーティ編成名
    public int rank = 0; // テンプレパーティランク
    public int c_id = 0; //キャプテンユニットID
    public int c_lv = 0; //キャプテンLV
    public long time = 0L;//パーティタイム

    public SSvSeihaUnit[] seiha_unit = null; //ユニットリスト
}
