/// <summary>
/// Sends SNS-related server requests through ConnectBase and reports the servers' result flags to
/// callers as booleans.
/// </summary>
public class TwitterBase : ConnectBase {
    /// <summary>
    /// onFinished is called only when the request succeeds with a response of the expected type, so
    /// it is never called on failure. The return value is whatever Request returns.
    /// </summary>
    protected bool GetAuthResult(System.Action<bool> onFinished) {
        return Request(SnsSNSAuthCheckRequest.Create(), (success, response) => {
            if (success) {
                var result = response as SnsSNSAuthCheckResponse;
                if (result != null && onFinished != null) {
                    onFinished(result.succes_flg == 1);
                }
            }
        });
    }
    
    protected bool GetPostCheck(int twID, System.Action<bool> onFinished) {
        return Request(SnsSNSPostCheckRequest.Create(twID), (success, response) => {
            if (success) {
                var result = response as SnsSNSPostCheckResponse;
                if (result != null && onFinished != null) {
                    // Reports true only when t_exec is exactly 1.
                    onFinished(result.t_exec == 1);
                }
            }
        });
    }
    
    /// <summary>
    /// ユーザー変動データの保存
    /// TWITTER投稿
    /// 
    /// 成功時のみ呼ばれる
    /// 
    /// </summary>
	protected void UserMissionVarious() {
		// Sent with no callback, so the result is not checked here.
		Request(GameUserMissionVariousRequest.Create(158), null, false);
	}
}
