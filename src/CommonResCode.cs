//! @note 各共通APIのレスポンスでは"res_code"とは別に、「共通レスポンスコード」フィールドの"common_res_code"が返されます。
//! @note 各共通APIのレスポンスでは共通レスポンスコードがマイナスの場合、SCRIPTのAPI通信側で即座にエラーを展開します。
public class CommonResCode
{
	//! 正常処理されました
	public const int SUCCESS = 0;
    //! ゲーム内処理結果が失敗です。res_codeでの処理対象になります。
    public const int ERROR = -1;
	//! サーバ側で致命的なエラーが発生しました
	public const int FATAL_ERROR = -2;
	//! セッションがタイムアウトしました。再起動が必要です
	public const int SESSION_TIMEOUT = -3;
	//! メンテナンスに入っているため、アクセスできません
	public const int MAINTENANCE_NOW = -4;
	//! 通信エラー
	public const int CONNECTION_ERROR = -5;
	//! 二重ログインが発生しました
	public const int DOUBLE_LOGIN = -6;
	//! データバージョンが最新です
	public const int DATA_VERSION_UPDATE = -7;
	//! アプリバージョンが最新です
	public const int GAME_VERSION_UPDATE = -8;
	//! 全ゲーム共通の出力外制限がかかっています。
	public const int ACCESS_RESTRICTION = 10;
	
    //! 通信は成功したが、リクエストが正しくない（ゲーム内的なエラー）
	public const int JSON_ERROR = 100;
	//! [認証エラー]ERROR共通エラー
	public const int AUTH_ERROR = 200;
	//! [認証エラー]ログイン失敗。通信エラー
	public const int LOGIN_ERROR = 201;
	//! [認証エラー]UUIDが空
	public const int UUID_EMPTY = 202;
	//! [認証エラー]Account_idが空
	public const int ACCOUNT_ID_EMPTY = 203;
	//! [認証エラー]secure_id（サーバ固有デバイスキー）検証エラー
	public const int SECURE_ID_CHECK_FAILURE = 204;
	//! [認証エラー]UDID整合性エラー
	public const int UUID_CHECK_FAILURE = 205;
	//! [認証エラー]該当ユーザーはバンしているため、ログイン不可
	public const int BAN_USER = 206;
	//! [認証エラー]指定のUUIDは使用されており、登録不可
	public const int UUID_ALREADY_REGISTERED = 207;
	//! [認証エラー]指定のアカウントIDはメモリ登録済みのため使用できません
	public const int ACCOUNT_ID_ALREADY_REGISTERED = 208;
	//! [認証エラー]userHashに該当するユーザーがチャレンジバトルの参加者に存在しない。
	public const int CB_USERHASH_NOTFOUND_WHITELIST = 209;
	//! [認証エラー]パスワードが短すぎます
	public const int TRANSFER_PASSWORD_LENGTH_SHORT = 210;
	//! [認証エラー]パスワードが長すぎます
	public const int TRANSFER_PASSWORD_LENGTH_LONG = 211;
	//! [認証エラー]クールタイム中のためリクエストできません
	public const int TRANSFER_PASSWORD_COOLTIME = 212;
	//! [認証エラー]指定のpasswordは存在しません
	public const int TRANSFER_PASSWORD_NOT_EXIST = 213;
	//! [認証エラー]パスワードが不一致
	public const int TRANSFER_PASSWORD_DIFFER = 214;
	//! [認証エラー]他のOSで登録されているので引き継ぎできません
	public const int TRANSFER_PASSWORD_OTHER_PLATFORM = 215;
	//! [認証エラー]流量制限ログイン
	public const int LOGIN_LIMIT_FOR_TRAFFIC = 216;
	//! [課金コマンドエラー] OSのプラットフォーム不一致
	public const int IAP_PLATFORM_MISMATCH = 300;
	//! [課金コマンドエラー] 古い不正決済（アイテム未送付）
	public const int IAP_VERIFY_FAILURE = 301;
	//! [課金コマンドエラー] 自分以外の決済情報
	public const int IAP_RECEIPT_FOR_OTHER_ACCOUNT = 302;
	//! [課金コマンドエラー] 生年月日を登録していない
	public const int IAP_BIRTHDATE_NOT_REGISTERED = 311;
	//! [認証エラー] 招待コードが存在しない
	public const int INVITE_CODE_NOT_EXIST = 400;
	//! [GroupChat]同じ名前のルームが既に作成されていて、登録できない（上限300件×600 = 180,000件まで何れも違う名前で作成OK）
	public const int CHAT_GROUPROOM_CREATE_ALREADY_EXIST = 600;
	//! [GroupChat]連続でルーム作成を試みた、ユーザ毎の作成クールタイムに引っかかった。
	public const int CHAT_GROUPROOM_CREATE_COOLTIME = 601;
	//! [GroupChat]NGワードが検出された形でリクエストされたため、リクエストを拒否する。
	public const int CHAT_NGWORD = 602;
	//! [GroupChat] [パスワード未設定ユーザがパスワードが「secure」のルームにアクセスを試みた場合。]
	public const int CHAT_GROUPROOM_PASSWORD_ERROR = 603;
}
