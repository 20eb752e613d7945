/// <summary>
/// Fetches the helper lists (members, friends, helpers) offered for a quest.
/// </summary>
public class GameUserHelpConnector : ConnectBase
{
	private System.Action<bool> m_dlgGameUserHelp;
	public GameUserHelpResponse m_resGameUserHelp;

	/// <summary>
	/// The callback is kept only when the request was accepted, so a refused request never fires
	/// it.
	/// </summary>
	public bool RequestGameUserHelp(int qid, System.Action<bool> dlgt)
	{
		bool accepted = base.Request(GameUserHelpRequest.Create(qid), new System.Action<bool, ServerWebResponse>(this.CallbackGameUserHelp), true);
		if (accepted)
		{
			this.m_dlgGameUserHelp = dlgt;
		}
		return accepted;
	}

	/// <summary>
	/// On failure or a reply of another type the previous lists are kept; the caller's callback
	/// still runs once and is then cleared.
	/// </summary>
	private void CallbackGameUserHelp(bool success, ServerWebResponse response)
	{
		if (success)
		{
			GameUserHelpResponse gameUserHelpResponse = response as GameUserHelpResponse;
			if (gameUserHelpResponse != null)
			{
				this.m_resGameUserHelp = gameUserHelpResponse;
			}
		}
		if (this.m_dlgGameUserHelp != null)
		{
			this.m_dlgGameUserHelp(success);
			this.m_dlgGameUserHelp = null;
		}
	}
}
