//=============================================================================
///	ネットワーク情報
//=============================================================================
public class NetworkContext
{
    public static string rootURL = "https://api.example/socialsv/";
    /// <summary>
    /// commonURL and baseURL take rootURL's value once, at static initialization; assigning rootURL
    /// later does not change them.
    /// </summary>
    public static string commonURL = rootURL;
    public static string baseURL = rootURL;
    public static string assetURL = string.Empty;
    public static string noticeWebURL = string.Empty;
    public static string webBaseURL = string.Empty;

    /// <summary>
    /// Computed on every read from webBaseURL and platformPage; with webBaseURL "x/" it yields
    /// "x/settlement/android.html".
    /// </summary>
    public static string settlementWebURL { get { return webBaseURL + @"settlement/" + platformPage; } }
    public static string transactionWebURL { get { return webBaseURL + @"transaction/" + platformPage; } }
    public static string policyWebURL { get {return @"https://legal.publisher.example/terms/app"; }}
    public static string chatURL = string.Empty;
    public static string worksURL = "https://game.example/sp/character/";
    public static string officialPageURL = "https://game.example/";
    public static string QAURL = "https://faq.support.example/contact/faq_list/1711";
    /// <summary>
    /// Like the other web page properties, this yields only the relative part, e.g. "credit/",
    /// while webBaseURL is empty.
    /// </summary>
    public static string creditURL { get { return webBaseURL + "credit/"; } }   
    public static string helpURL { get { return webBaseURL + "help/"; } }
    public static string stepupURL { get { return webBaseURL + "event/"; } }
    public static string seihaLineupWebURL { get { return webBaseURL + "seiha_lineup/"; } }
    public static string premiumPackWebURL { get { return webBaseURL + "premium_pack/"; } }
    
    /// <summary>
    /// Used only by the settlement and transaction URLs.
    /// </summary>
    private static string platformPage = @"android.html";
    public static string atomInputCodeURL = string.Empty;
    public static bool expect100ContinueFlg = false;

    public static string authUser = string.Empty;
    public static string authPassword = string.Empty;
    /// <summary>
    /// 30000 milliseconds, that is 30 seconds.
    /// </summary>
    public static int timeoutMsec = 30000;

    public static string serverRevision = "0";
    public static string assetRevision = "0";
    public static string assetLocation = "/";
    
    public static long rebootTime = 0L;

    public static int bsdid = -1;

    // 認証情報をセットアップ;
    public static void setAuthInfo(string stUser, string stPassword)
    {
        authUser = stUser;
        authPassword = stPassword;
    }
}
