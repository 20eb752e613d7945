/// <summary>
/// 共通情報の取得リクエスト
/// </summary>
public class GameGetBaseDataPilotChipRequest : ServerWebRequestFunctions
{
		/// <summary>
		/// Public, and read only inside RequestFactory_Common, so the language code held when the
		/// request is built is the one sent, not necessarily the one given to Create.
		/// </summary>
		public int	lang;
		public int	platform;

		//ファクトリーパターン
		private GameGetBaseDataPilotChipRequest(int lang,int platform)
		: base()
		{
				// Both base delegates point at this class, so the request built and the response
				// object produced both belong to the GetBaseDataPilotChip call.
				ReqFactoryDelegate		=	RequestFactory;
				RespFactoryDelegate		=	ResponseFactory;
				this.lang	=	lang;
				this.platform	=	platform;
		}
		/// <summary>
		/// With the constructor private, Create is the sole entry for outside code; values pass
		/// straight through without validation.
		/// </summary>
		public static GameGetBaseDataPilotChipRequest Create(int lang,int platform)
		{
				return new GameGetBaseDataPilotChipRequest(lang, platform);
		}
		/// <summary>
		/// リクエストの発行
		/// commonURL（WEB3）で発行します。_Stage以下に下ろさないでください。
		/// </summary>
		public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,
																																								ServerResponseDelegate rspErrDelegate,
																																								ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
																																								ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
																																								ServerWebRequestFunctions funcs, string stBaseURL)
		{
				//リクエストパスの指定
				string stURL = stBaseURL + "game/GetBaseDataPilotChip.do";

				//フォーム属性の指定
				UnityEngine.WWWForm form = new UnityEngine.WWWForm();
				// int.ToString gives the decimal text, so platform 3 becomes the field value "3".
				form.AddField("lang", lang.ToString());
				form.AddField("platform", platform.ToString());

				// sessionExist is set false and the SIM server type is chosen; the object
				// initializer applies these after the constructor, so they win over its defaults.
				ServerWebRequest ret = new ServerWebRequest(stURL, form,
																																								rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBaseDataPilotChip",
																																								funcs)
				{
						sessionExist = false,
						ServerType = SERVER_TYPE.SIM, //サーバ種別を指定
				};
				return ret;
		}

		public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,
																																								ServerResponseDelegate rspErrDelegate,
																																								ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
																																								ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
																																								ServerWebRequestFunctions funcs)
		{
				// The base is joined with no separator, so a commonURL ending in a slash gives a
				// path ending "game/GetBaseDataPilotChip.do"; without the slash the path fuses
				// with the base's last segment.
				return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
		}

		/// <summary>
		/// レスポンスオブジェクトの生成
		/// </summary>
		public static ServerWebResponse ResponseFactory()
		{
				// Each call hands back a fresh response object typed as the base
				// ServerWebResponse.
				return new GameGetBaseDataPilotChipResponse();
		}
}
