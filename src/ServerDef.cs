/// <summary>
/// サーバ定義
/// </summary>
public class ServerDef {
	/// <summary>
	/// SIMサーバのルートURL
	/// </summary>
	public const string rootURL_Service = "https://sim.service.example/socialsv/";
	/// <summary>
	/// SIMチェックコードのシンボルのID
	/// </summary>
	public const int simServerCheckCodeID = 40301;
	/// <summary>
	/// SIMチェックコード
	/// RootデータのLoaderがこの値を参照して，正しいURLを取得しに行く
	/// データストアの「シンボル値.DORBETOR」の値と一致している
	/// </summary>
	public const string simServerCheckCode = "4.3.1";
	/// <summary>
	/// SIM用のUserAgent
	/// </summary>
	public const string userAgent_SIM = "DORBETOR Web Client for SRT 2014";
	/// <summary>
	/// CHAT用のUser Agent
	/// </summary>
	public const string userAgent_CHAT = "DORBETOR Web Client for SRT 2014";
	/// <summary>
	/// SIM Login Digest Salt
	/// </summary>
	public const string simLoginDigestSalt = "LOGIN_DIGEST_SALT_PLACEHOLDER";
}
