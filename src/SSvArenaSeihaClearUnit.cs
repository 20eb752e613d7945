using System.Collections.Generic;

/// <summary>
/// Unit entry for the arena conquest request. posi and limit are bytes, so their values stay within
/// 0 to 255.
/// </summary>
public class SSvArenaSeihaClearUnit
{
    // Game.ArenaSeihaRequest
    public int bid = 0; // unit:biid
    public int lv = 0; // unit:lv
    public byte posi = 0;//unit:隊列位置
    public byte limit = 0;//unit:リミットブレイク
    public int p_chip_bid = 0; // pc:bi_id
    public int p_chip_rank = 0; // pc:rank
    public byte bonus = 0;	//バトルボーナス
	public int skl_omega = 0;// 隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int skl_xomega = 0;//隊列１キャラの場合：１（装備した場合）の場合装備していない場合０
	public int pc_personalize_id = 0;// パーソナライズ属性ID
}
