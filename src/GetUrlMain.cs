using UnityEngine;

/// <summary>
/// The get-url scene: asks the server (common/GetUrl.do) for the addresses the game uses, stores
/// them in NetworkContext and sets the server time. isSuccess turns true once the answer has been
/// stored; a scene that fails stays false, and its callers remove it and retry.
/// </summary>
public class GetUrlMain : SingletonBase<GetUrlMain>
{
	public bool isSuccess = false;

	private ConnectBase connector;

	protected override void OnSingletonAwake()
	{
		isSuccess = false;
		connector = new ConnectBase();
		int isAndroid = (Application.platform == RuntimePlatform.Android) ? 1 : 0;
		connector.Request(CommonGetUrlRequest.Create(ServerDef.simServerCheckCode, isAndroid, ServerDef.simServerCheckCodeID), OnResponse);
	}

	protected override void OnSingletonDestroy()
	{
		if (connector != null)
		{
			connector.Abort();
			connector = null;
		}
	}

	private void OnResponse(bool success, ServerWebResponse response)
	{
		CommonGetUrlResponse res = response as CommonGetUrlResponse;
		if (!success || res == null)
		{
			return;
		}
		NetworkContext.assetURL = res.asset_bundle_url;
		NetworkContext.noticeWebURL = res.notice_url;
		NetworkContext.chatURL = res.chat_url;
		NetworkContext.atomInputCodeURL = res.atom_url;
		NetworkContext.serverRevision = res.server_rev;
		if (res.server_tm > 0)
		{
			TimeManager.ServerTime = res.server_tm;
		}
		isSuccess = true;
	}
}
