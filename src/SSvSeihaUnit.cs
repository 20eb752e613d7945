using System.Collections.Generic;

public class SSvSeihaUnit
{
    // REQUEST
    public byte posi = 0;     // 隊列番号
    public int bid = 0;       // biid
    public int lv = 0;        // ユニットレベル
    public byte limit = 0;    // リミットブレイク
    /// <summary>
    /// 0 when no PC is equipped.
    /// </summary>
    public int p_chip_bid = 0;// 装備PCのbiid、無ければ0
    public byte bonus = 0;    // バトルボーナス
	/// <summary>
	/// 1 when equipped, 0 when not. This applies to the character in formation slot 1.
	/// </summary>
	public int skl_omega = 0;// 隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int skl_xomega = 0;//隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int pc_personalize_id = 0;// パーソナライズ属性ID
}
