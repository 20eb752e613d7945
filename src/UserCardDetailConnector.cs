/// <summary>
/// Requests a user card's detail and keeps the latest successful response in m_resUserCardDetail.
/// The two-argument overload sends user id -1. The three-argument overload first asks the tutorial
/// fake connector for the current sub step; if that returns a response, it completes at once
/// without sending a request. The caller's callback is stored only when the request is sent or
/// faked. CallbackUserCardDetail clears the callback before calling it, so it runs once.
/// </summary>
public class UserCardDetailConnector : ConnectBase
{
	private System.Action<bool> m_dlgUserCardDetail;
	public GameUserCardDetailResponse m_resUserCardDetail;

	public bool RequestUserCardDetail(System.Action<bool> dlgt, long uniq_id)
	{
		bool flag = base.Request(GameUserCardDetailRequest.Create(-1, uniq_id), new System.Action<bool, ServerWebResponse>(this.CallbackUserCardDetail), true);
		if (flag)
		{
			this.m_dlgUserCardDetail = dlgt;
		}
		return flag;
	}

	public bool RequestUserCardDetail(System.Action<bool> dlgt, long uniq_id, int user_id)
	{
		GameUserCardDetailResponse cardDetailRes = Tutorial.TutorialFakeConnector.GetCardDetailRes(Tutorial.TutorialManager.SubStep);
		if (cardDetailRes != null)
		{
			this.m_dlgUserCardDetail = dlgt;
			this.CallbackUserCardDetail(true, cardDetailRes);
			return true;
		}
		bool flag = base.Request(GameUserCardDetailRequest.Create(user_id, uniq_id), new System.Action<bool, ServerWebResponse>(this.CallbackUserCardDetail), true);
		if (flag)
		{
			this.m_dlgUserCardDetail = dlgt;
		}
		return flag;
	}

	private void CallbackUserCardDetail(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameUserCardDetailResponse gameUserCardDetailResponse = response as GameUserCardDetailResponse;
			if (gameUserCardDetailResponse != null)
			{
				this.m_resUserCardDetail = gameUserCardDetailResponse;
			}
		}
		if (this.m_dlgUserCardDetail != null)
		{
			System.Action<bool> dlgUserCardDetail = this.m_dlgUserCardDetail;
			this.m_dlgUserCardDetail = null;
			dlgUserCardDetail(success);
		}
	}
}
