/// <summary>
/// Turns a failed network or download call into a localized error dialog. Request returns at once
/// while the shared Disabled flag is set. Otherwise GetMessage builds the text from the caller ID
/// and the exception, and OpenMessageWindow passes it to ErrorDialogManager.RequestSimple together
/// with the caller's delegates. The hex code in the message is the caller ID plus an exception-kind
/// value plus, for some kinds, a detail number, so one code shows both where and why the call
/// failed. A version-mismatch exception gets its own dialog that sends the user to the app download
/// page.
/// </summary>
public class NetworkExceptionDialog{

	// 統一エラーダイアログを出さないように設定するフラグ
	private static bool m_Disabled = false;
	/// <summary>
	/// Static, so setting it silences every Request from every caller until it is set back to
	/// false.
	/// </summary>
	public static bool Disabled {
		get{return m_Disabled;}
		set{m_Disabled = value;}
	}

	// エラーの発生箇所
	public enum CALLER_ID {
		// HOME＞InfomationMain＞OpenPage
		// HOME＞ニュース、ユーザー情報、ガチャ、BtlResult＞OpenPage
		// 上記でエラーが発生したら、こちらで共通で出力する
		WEBACCESS_NORMAL			= 0x10000000,

		// その他の箇所でエラーが発生したら、かなりのパターンで強制でここが呼び出される
		WEBACCESS_RETRY				= 0x11000000,

		// メンテナンスの呼び出しは別メソッドで行うが、強制終了の場合にここに入ることがある
		WEBACCESS_MAINTENANCE		= 0x17000000,

		// その他ネットワークエラーで強制終了（実装ミスやOSエラー、ウィルスソフトのせい）
		WEBACCESS_FATAL				= 0x18000000,

		// データ更新時に起きたエラー
		WEBACCESS_DATAUPDATE			= 0x19000000,
		
		/// <summary>
		/// Caller IDs use the top byte of the 32-bit code, which leaves the lower bytes for the
		/// values GetMessage adds.
		/// </summary>
		WEBERRHANDLER_BASEDATA		= 0x20000000,
		WEBERRHANDLER_BTLFIN		= 0x21000000,

		TITLE_FATAL					= 0x28000000,

		// DLmain
		DLMAIN_TEXT					= 0x41000000,
		DLMAIN_CONTENTS				= 0x42000000,

		ABMGR_DL					= 0x50000000,
		
		TEXASSETBANK_DL				= 0x51000000,
		
		ASSETMGR_DL					= 0x52000000,

		// キャッシュ自動取得のエラー制御タグ
		RSAUTODOWNLOAD_DL			= 0x53000000,
		
		OPTION_BUNDLE_DL			= 0x54000000,

		DEBUGDLSIZE_DL				= 0x7F000000,
	};

	// 根本的な例外
	public enum EXCEPTION_ID {
		/// <summary>
		/// Each kind sits in bits 16 to 23, so in the eight-digit hex code it fills digits three
		/// and four, between the caller byte and the detail value.
		/// </summary>
		UNKNOWN			= 0,
		SOCKET			= 0x110000,
		WEB				= 0x120000,
		TIMEOUT			= 0x130000,
		UNIWEB_HTTP		= 0x140000,

		URIFORMAT		= 0x210000,

		STATUS_CODE		= 0x810000,
		VERSION_MISMATCH= 0x820000,

		ABDOWNLOAD		= 0x830000,

		SERVERWEBRESPONSE	= 0xA10000,
		JSONFORMAT			= 0xA20000,
	};

	/// <summary>
	/// エラー表示を行う
	/// </summary>
	/// <param name="id">呼出元の関数を識別するID</param>
	/// <param name="exception">発生した例外処理</param>
	/// <param name="okText">OKボタンのボタン名</param>
	public static void Request(CALLER_ID id, System.Exception exception, System.Action endDelegate, string okText = null){
		// Passes null for the close and OK delegates.
		Request(id, exception, endDelegate, null, null, okText);
	}

	/// <summary>
	/// エラー表示を行う
	/// </summary>
	/// <param name="id">呼出元の関数を識別するID</param>
	/// <param name="exception">発生した例外処理</param>
	/// <param name="okText">OKボタンのボタン名</param>
	public static void Request(CALLER_ID id, System.Exception exception, System.Action endDelegate, System.Action closeDelegate, System.Action okDelegate, string okText = null){
		if(Disabled){
			return;
		}

		// 例外の解析
#pragma warning disable 168
		for (System.Exception e=exception; e!=null; e=e.InnerException){

		}
#pragma warning restore 168

		// メッセージ取得
		string message = GetMessage(id, exception);

		// メッセージ表示
		OpenMessageWindow(exception, message, endDelegate, closeDelegate, okDelegate, okText);
	}
	
	/// <summary>
	/// 表示用の情報取得
	/// </summary>
	private static string GetMessage(CALLER_ID id, System.Exception exception){
		// The code starts as the caller ID, and each matched exception kind adds to it.
		int code = (int)id;
		if(exception != null){
			// exceptionから起こるエラーを種類ごとに分ける
			ServerWebResponseException webResponseException = exception as ServerWebResponseException;
			// Server responses show their own Message as is, with no code appended.
			if(webResponseException != null){
				return webResponseException.Message;
			}

			System.Net.WebException webException = exception as System.Net.WebException;
			if(webException != null){
				code += (int)EXCEPTION_ID.WEB;
				// WebExceptionStatus adds its enum value: ProtocolError (7) from WEBACCESS_NORMAL
				// gives 0x10120007, and with HTTP 404 the text ends "(10120007:404)".
				code += (int)webException.Status;

				switch(webException.Status){
				case System.Net.WebExceptionStatus.Timeout:
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_TIMEOUT"), code);	// "タイムアウトしました"
				case System.Net.WebExceptionStatus.ProtocolError:
					System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)webException.Response;
					return string.Format("{0}\n({1:X8}:{2:D3})", Localization.Get("ERROR_NETWORK_DEFAULT"), code, (int)response.StatusCode);	// "システムエラー"
				default:
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);	// "システムエラー"
				}

			}

			System.Net.Sockets.SocketException socketException = exception as System.Net.Sockets.SocketException;
			if(socketException != null){
				code += (int)EXCEPTION_ID.SOCKET;
				// Only the low 16 bits are added. 10051 is 0x2743, so from WEBACCESS_RETRY the
				// code becomes 0x11000000 + 0x110000 + 0x2743 = 0x11112743.
				code += socketException.ErrorCode & 0xffff;

				switch(socketException.ErrorCode){
				case 10051:		// Network is unreachable.
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_NOT_CONNECTED"), code);	// "ネットワークにつながっていないようです"
				case 10060:		// A connection attempt failed because the connected party did not properly respond after a period, or established connection failed because connected host has failed to respond
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_TIMEOUT"), code);			// "タイムアウトしました"
				default:
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);
				}
			}

			HTTP.HTTPException httpException = exception as HTTP.HTTPException;
			if(httpException != null){
				code += (int)EXCEPTION_ID.UNIWEB_HTTP;
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);
			}

			System.TimeoutException timeoutException = exception as System.TimeoutException;
			if(timeoutException != null){
				code += (int)EXCEPTION_ID.TIMEOUT;
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_TIMEOUT"), code);
			}

			System.UriFormatException uriException = exception as System.UriFormatException;
			if(uriException != null){
				code += (int)EXCEPTION_ID.URIFORMAT;
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);
			}

			StatusCodeException statusCodeException = exception as StatusCodeException;
			if(statusCodeException != null){
				code += (int)EXCEPTION_ID.STATUS_CODE;
				// The status code is written as three decimal digits and then parsed as hex, so it
				// reads the same in the hex code: 503 from WEBACCESS_FATAL gives 0x18000000 +
				// 0x810000 + 0x503 = 18810503.
				code += System.Convert.ToInt32(string.Format("{0:D3}", (int)statusCodeException.statusCode),16);
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);
			}

			AssetBundleData.VersionMismatchException versionMismatchException = exception as AssetBundleData.VersionMismatchException;
			if(versionMismatchException != null){
				code += (int)EXCEPTION_ID.VERSION_MISMATCH;
				// No detail value is added here, and OpenMessageWindow also singles out this
				// exception kind.
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_VERSION_MISMATCH_GOOGLEPLAY"), code);
			}

			AssetBundleDownloadException abDownloadException = exception as AssetBundleDownloadException;
			if(abDownloadException != null){
				code += (int)EXCEPTION_ID.ABDOWNLOAD;
				// The download error code is added first. FILEIO then gets the storage message,
				// and for other codes the retry flag picks the retry text or the default one.
				code += (int)abDownloadException.errorCode;
				switch(abDownloadException.errorCode){
					// ストレージが使用不能で、処理を続けられない
				case AssetBundleDownloadException.ERRORCODE.FILEIO:
					return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_ASSETBUNDLE_FILEIO_ERROR"), code);
				default:
					// 通常はここ
					if(abDownloadException.retry){
						return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_RETRY"), code);	// "もう一度ボタンを押すか、時間を空けてから再度操作してみて下さい"
					}else{
						return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);
					}
				}
			}

			JSONFormatException jsonException = exception as JSONFormatException;
			if(jsonException != null){
				code += (int)EXCEPTION_ID.JSONFORMAT;
				// The exception's own ErrorCode becomes the detail value.
				code += jsonException.ErrorCode;
				return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_PROTOCOL"), code);
			}

			// InnerはInnerにお任せ
			if(exception.InnerException != null){
				// An unrecognized wrapper is unwrapped with the same caller ID, so the first
				// recognized layer in the chain decides the message.
				return GetMessage(id, exception.InnerException);
			}
		}
		// A null exception or an unrecognized chain ends here with only the caller ID in the code,
		// e.g. WEBACCESS_NORMAL shows "(10000000)".
		return string.Format("{0}\n({1:X8})", Localization.Get("ERROR_NETWORK_DEFAULT"), code);			// "原因不明のエラーが発生しました"
	}

	/// <summary>
	/// デバッグ用の情報取得
	/// </summary>
	private static string GetDebugMessage(CALLER_ID id, System.Exception exception){
		if(exception == null){
			return "("+id+")"+"(no exception)";
		}else{
			return "("+id+")"+exception.GetType().FullName+":\n"+exception.Message;
		}
	}

	/// <summary>
	/// エラーダイアログ表示
	/// </summary>
	private static void OpenMessageWindow(System.Exception exception, string message, System.Action endDelegate, System.Action closeDelegate, System.Action okDelegate, string okText){
		// バージョンエラーのみ通信不可の専用画面を見せてあげる
		AssetBundleData.VersionMismatchException versionMismatchException = exception as AssetBundleData.VersionMismatchException;
		if(versionMismatchException != null){
            // Declared as null first so that the lambda can refer to itself.
            System.Action downloadProc = null;
            downloadProc = ()=> {
				ExternalBrowser.LaunchAppDownloadPage();
                // 状況復帰のために再度開く
                OpenMessageWindow(exception, message, downloadProc, null, null, okText);
            };

            // Both the close and the OK slot run downloadProc, which opens the download page and
            // then reopens this same dialog. The caller's delegates and okText are not used on
            // this path.
            ErrorDialogManager.RequestSimple(
				message,
				"system",
				null,
				null,
				downloadProc,
				downloadProc,
				Localization.Get("ERROR_BUTTON_DOWNLOAD"),
				DialogBase.Option.None);
		}
		else
		{
			// Falls back to the localized OK label when no button text was given.
			if (okText == null) okText = Localization.Get("OTHER_BUTTON_OK");
			ErrorDialogManager.RequestSimple(
				message,
				"system",
				null,
				endDelegate,
				closeDelegate,
				okDelegate,
				okText,
				DialogBase.Option.None);
		}
	}
}
