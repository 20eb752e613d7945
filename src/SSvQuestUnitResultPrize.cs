using System.Collections.Generic;

/// <summary>
/// is_new_u and is_new_ps are 0 when nothing is new. A value of 1 or more is itself the new support
/// ID or captain ID, not just a flag.
/// </summary>
public class SSvQuestUnitResultPrize
{
    // RESPONCE
    public int type = 0;        // アイテムカテゴリタイプ
    public int id = 0;          // id
    public int num = 0;       // 個数
    public int is_new_u = 0;    // 1以上は初討伐のサポートID
    public int is_new_ps = 0;   // 1以上は初取得のキャプテンID
}
