using System.Collections.Generic;

/// <summary>
/// One entry of the present history. The type field decides which of the later fields apply. rarity
/// and equip apply only when type is 2, and name is filled only when the target is not duplicated.
/// </summary>
public class SSvPresentHistoryList
{
    // RESPONCE
    public long uid = 0L;     // プレゼント管理番号
    public string text = null;  // プレゼント説明文
    public int type = 0;           // アイテムカテゴリタイプ
    public int pid = 0;            // プレゼントID
    public int num = 0;            // 個数
    public long time = 0L;    // プレゼント日時
    /// <summary>
    /// Filled only when the target is not duplicated, so it can be null for other entries.
    /// </summary>
    public string name = null;  // 対象が重複してないとき名前を入れる
    /// <summary>
    /// Meaningful only when type == 2. For other types it stays at 0.
    /// </summary>
    public int rarity = 0;         // レアリティ（type == 2用）
    public int equip = 0;          // 対象の装備可能職業（type == 2用）
    /// <summary>
    /// Read with the same meaning as is_sell in ssv_unit_status.
    /// </summary>
    public int is_sell = 0;        // is_sell は ssv_unit_status の is_sell を見る
}
