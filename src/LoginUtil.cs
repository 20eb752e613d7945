/// <summary>
/// ログイン情報の作成: the account, the device's uuid and the keys derived from them that every
/// sign-in call (login, account transfer, password registration) sends.
/// </summary>
public class LoginUtil
{
	public const int PLATFORM_ID = 2;	// Android
	private const int STORE_ID = 2;		// Google Play

	public class LoginInfo
	{
		public string account;
		public string uuid;
		public string secure_id;	// サーバ固有デバイスキー
		public int platform_id;
		public int store_id;

		public LoginInfo(string account, string uuid, int lang)
		{
			this.account = account;
			this.uuid = uuid;
			this.secure_id = Utility.GetMD5String(account + ":" + uuid + ":" + ServerDef.simLoginDigestSalt);
			this.platform_id = PLATFORM_ID;
			this.store_id = STORE_ID;
		}
	}

	/// <summary>
	/// パスワードのダイジェスト: the plain password never leaves the device.
	/// </summary>
	public static string GetPasswordDigest(string password)
	{
		return Utility.GetMD5String(password + ":" + ServerDef.simLoginDigestSalt);
	}
}
