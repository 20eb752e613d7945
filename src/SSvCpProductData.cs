using System.Security.Cryptography;
using Ionic.Zip;
using UnityEngine;

//
// サーバ開発とHTTP/HTTPS通信でやりとりするリクエスト/レスポンスで使用する構造体のクラスファイル。
//

public class SSvCpProductData
{
	public string		product_id;				// プロダクトID
	public string		item_name;				// アイテム名
	public int			price;					// 価格
	/// <summary>
	/// Paid and free continue points are separate additions, so one product may grant both kinds.
	/// </summary>
	public int			add_cp_buy;				// 購入コンティニューポイント加算
	public int			add_cp_free;			// 無料コンティニューポイント加算
	public string		pr_msg;					// プロダクトメッセージ
	public int			cam_type;				// カメラアニメ種別
	public int			omake_type;				// おまけ演出種別
	public int			omake_cnt;				// おまけ演出回数
	public int			omake_image;			// おまけ演出影絵状態画像
	public SSvPrize[]	pp;						// 支給物対象者
};
