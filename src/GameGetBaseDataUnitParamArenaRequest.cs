/// <summary>
/// 共通情報の取得リクエスト
/// </summary>
public class GameGetBaseDataUnitParamArenaRequest : ServerWebRequestFunctions
{
		/// <summary>
		/// lang and platform are read when the request is built, so changes to these public fields
		/// after Create reach the form.
		/// </summary>
		public int	lang;
		public int	platform;
  /// <summary>
  /// A third value, absent from the lang-and-platform pattern, posted as the form field "cnt";
  /// nothing here checks its range.
  /// </summary>
  public int cnt;

		//ファクトリーパターン
		private GameGetBaseDataUnitParamArenaRequest(int lang,int platform, int cnt)
		: base()
		{
				// Both base delegates are bound before any field is stored, which is fine because
				// neither runs during construction.
				ReqFactoryDelegate		=	RequestFactory;
				RespFactoryDelegate		=	ResponseFactory;
				this.lang	=	lang;
				this.platform	=	platform;
    this.cnt = cnt;
		}
		/// <summary>
		/// The only way to get an instance, since the constructor is private; cnt must be supplied
		/// along with lang and platform.
		/// </summary>
		public static GameGetBaseDataUnitParamArenaRequest Create(int lang,int platform, int cnt)
		{
				return new GameGetBaseDataUnitParamArenaRequest(lang, platform, cnt);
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
				string stURL = stBaseURL + "game/GetBaseDataUnitParamArena.do";

				//フォーム属性の指定
				UnityEngine.WWWForm form = new UnityEngine.WWWForm();
				form.AddField("lang", lang.ToString());
				form.AddField("platform", platform.ToString());
    // Added last, after lang and platform, as decimal text, so cnt 10 is posted as "10".
    form.AddField("cnt", cnt.ToString());

				// The object initializer sets sessionExist false and the SIM server type after the
				// constructor, overriding what it set.
				ServerWebRequest ret = new ServerWebRequest(stURL, form,
																																								rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGetBaseDataUnitParamArena",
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
				// Supplies NetworkContext.commonURL as base; the path is joined with no separator,
				// so that base must end with a slash.
				return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
		}

		/// <summary>
		/// レスポンスオブジェクトの生成
		/// </summary>
		public static ServerWebResponse ResponseFactory()
		{
				// Each call builds a new GetBaseDataUnitParamArena response object behind the base
				// type.
				return new GameGetBaseDataUnitParamArenaResponse();
		}
}
