using System.Collections.Generic;

/// <summary>
/// One shop item. price is in yen, and start and end are strings, not numeric times.
/// </summary>
public class SSvShopList
{
    // RESPONCE
    public string name = null; // ショップ名称
    public string msg = null;  // ショップ説明文
    /// <summary>
    /// 1 is new, 2 is hot, 3 is the third label kind, and 0 means no label.
    /// </summary>
    public int label = 0; //　ラベル画像種類  1:new 2:hot 3:収束、無しは０
    public int id = 0; //　購入申請ID　商材ID
    public int type = 0; // 商材分類コード　商材分類内容による
    public int val = 0; //　価値 カードパックの場合は特定種カードレアリティなど
    public int num = 0; //　価値数
    public int priority = 0; //　優先度
	public int price = 0; //　購入金額（円）
    public int bought = 0; //　購入済み数
    public int limit = 0; //　購入可能限度数
    public string start = null; //　掲載開始時間
    public string end = null; //　掲載終了時間
    public string img = null; //　切り抜き出力用素材ID
    /// <summary>
    /// Only 1 means the item can be bought. Any value of 0 or below means it cannot.
    /// </summary>
    public byte is_buy = 0; //　1：購入可能　0以下：購入不能
}
