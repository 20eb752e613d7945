/*
 * Holds one DevCap upload (url, memo, token, cookie, end callback); Create fills it in and keeps
 * the creation-time memo first.
 */
namespace DevCap
{

public class DevCapRequest
{
    public string url = DevCapProject.DefaultUploadURL;
    public string memo = DevCapProject.CreateDefaultMemo();
    public string token;
    public string cookie;
    public DevCap.UploadEndEvent endCallback;

    public static DevCapRequest Create(string url, string memo = "", string cookie = null, DevCap.UploadEndEvent endCallback = null)
    {
        var r = new DevCapRequest{ url = url, cookie = cookie, endCallback = endCallback};
        if (!string.IsNullOrEmpty (memo)) {
            // A given memo goes on its own line after the time; an empty or null memo leaves only
            // the time.
            r.memo = r.memo + "\n" + memo;
        }
        return r;
    }
}

} // DevCap
